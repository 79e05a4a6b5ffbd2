// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. Graphics: the screen context and textures (sizes only, nothing is drawn).
using System;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public struct ImageRect
	{
		public int X, Y, Width, Height;
	}

	/// <summary>The display: 960 x 544 pixels.</summary>
	public class GraphicsContext
	{
		internal const int ScreenWidth = 960;
		internal const int ScreenHeight = 544;

		public ImageRect Screen { get { return new ImageRect { Width = ScreenWidth, Height = ScreenHeight }; } }

		public void SwapBuffers()
		{
		}
	}

	public enum PixelFormat
	{
		Rgba
	}

	/// <summary>A texture: its file (if any) and its size in pixels.</summary>
	public class Texture2D : IDisposable
	{
		internal string Path;
		internal int Width;
		internal int Height;

		/// <summary>Loads a PNG or JPEG file; throws FileNotFoundException if it is missing.</summary>
		public Texture2D(string path, bool mipmap)
		{
			Device.RequireFile(path);
			Path = path;
			ImageFile.ReadSize(path, out Width, out Height);
		}

		/// <summary>A blank texture of the given size, to be filled by SetPixels.</summary>
		public Texture2D(int width, int height, bool mipmap, PixelFormat format)
		{
			Width = width;
			Height = height;
		}

		public void SetPixels(int level, byte[] pixels)
		{
		}

		public void Dispose()
		{
		}
	}
}
