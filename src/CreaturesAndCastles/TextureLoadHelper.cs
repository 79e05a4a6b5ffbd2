using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Used to select an individual texture from a texture atlas
	/// </summary>
	public class TextureLoadHelper
	{
		static Dictionary<string, Vector2> _assetSizeList = new Dictionary<string, Vector2>();
		static Random _rnd = new Random();
		/// <summary>
		/// Gets the the second texture coordinate.
		/// </summary>
		/// <returns>The second texture coordinate.</returns>
		/// <param name="baseCoord">Base coordinate.</param>
		/// <param name="secondCoordAttribute">Second coordinate attribute.</param>
		public static float GetSecondTextureCoordinate(float baseCoord, XmlAttribute secondCoordAttribute)
		{
			// A missing attribute means "1", the far edge of the texture.
			string secondCoord = secondCoordAttribute != null ? secondCoordAttribute.Value : "1";
			return GetSecondTextureCoordinate(baseCoord, secondCoord);
		}

		/// <summary>
		/// Gets the the second texture coordinate.
		/// </summary>
		/// <returns>The second texture coordinate.</returns>
		/// <param name="baseCoord">Base coordinate.</param>
		/// <param name="secondCoord">Second coordinate.</param>
		public static float GetSecondTextureCoordinate(float baseCoord, string secondCoord)
		{
			float u2value = 0;

			// A trailing "*" makes the value relative to baseCoord. "0.125*" with base 0.25 gives
			// 0.375, and "0.5" gives 0.5. The star must be last, because the last character is
			// what gets removed.
			if (secondCoord.Contains("*"))
			{
				u2value = baseCoord;
				secondCoord = secondCoord.Substring(0, secondCoord.Length - 1);
			}

			return u2value + secondCoord.ToSingleSafe();
		}

		/// <summary>
		/// Adjusts the texture coordinates.
		/// </summary>
		/// <param name="u1f">The u1f.</param>
		/// <param name="v1f">The v1f.</param>
		/// <param name="u2f">The u2f.</param>
		/// <param name="v2f">The v2f.</param>
		/// <param name="TextureDimensionInPixels">Texture dimension in pixels.</param>
		public static void AdjustTextureCoordinates(ref float u1f, ref float v1f,
		                                            ref float u2f, ref float v2f,
		                                            float TextureDimensionInPixels)
		{
			TextureLoadHelper.AdjustTextureCoordinates(ref u1f, ref v1f, ref u2f, ref v2f, TextureDimensionInPixels, TextureDimensionInPixels);
		}

		/// <summary>
		/// Adjusts the texture coordinates.
		/// </summary>
		/// <param name="u1f">The u1f.</param>
		/// <param name="v1f">The v1f.</param>
		/// <param name="u2f">The u2f.</param>
		/// <param name="v2f">The v2f.</param>
		/// <param name="source">Source.</param>
		public static void AdjustTextureCoordinates(ref float u1f, ref float v1f,
		                                            ref float u2f, ref float v2f, string source)
		{
			Vector2 imgDim = TextureLoadHelper.GetImageDimensions(source);
			TextureLoadHelper.AdjustTextureCoordinates(ref u1f, ref v1f, ref u2f, ref v2f, imgDim.X, imgDim.Y);
		}
		/// <summary>
		/// Gets the source image dimensions.
		/// </summary>
		/// <returns>The image dimensions.</returns>
		/// <param name="source">Source.</param>
		public static Vector2 GetImageDimensions(string source)
		{
			// Each image is decoded once, and its size is cached per path for the life of the
			// process.
			if (!_assetSizeList.ContainsKey(source))
			{
				using (Image sourceImage = new Image(source))
				{
					_assetSizeList[source] = new Vector2(sourceImage.Size.Width, sourceImage.Size.Height);
				}
			}
			return _assetSizeList[source];
		}

		/// <summary>
		/// Determines if a texture exists.
		/// </summary>
		/// <param name="source">Source.</param>
		public static bool Exists(string source)
		{
			return File.Exists(source);
		}
		
		/// <summary>
		/// Adjusts the texture coordinates.
		/// </summary>
		/// <param name="u1f">U1f.</param>
		/// <param name="v1f">V1f.</param>
		/// <param name="u2f">U2f.</param>
		/// <param name="v2f">V2f.</param>
		/// <param name="UTextureDimensionInPixels">U texture dimension in pixels.</param>
		/// <param name="VTextureDimensionInPixels">V texture dimension in pixels.</param>
		public static void AdjustTextureCoordinates(ref float u1f, ref float v1f,
		                                            ref float u2f, ref float v2f,
		                                            float UTextureDimensionInPixels, float VTextureDimensionInPixels)
		{
			// Moves every edge half a texel inward so sampling does not bleed into neighbouring
			// atlas cells. For 512 px the step is 1/1024. UnadjustTextureCoordinates is the exact
			// inverse.
			float w = 1 / (2 * UTextureDimensionInPixels);
			float h = 1 / (2 * VTextureDimensionInPixels);

			u1f = u1f + w;
			u2f = u2f - w;

			v1f = v1f + h;
			v2f = v2f - h;
		}

		/// <summary>
		/// Unadjusts the texture coordinates.
		/// </summary>
		/// <param name="u1f">U1f.</param>
		/// <param name="v1f">V1f.</param>
		/// <param name="u2f">U2f.</param>
		/// <param name="v2f">V2f.</param>
		/// <param name="UTextureDimensionInPixels">U texture dimension in pixels.</param>
		/// <param name="VTextureDimensionInPixels">V texture dimension in pixels.</param>
		public static void UnadjustTextureCoordinates(ref float u1f, ref float v1f, 
		                                              ref float u2f, ref float v2f, 
		                                              float UTextureDimensionInPixels, float VTextureDimensionInPixels)
		{
			float w = 1 / (2 * UTextureDimensionInPixels);
			float h = 1 / (2 * VTextureDimensionInPixels);
			
			u1f = u1f - w;
			u2f = u2f + w;
			
			v1f = v1f - h;
			v2f = v2f + h;
		}

		/// <summary>
		/// Splits the texture sources into individual sources.
		/// </summary>
		/// <returns>The split sources.</returns>
		/// <param name="sources">Sources.</param>
		public static string[] SplitButtonSources(string sources)
		{
			// Entries are '^' separated and empty pieces are dropped. Callers taking [0] need at
			// least one non-empty name.
			return sources.Split("^".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// A negative f encodes a step of -f. A random multiple of it below 1 is picked. Example:
		/// -0.25 gives 0, 0.25, 0.5 or 0.75. f must lie in [-1, 0), since a smaller f makes
		/// maxRandom 0 and the modulo then divides by zero.
		/// </summary>
		private static void AdjustTextureCoordForRandomFactor(ref float f)
		{
			int maxRandom = (int)(-1f / f);
			
			int rand = _rnd.Next() % maxRandom;
			
			f = -f * rand;
		}

		/// <summary>
		/// Loads the texture information from an xml node.
		/// </summary>
		/// <returns>The texture information from xml node.</returns>
		/// <param name="Node">XmL node.</param>
		/// <param name="Source">Output source.</param>
		/// <param name="adjustForGL">If true, adjust coordinates to eliminate seams between textures.</param>
		public static Rectangle? LoadTextureInformationFromXmlNode(XmlNode Node, out string Source, bool adjustForGL = true)
		{
			Source = Node.InnerText;
			string source = TextureLoadHelper.SplitButtonSources(Source)[0];
			
			float u1f = Node.GetNodeAttributeValueAsFloat("u1", 0);
			float v1f = Node.GetNodeAttributeValueAsFloat("v1", 0);

			if (u1f < 0)
				AdjustTextureCoordForRandomFactor(ref u1f);
			if (v1f < 0)
				AdjustTextureCoordForRandomFactor(ref v1f);

			float u2f = 0;
			float v2f = 0;

			// Any failure reading u2 or v2 falls back to the tile form t, w, h. Tile t is in
			// column t mod w and row t / w of a w by h grid, with row 0 at the top (highest V).
			// Example: w 4, h 2, t 5 gives u 0.25 to 0.5 and v 0 to 0.5. A negative t picks a
			// random tile, and a trailing "*" swaps u1 and u2, mirroring the tile.
			try
			{
				u2f = Node.GetSecondTextureCoordinateFromNodeAttribute("u2", u1f);
				v2f = Node.GetSecondTextureCoordinateFromNodeAttribute("v2", v1f);
			}
			catch
			{
				
				string tStr = Node.GetNodeAttributeValue("t", "");
				bool rotatedSprite = tStr.EndsWith("*");
				if (rotatedSprite)
				{
					tStr = tStr.Replace("*", "");
				}
				
				float t = Convert.ToSingle(tStr);
				
				float w = Node.GetNodeAttributeValueAsFloat("w");
				float h = Node.GetNodeAttributeValueAsFloat("h");
				
				if (t < 0)
					t = _rnd.Next() % (w*h);
				
				u1f = (t / w) - ((int)(t / w));
				v1f = 1 - ((1 / h) + (((int)(t / w)) / h));
				
				u2f = u1f + 1f / w;
				v2f = v1f + 1f / h;
				
				if (rotatedSprite)
				{
					float tc = u1f;
					
					u1f = u2f;
					u2f = tc;
				}
				
				Console.WriteLine();
				
			}

			// All four coordinates are divided by scale, which defaults to 1.
			float scale = Node.GetNodeAttributeValueAsFloat("scale", 1);
			u1f = u1f / scale;
			v1f = v1f / scale;
			u2f = u2f / scale;
			v2f = v2f / scale;


			// Uses the pixel size of the first listed source, loading that image on first use.
			if (adjustForGL)
				TextureLoadHelper.AdjustTextureCoordinates(ref u1f, ref v1f, ref u2f, ref v2f, source);
			
			// A zero w, h or scale yields infinite or NaN coordinates, and such a node returns
			// null.
			if (float.IsInfinity(u1f) || float.IsNaN(u1f) || float.IsInfinity(v1f) || float.IsNaN(v1f) || float.IsInfinity(u2f) || float.IsNaN(u2f) || float.IsInfinity(v2f) || float.IsNaN(v2f))
				return null;

			// Width is negative when a "*" tile swapped u1 and u2.
			return new Rectangle(u1f, v1f, u2f - u1f, v2f - v1f);
		}
	}
}
