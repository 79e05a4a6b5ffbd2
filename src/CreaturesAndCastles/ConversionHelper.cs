using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace CreaturesAndCastles
{
    public static class ConversionHelper
    {
        #region Conversion Routing

        public static int HexToDec( string Hex )
        {
            return int.Parse( Hex, System.Globalization.NumberStyles.HexNumber );
        }

        /// <summary>
        /// Attempt to convert hex values into valid colors. Valid Hex Color are :
        /// <para>First 3 bytes will be red, green and blue.</para>
        /// <para>4th byte can be optionally used to define alpha. If not specified, 255 will be assumed.</para>
        /// <para>May begin with a # character.</para>
        /// <para>If the hex value does not have a valid length, white will be returned.</para>
        /// </summary>
        /// <param name="hex">The hex to convert. Should be in the following format : RRGGBB or RRGGBBAA</param>
        /// <returns>The color.</returns>
        public static Vector4 ColorFromHex(this string hex)
        {
            // Named colors are matched before hex parsing, case- and whitespace-insensitively.
            switch (hex.ToLower().Trim())
            {
                case "red":
                    return new Vector4(255.0f / 255.0f, 0.0f, 0.0f, 1.0f);
                case "orange":
                    return new Vector4(255.0f / 255.0f, 0.45f, 0.0f, 1.0f);
                case "yellow":
                    return new Vector4(255.0f / 255.0f, 255.0f / 255.0f, 0.0f, 1.0f);
                case "green":
                    return new Vector4(0.0f, 255.0f / 255.0f, 0.0f, 1.0f);
                case "blue":
                case "royalblue":
                    return new Vector4(0.25f, 0.4f, 0.9f, 1.0f);
                case "purple":
                    return new Vector4(255.0f / 255.0f, 0.0f, 255.0f / 255.0f, 1.0f);
                case "black":
                    // "black" maps to mid grey, not zero.
                    return new Vector4(127.5f / 255.0f, 127.5f / 255.0f, 127.5f / 255.0f, 1.0f);
            }

            // The optional leading # is skipped by offsetting every substring index.
            var i = hex.StartsWith("#") ? 1 : 0;

            // Any length other than 6 or 8 hex digits yields opaque white; invalid digits of the
            // right length make int.Parse throw.
            if ((hex.Length - i) != 6 && (hex.Length - i) != 8)
                return new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

            var r = HexToDec(hex.Substring(i, 2));
            var g = HexToDec(hex.Substring(i + 2, 2));
            var b = HexToDec(hex.Substring(i + 4, 2));

            // Alpha defaults to 255 when only RRGGBB is given; e.g. "#FF000080" gives alpha
            // 128/255.
            var a = (hex.Length - i) == 8 ? (byte) HexToDec(hex.Substring(i + 6, 2)) : (byte) 255;

            return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);

            
        }
        
        public static float  ToSingleSafe( this object SingleValue )
        {
            // Parses through a string so any object convertible to text works; unparsable text
            // throws despite the name. Level data writes a dot, so the invariant culture reads
            // it on any device.
            return Single.Parse( System.Convert.ToString( SingleValue, System.Globalization.CultureInfo.InvariantCulture ), System.Globalization.CultureInfo.InvariantCulture );
        }

        public static Vector4 ToVector4( this ImageColor color )
        {
            return new Vector4( color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f );
        }

        public static Vector3 ToVector3(this ImageColor color)
        {
            return new Vector3(color.R / 255f, color.G / 255f, color.B / 255f);
        }

        /// <summary>
        /// Truncates rather than rounds, e.g. 0.87 becomes 221 and 0.5 becomes 127.
        /// </summary>
        public static ImageColor FloatImageColor(float r, float g, float b, float a)
        {
            return new ImageColor(
                (int)(r * 255.0f),
                (int)(g * 255.0f),
                (int)(b * 255.0f),
                (int)(a * 255.0f));
        }

        #endregion
    }


}
