// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. Imaging: images (sizes from the file header), colours and fonts.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Imaging
{
	public enum ImageMode
	{
		Rgba
	}

	public struct ImageSize
	{
		public int Width;
		public int Height;

		public ImageSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public struct ImageColor
	{
		public int R;
		public int G;
		public int B;
		public int A;

		public ImageColor(int r, int g, int b, int a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}

	public struct ImagePosition
	{
		internal int X;
		internal int Y;

		public ImagePosition(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>An image: blank, or read from a file (only its size is read).</summary>
	public class Image : IDisposable
	{
		private ImageSize _size;

		public Image(ImageMode mode, ImageSize size, ImageColor color)
		{
			_size = size;
		}

		/// <summary>Reads the size of a PNG or JPEG file; throws FileNotFoundException if it is missing.</summary>
		public Image(string path)
		{
			Device.RequireFile(path);
			ImageFile.ReadSize(path, out _size.Width, out _size.Height);
		}

		public ImageSize Size
		{
			get { return _size; }
		}

		/// <summary>Nothing is drawn.</summary>
		public void DrawText(string text, ImageColor color, Font font, ImagePosition position)
		{
		}

		/// <summary>The pixels, four bytes each (all zero here).</summary>
		public byte[] ToBuffer()
		{
			return new byte[_size.Width * _size.Height * 4];
		}

		public void Dispose()
		{
		}
	}

	public enum FontAlias
	{
		System
	}

	public enum FontStyle
	{
		Regular
	}

	public struct FontMetrics
	{
		public int Height;
	}

	/// <summary>A font file; text widths are approximate (0.6 of the size per character).</summary>
	public class Font : IDisposable
	{
		private int _size;

		public Font(string path, int size, FontStyle style)
		{
			Device.RequireFile(path);
			_size = size;
		}

		public FontMetrics Metrics
		{
			get { return new FontMetrics { Height = _size }; }
		}

		public int GetTextWidth(string text)
		{
			if (text == null) return 0;
			return (int)(text.Length * _size * 0.6f);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>Reads the width and height from a PNG (IHDR) or JPEG (SOF marker) header; 0 x 0 for anything else.</summary>
	internal static class ImageFile
	{
		internal static void ReadSize(string path, out int width, out int height)
		{
			width = 0;
			height = 0;
			using (FileStream stream = File.OpenRead(path))
			{
				byte[] head = new byte[24];
				int read = ReadFully(stream, head, 24);
				if (read >= 24 && head[0] == 0x89 && head[1] == (byte)'P' && head[2] == (byte)'N' && head[3] == (byte)'G')
				{
					width = BigEndian(head, 16, 4);
					height = BigEndian(head, 20, 4);
					return;
				}
				if (read >= 2 && head[0] == 0xFF && head[1] == 0xD8)
				{
					stream.Position = 2;
					ReadJpegSize(stream, out width, out height);
				}
			}
		}

		private static void ReadJpegSize(Stream stream, out int width, out int height)
		{
			width = 0;
			height = 0;
			byte[] buffer = new byte[7];
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0) return;
				if (b != 0xFF) continue;
				int marker = stream.ReadByte();
				while (marker == 0xFF)
				{
					marker = stream.ReadByte();
				}
				if (marker < 0) return;
				// Markers without a length: start of image, restarts, padding.
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7) || marker == 0x00)
				{
					continue;
				}
				if (marker == 0xD9) return;
				if (ReadFully(stream, buffer, 2) < 2) return;
				int length = BigEndian(buffer, 0, 2);
				bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
				if (startOfFrame)
				{
					if (ReadFully(stream, buffer, 5) < 5) return;
					height = BigEndian(buffer, 1, 2);
					width = BigEndian(buffer, 3, 2);
					return;
				}
				stream.Seek(length - 2, SeekOrigin.Current);
			}
		}

		private static int ReadFully(Stream stream, byte[] buffer, int count)
		{
			int total = 0;
			while (total < count)
			{
				int n = stream.Read(buffer, total, count - total);
				if (n <= 0) break;
				total += n;
			}
			return total;
		}

		private static int BigEndian(byte[] data, int offset, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
			{
				value = (value << 8) | data[offset + i];
			}
			return value;
		}
	}
}
