using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles
{
	// Represents a tile that is about to be drawn with translations and rotations applied.
	public class PositionedTile
	{
		private TileInfo	   _tileInfo;
		private float  		   _x;
		private float 		   _y;
		/// <summary>
		/// Nullable so ToString can omit depth, but this constructor always assigns a value, so Z
		/// is never null here.
		/// </summary>
		private float?		   _z;
		private float 		   _width;
		private float 		   _height;
		
		/// <summary>
		/// Tile is stored as given; a null tile only shows up later as an empty Tile in ToString.
		/// </summary>
		public PositionedTile(float X, float Y, float Z, float Width, float Height, TileInfo Tile)
		{
			// Scale relative to the screen height
			float fZoom = Global.Scale;

			// Store all the values in this instance
			_tileInfo = Tile;
			_x = X;
			_y = Y;
			_z = Z;
			// Width and height are scaled by screen height / 640, so on a 544-pixel-high screen a
			// 64-unit tile becomes 54.4 wide; X and Y are stored unscaled.
			_width = Width * fZoom;
			_height = Height * fZoom;
		}
		
		public TileInfo Tile
		{
			get { return _tileInfo; }
		}
		
		public float X
		{
			get { return _x; }
		}
		
		public float Y
		{
			get { return _y; }
		}
		
		public float? Z
		{
			get { return _z; }
		}
		
		public float Width
		{
			get { return _width; }
		}
		
		public float Height
		{
			get { return _height; }
		}
		
		public override string ToString ()
		{
			if (this.Z.HasValue)
				return string.Format ("[PositionedTile: Tile={0}, X={1}, Y={2}, Z={3}, Width={4}, Height={5}]", this.Tile, this.X, this.Y, this.Z, this.Width, this.Height);
			else
				return string.Format ("[PositionedTile: Tile={0}, X={1}, Y={2}, Width={3}, Height={4}]]", this.Tile, this.X, this.Y, this.Width, this.Height);
		}

		
		
	}
}
