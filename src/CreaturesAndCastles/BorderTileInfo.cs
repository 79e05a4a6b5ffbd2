/*
 * Holds a width, a height and a tile, set once in the constructor and exposed only through
 * read-only properties.
 */
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class BorderTileInfo
	{
		private float _width;
		private float _height;
		private TileInfo _tile;
		
		public BorderTileInfo(float Width, float Height, TileInfo Tile)
		{
			_width = Width;
			_height = Height;
			_tile = Tile;
		}
		
		public float Height
		{
			get{return _height;}
		}
		public TileInfo Tile
		{
			get{return _tile;}
		}
		public float Width
		{
			get{return _width;}
		}
	}
}
