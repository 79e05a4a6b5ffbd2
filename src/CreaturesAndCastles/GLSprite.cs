/*
 * Factory helpers that build a SpriteUV placed on a grid of cells inside a horizontally centred
 * play area, with a UV sub-rectangle, size, rotation and tint. The two overloads differ only in
 * whether the sprite is given a texture.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class GLSprite
	{
		public GLSprite()
		{
		}

		public static SpriteUV MakeSprite(float x, float y, float width, float height, 
		                                  float u1, float v1, float u2, float v2, Vector4 color, float angle = 0)
		{
			SpriteUV sprite = new SpriteUV();

			sprite.UV = new Sce.PlayStation.HighLevel.GameEngine2D.Base.TRS(new Bounds2(new Vector2(u1, v1), new Vector2(u2, v2)));
						
			// The play area's width is the virtual width scaled by screen height over 640, and
			// originX centres it; a 960 by 544 screen with a virtual width of 800 gives gameWidth
			// 680 and originX 140.
			float gameWidth = Global.VirtualScreenWidth * Director.Instance.GL.Context.Screen.Height / 640f;
			float originX = (Director.Instance.GL.Context.Screen.Width - gameWidth) / 2f;
			
			// x and y are truncated to whole cells, and rows count down from the top: x 2.7, y 1
			// and 32 by 32 cells give (140 + 64, 544 - 32 - 32) = (204, 480).
			sprite.Position = new Vector2(originX + (int)x * width, (Director.Instance.GL.Context.Screen.Height - height) - ((int)y * height));
			
			sprite.Quad.S = new Vector2(width, height);			
			
			sprite.Rotate(angle);
			sprite.Color = color;
			
			return sprite;
		}

		public static SpriteUV MakeSprite(float x, float y, float width, float height, 
		                                  float u1, float v1, float u2, float v2, TextureInfo info, 
		                                  Vector4 color, float angle)
		{
			SpriteUV sprite = new SpriteUV(info);
			
			sprite.UV = new Sce.PlayStation.HighLevel.GameEngine2D.Base.TRS(new Bounds2(new Vector2(u1, v1), new Vector2(u2, v2)));
						
			float gameWidth = Global.VirtualScreenWidth * Director.Instance.GL.Context.Screen.Height / 640f;
			float originX = (Director.Instance.GL.Context.Screen.Width - gameWidth) / 2f;
			
			sprite.Position = new Vector2(originX + (int)x * width, (Director.Instance.GL.Context.Screen.Height - height) - ((int)y * height));
			
			sprite.Quad.S = new Vector2(width, height);
			
			sprite.Rotate(angle);
			sprite.Color = color;
			
			return sprite;
		}
	}
}
