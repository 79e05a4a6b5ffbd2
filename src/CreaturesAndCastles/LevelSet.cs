/*
 * Holds one level set's shared data: grid dimensions, music settings, fonts, actor definitions,
 * the tile symbol map, border tiles and the list of level ids. Level ids are appended by
 * AddLevelId and sorted lazily on the next read, so LevelIds, GetNextLevelId and LoadLevel all
 * work on ascending order. LoadLevel hands this object to LevelSetLoader and keeps the result as
 * CurrentLevel. Dispose releases the stored fonts and empties the font map.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Imaging;
using System.Linq;

namespace CreaturesAndCastles {
	public class LevelSet : IDisposable {
		public string Name { get; private set; }
		LevelInfo _currentLevel = null;
		List<int> _levelIds = new List<int>();
		
		Dictionary<ActorDefinitionInfo.ActorTypeEnum, ActorDefinitionInfo> _actorDefinitions = new Dictionary<ActorDefinitionInfo.ActorTypeEnum, ActorDefinitionInfo>();
		Dictionary<string, List<TileInfo>> _symbolToTileInfoMap = new Dictionary<string, List<TileInfo>>();
		
		List<PositionedTile> _borderTiles = new List<PositionedTile>();

		ActorActionInterestRegisterCollection _actorActionInterestRegisterCollection = new ActorActionInterestRegisterCollection();
		Dictionary<string, Font> _fonts = new Dictionary<string, Font>();

		public LevelSet(string Name, string Filename, LevelSetDimensions Dimensions) {
			this.Name = Name;
			this.Filename = Filename;

			LevelWidth = Dimensions.Width;
			LevelHeight = Dimensions.Height;
			LevelTileSizeInPixels = Dimensions.TileSizeInPixels;
			LevelHiScoreId = Dimensions.HiScoreId;
			GoldPerLevel = Dimensions.GoldPerLevel;

			LoopMusic = false;
		}
		
		public void AddFont(string FontKey, Font font) {
			// Indexer assignment replaces a font already stored under the same key instead of
			// throwing.
			_fonts[FontKey] = font;
		}

		public Font GetFont(string FontKey) {
			// Throws KeyNotFoundException for a key that was never added or after the fonts were
			// cleared by Dispose.
			return _fonts[FontKey];
		}
		
		public string[] GetAvailableFonts() {
			return _fonts.Keys.ToArray();
		}
		
		public ActorActionInterestRegisterCollection ActorActionInterests {
			get {
				return _actorActionInterestRegisterCollection;
			}
		}
		
		internal Dictionary<string, List<TileInfo>> SymbolToTileInfoMap {
			get {
				return _symbolToTileInfoMap;
			}
		}
		
		internal string Filename { get; private set; }
		
		public void AddBorderTile(PositionedTile BorderTile) {
			_borderTiles.Add(BorderTile);
		}
		
		public IEnumerable<PositionedTile> BorderTiles {
			get {
				return _borderTiles;
			}
		}
		
		public string Music { get; internal set; }
		public string WinMusic { get; internal set; }
		public string LoseMusic { get; internal set; }
		public string LoseSound { get; internal set; }
		public string WinSound { get; internal set; }
		public bool LoopMusic { get; internal set; }
		
		public int LevelHeight { get; private set; }
		public int LevelWidth { get; private set; }
		public int LevelTileSizeInPixels { get; private set; }
		public string LevelHiScoreId { get; private set; }
		public int GoldPerLevel { get; private set; }

		internal void AddLevelId(int LevelId) {
			_levelIds.Add(LevelId);
			// Every addition marks the list unsorted, so the next read through
			// SortLevelIdsIfNecessary sorts it again.
			_levelIdsSorted = false;
		}
		
		bool _levelIdsSorted = false;
		
		void SortLevelIdsIfNecessary() {
			if (!_levelIdsSorted) {
				_levelIds.Sort();
				_levelIdsSorted = true;
			}
		}
		
		public IEnumerable<int> LevelIds {
			get {
				SortLevelIdsIfNecessary();
				return _levelIds;
			}
		}
		
		public int? GetNextLevelId(int CurrentLevelId) {
			SortLevelIdsIfNecessary();
			
			// IndexOf gives -1 for an unknown id, so index becomes 0 and the first level id is
			// returned; with ids {1, 2, 5}, current 2 gives index 2 and returns 5, current 5 gives
			// index 3 and returns null, and current 9 gives index 0 and returns 1.
			var index = _levelIds.IndexOf(CurrentLevelId) + 1;
			if (index<_levelIds.Count) {
				return _levelIds[index];
			} else return null;
		}

		public LevelInfo LoadLevel(int Id) {
			// Going through LevelIds sorts the list first; an id not in the list throws rather
			// than reaching the loader.
			if (LevelIds.Contains(Id)) {
				_currentLevel = LevelSetLoader.LoadLevelFromFile(this, Id);
				
				return _currentLevel;
			} else {
				throw new ApplicationException(string.Format("Levelset doesn't contain level with Id: '{0}'", Id));
			}
		}
		
		public LevelInfo CurrentLevel {
			get {
				return _currentLevel;
			}			
		}
		
		public Dictionary<ActorDefinitionInfo.ActorTypeEnum, ActorDefinitionInfo> ActorDefinitions {
			get {
				return _actorDefinitions;
			}
		}
		
		public override string ToString () {
			return "[LevelSet]";
		}
		
		bool _disposed = false; //Used for IDisposable - To detect redundant calls
		
		public void Dispose() {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool disposing) {
			//Check and dispose
			if (_disposed) return;
			
			// Reached only on the first call, since later calls return at the _disposed guard.
			foreach (var font in _fonts.Values) {
				font.Dispose();
			}
			// After clearing, GetAvailableFonts returns an empty array.
			_fonts.Clear();
		
			_disposed = true;
		}
		
		~LevelSet() {
            Dispose(false);
        }
	}
}
