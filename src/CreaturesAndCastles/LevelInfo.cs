/*
 * Holds one level's data (identity, hint, tint, time limit, tile layers and actor paths) and
 * derives texture lists and per-cell tag grids from it. The tile and actor lists start empty and
 * are not filled by the constructor, so callers add to them through the getters. GetTextureNames
 * gathers texture sources from all three tile layers and from the actors' animations. The
 * GetTagMapAs and GetTagMapForCondition overloads read only the main tile layer, size their grids
 * from the owning level set, and share one cache dictionary keyed by string.
 */
using System.Linq;

namespace CreaturesAndCastles
{
    public class LevelInfo
    {
        public LevelNavigator Navigator { get; set; }

        private int _id;
        private string _loadingInfo;
        private int _optimalFootprintCount;
        private float _timeLimit;

        private string _name;
        private string _hintText;
        private LevelSet _owningLevelSet;
        private Sce.PlayStation.Core.Vector4 _tint;

        public string LoadingInfo
        {
            get
            {
                return _loadingInfo;
            }
        }

        /// <summary>
        /// Each entry's ActorDefinition supplies the animation frame sources that GetTextureNames
        /// collects.
        /// </summary>
        private System.Collections.Generic.List<ActorPathInfo> _actorPathInfo = new System.Collections.Generic.List<ActorPathInfo>();
        public System.Collections.Generic.List<ActorPathInfo> ActorPathInfo
        {
            get
            {
                return _actorPathInfo;
            }
        }

        /// <summary>
        /// Only sets the scalar fields, and the hint parameter becomes HintText.
        /// </summary>
        internal LevelInfo(
            LevelSet OwningLevelSet,
            int Id,
            string Name,
            string hint,
            int OptimalFootprintCount,
            float TimeLimit,
            Sce.PlayStation.Core.Vector4 Tint,
            string LoadingInfo)
        {
            _id = Id;
            _name = Name;
            _owningLevelSet = OwningLevelSet;
            _tint = Tint;
            _optimalFootprintCount = OptimalFootprintCount;
            _timeLimit = TimeLimit;
            _loadingInfo = LoadingInfo;
            _hintText = hint;
        }

        public LevelSet OwningLevelSet
        {
            get
            {
                return _owningLevelSet;
            }
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public float TimeLimit
        {
            get
            {
                return _timeLimit;
            }
        }

        public Sce.PlayStation.Core.Vector4 Tint
        {
            get
            {
                return _tint;
            }
        }

        /// <summary>
        /// The main layer, and the only one the tag map methods read.
        /// </summary>
        private System.Collections.Generic.List<PositionedTile> _positionedTiles = new System.Collections.Generic.List<PositionedTile>();
        public System.Collections.Generic.List<PositionedTile> PositionedTiles
        {
            get
            {
                return _positionedTiles;
            }
        }

        /// <summary>
        /// Shadow and occlusion overlay layers add texture sources to GetTextureNames but never
        /// feed the tag maps.
        /// </summary>
        private System.Collections.Generic.List<PositionedTile> _positionedShadowTiles = new System.Collections.Generic.List<PositionedTile>();
        public System.Collections.Generic.List<PositionedTile> PositionedShadowTiles
        {
            get
            {
                return _positionedShadowTiles;
            }
        }

        private System.Collections.Generic.List<PositionedTile> _positionedOcclusionOverlayTiles = new System.Collections.Generic.List<PositionedTile>();
        public System.Collections.Generic.List<PositionedTile> PositionedOcclusionOverlayTiles
        {
            get
            {
                return _positionedOcclusionOverlayTiles;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string HintText
        {
            get
            {
                return _hintText;
            }
        }

        /// <summary>
        /// Combines the distinct sources of all three tile layers with every frame source of every
        /// animation of each distinct actor definition. Only the animation sources are filtered for
        /// null. Example: tiles "a","b", shadow "a" and frames "b", null, "c" give a, b, c.
        /// </summary>
        public string[] GetTextureNames()
        {
            // get tiles
            var tileSources = PositionedTiles.Select(x => x.Tile.Source)
                .Union(PositionedShadowTiles.Select(x => x.Tile.Source))
                .Union(PositionedOcclusionOverlayTiles.Select(x => x.Tile.Source))
                .Distinct();
            // get actors
            var actorDefinitions = ActorPathInfo.Select(x => x.ActorDefinition).Distinct();
            // build animations
            System.Collections.Generic.List<string> animationSources = new System.Collections.Generic.List<string>();
            // Distinct definitions stop an actor type shared by several paths from being walked
            // more than once.
            foreach (ActorDefinitionInfo actorDefinition in actorDefinitions)
            {
                foreach (ActorAnimationInfo animationInfo in actorDefinition.AnimationInfo.Values)
                {
                    animationSources.AddRange(
                        from x in animationInfo.FrameInfo select x.Source);
                }
            }
            var list = tileSources.Union
                    (from x in animationSources
                     where x != null
                     select x).Distinct();
            return list.ToArray();
        }

        /// <summary>
        /// Tag map keys take the form "Tag:TypeName" and bool condition keys take "Tag:Value:bool",
        /// so the two kinds of map do not collide.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _tagMapCache =
            new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// These shorter overloads default Cache to true and defaultValue to default(T).
        /// </summary>
        public T[,] GetTagMapAs<T>(string TagName)
        {
            return GetTagMapAs<T>(TagName, true);
        }

        public T[,] GetTagMapAs<T>(string TagName, bool Cache)
        {
            return GetTagMapAs<T>(TagName, default(T), Cache);
        }

        public T[,] GetTagMapAs<T>(string TagName, T defaultValue)
        {
            return GetTagMapAs<T>(TagName, defaultValue, true);
        }

        /// <summary>
        /// The key leaves out defaultValue, so a cached grid built with one default is returned
        /// unchanged to a later call passing another. A cache hit returns the same array instance,
        /// so a caller's writes to it show up in later calls.
        /// </summary>
        public T[,] GetTagMapAs<T>(string TagName, T defaultValue, bool Cache)
        {
            // For example, TagName "Height" with T as int gives the key "Height:Int32".
            string dictName = string.Format("{0}:{1}", TagName, typeof(T).Name);
            object result;
            T[,] tagMap = null;
            if (Cache && _tagMapCache.TryGetValue(dictName, out result))
            {
                tagMap = (T[,])result;
            }
            else
            {
                // Cells with no tile keep default(T), not defaultValue, because only positioned
                // tiles are visited.
                tagMap = new T[_owningLevelSet.LevelWidth, _owningLevelSet.LevelHeight];
                int x, y;
                string tag = null;
                foreach (PositionedTile positionedTile in _positionedTiles)
                {
                    // Positions are truncated to int, and a tile outside the level set's width or
                    // height throws IndexOutOfRangeException.
                    x = (int)positionedTile.X; y = (int)positionedTile.Y;
                    tag = positionedTile.Tile.GetTag(TagName);
                    // An empty tag yields defaultValue. Otherwise the text is converted, so "3"
                    // becomes 3 for int, and text that cannot be converted throws.
                    tagMap[x, y] = tag.Length > 0 ? (T)System.Convert.ChangeType(tag, typeof(T)) : defaultValue;
                }
                if (Cache) _tagMapCache[dictName] = tagMap;
            }
            return tagMap;
        }

        public bool[,] GetTagMapForCondition(string TagName, string TagValue)
        {
            return GetTagMapForCondition(TagName, TagValue, true);
        }

        /// <summary>
        /// A cell is true only when its tile's tag equals TagValue exactly, and cells with no tile
        /// stay false.
        /// </summary>
        public bool[,] GetTagMapForCondition(string TagName, string TagValue, bool Cache)
        {
            object result;
            string dictName = string.Format("{0}:{1}:bool", TagName, TagValue);
            bool[,] tagMap = null;
            if (Cache && _tagMapCache.TryGetValue(dictName, out result))
            {
                tagMap = (bool[,])result;
            }
            else
            {
                tagMap = new bool[_owningLevelSet.LevelWidth, _owningLevelSet.LevelHeight];
                int x, y;
                foreach (PositionedTile positionedTile in _positionedTiles)
                {
                    x = (int)positionedTile.X; y = (int)positionedTile.Y;
                    tagMap[x, y] = positionedTile.Tile.GetTag(TagName) == TagValue;
                }
                if (Cache) _tagMapCache[dictName] = tagMap;
            }
            return tagMap;
        }

        /// <summary>
        /// Always returns an empty string, so a level formats as nothing.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
    }
}
