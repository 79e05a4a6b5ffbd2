/*
 * Holds a level set's name, width, height, tile size in pixels, high-score id and gold per level,
 * fixed at construction except by code in the same assembly.
 */
using System;

namespace CreaturesAndCastles
{
    public class LevelSetDimensions
    {
        /// <summary>
        /// Only this assembly and subclasses can create instances; no argument is checked, so null
        /// names or zero sizes are stored as given.
        /// </summary>
        protected internal LevelSetDimensions (String name, Int32 width, Int32 height, Int32 tileSizeInPixels, String hiScoreId, Int32 goldPerLevel)
        {
            Name = name;
            Width = width;
            Height = height;
            TileSizeInPixels = tileSizeInPixels;
            HiScoreId = hiScoreId;
            GoldPerLevel = goldPerLevel;
        }

        public Int32 Width
        {
            get;
            internal set;
        }

        public Int32 Height
        {
            get;
            internal set;
        }

        public Int32 TileSizeInPixels
        {
            get;
            internal set;
        }

        public String Name
        {
            get;
            internal set;
        }

        public String HiScoreId
        {
            get;
            internal set;
        }

        public Int32 GoldPerLevel
        {
            get;
            internal set;
        }

        public override String ToString ()
        {
	        // The placeholder indices are reordered so Name prints first, e.g. Name "A", Width 10
	        // gives "[LevelSetDimensions: Name=A, Width=10, ...".
	        return String.Format ("[LevelSetDimensions: Name={3}, Width={0}, Height={1}, TileSizeInPixels={2}, HiScoreId={4}]", Width, Height, TileSizeInPixels, Name, HiScoreId);
        }
    }
}
