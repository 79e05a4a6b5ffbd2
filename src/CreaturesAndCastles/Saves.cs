/*
 * Keeps the player's progress for two level sets as a binary-serialized SaveInfo in
 * /Documents/SaveFile.bin. Each serializable class writes its lists as arrays under fixed keys and
 * rebuilds the lists in OnDeserialization, after the formatter has finished.
 * CreaturesAndCastlesGameSettings holds the loaded save in a static field. LoadSave reads the file
 * or, on any failure, builds a fresh save with NewSave, while CompleteLevel and RestartGame change
 * one set and write the whole save back. The static members read SaveFile directly, so a load must
 * already have happened, for example through Instance.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace CreaturesAndCastles
{

	/// <summary>
	/// Root of the save: LevelSetList index 0 is the medieval set and index 1 the other, as built
	/// by NewSave and read by CompleteLevel and RestartGame.
	/// </summary>
	[Serializable]
	public class SaveInfo : ISerializable, IDeserializationCallback
	{
		public List<LevelSetSaveInfo> LevelSetList;
		// The formatter fills this array only after the constructor below has run, so the list
		// takes its items once deserialization is complete.
		private LevelSetSaveInfo[] _levelSetArray;

		public SaveInfo() : base()
		{
			LevelSetList = new List<LevelSetSaveInfo>();
		}

		public SaveInfo(SerializationInfo info, StreamingContext context) : this()
		{
			_levelSetArray = (LevelSetSaveInfo[])info.GetValue("LevelSetList", typeof(LevelSetSaveInfo[]));

		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("LevelSetList", LevelSetList.ToArray());
		}
		public void OnDeserialization(object sender)
		{
			// LevelSetList is still empty here from this(), so after this call it holds exactly
			// the saved sets.
			LevelSetList.AddRange(_levelSetArray);
		}
	}

	/// <summary>
	/// Snapshot of a finished run, returned by RestartGame before the set is reset.
	/// </summary>
	public struct GameRestartInfo
	{
		public int LocalHighScorePosition { get; set; }
		public int GlobalHighScorePosition { get; set; }
		public int TotalGoldCount { get; set; }
		public int HighestLevelReached { get; set; }
	}

	[Serializable]
	public class LevelSetSaveInfo : ISerializable, IDeserializationCallback
	{
		public List<LevelSaveInfo> LevelInfoList;
		public List<HighScoreSave> HighScoreList;
		// The formatter fills these arrays only after the constructor below has run, so the
		// lists take their items once deserialization is complete.
		private LevelSaveInfo[] _levelInfoArray;
		private HighScoreSave[] _highScoreArray;
		public int CurrentLevelIndex;
		public string Name;
		public int CurrentNumberHearts;
		public int TotalGoldCount;

		public LevelSetSaveInfo() : base()
		{
			LevelInfoList = new List<LevelSaveInfo>();
			HighScoreList = new List<HighScoreSave>();
		}

		/// <summary>
		/// Keys must match those written in GetObjectData; a file whose keys differ fails to load,
		/// and LoadSave then replaces it with a new save.
		/// </summary>
		public LevelSetSaveInfo(SerializationInfo info, StreamingContext context) : this()
		{
			CurrentLevelIndex = (int)info.GetValue("CurrentLevelIndex", typeof(int));
			Name = (string)info.GetValue("Name", typeof(string));
			_levelInfoArray = (LevelSaveInfo[])info.GetValue("LevelInfoList", typeof(LevelSaveInfo[]));
			_highScoreArray = (HighScoreSave[])info.GetValue("HighScoreList", typeof(HighScoreSave[]));
			CurrentNumberHearts = (int)info.GetValue("CurrentNumberHearts", typeof(int));
			TotalGoldCount = (int)info.GetValue("TotalGoldCount", typeof(int));
		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("LevelInfoList", LevelInfoList.ToArray());
			info.AddValue("HighScoreList", HighScoreList.ToArray());
			info.AddValue("CurrentLevelIndex", CurrentLevelIndex);
			info.AddValue("Name", Name);
			info.AddValue("CurrentNumberHearts", CurrentNumberHearts);
			info.AddValue("TotalGoldCount", TotalGoldCount);
		}
		public void OnDeserialization(object sender)
		{
			LevelInfoList.AddRange(_levelInfoArray);
			HighScoreList.AddRange(_highScoreArray);
		}
	}

	[Serializable]
	public class LevelSaveInfo : ISerializable
	{
		public int BestGold;
		public string Title;

		public LevelSaveInfo() : base()
		{
		}

		public LevelSaveInfo(SerializationInfo info, StreamingContext context) : this()
		{
			BestGold = (int)info.GetValue("BestGold", typeof(int));
			Title = (string)info.GetValue("Title", typeof(string));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("BestGold", BestGold);
			info.AddValue("Title", Title);
		}
	}

	[Serializable]
	public class HighScoreSave : ISerializable
	{
		public int Gold;
		public int BestLevel;

		public HighScoreSave() : base()
		{
		}

		public HighScoreSave(SerializationInfo info, StreamingContext context) : this()
		{
			Gold = (int)info.GetValue("Gold", typeof(int));
			BestLevel = (int)info.GetValue("BestLevel", typeof(int));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Gold", Gold);
			info.AddValue("BestLevel", BestLevel);
		}
	}

	public class CreaturesAndCastlesGameSettings
	{
		/// <summary>
		/// The current save information
		/// </summary>
		private static SaveInfo _currentSave;
		#region Accessor Methods
		/// <summary>
		/// Gets or sets the save file information
		/// </summary>
		/// <value>The save file.</value>
		public static SaveInfo SaveFile
		{
			get { return _currentSave; }
			set { _currentSave = value; }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CreaturesAndCastlesGameSettings"/> class.
		/// </summary>
		private CreaturesAndCastlesGameSettings()
		{
			LoadSave();
		}
		#region Singleton
		/// <summary>
		/// The one instance of the object
		/// </summary>
		private static CreaturesAndCastlesGameSettings _theInstance;
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static CreaturesAndCastlesGameSettings Instance
		{
			get
			{
				// Created lazily on first access; the constructor loads the save, so touching
				// Instance makes SaveFile available.
				return _theInstance ?? (_theInstance = new CreaturesAndCastlesGameSettings());
			}
		}
		#endregion

		/// <summary>
		/// Maps a score to 0 to 3 stars against a floor of 5000 and the optimal value; with
		/// OptimalValue 9000, diff is 4000 and the one-star ceiling 8000, so 4000 gives 0, 7000
		/// gives 1, 8500 gives 2 and 9000 or more gives 3.
		/// </summary>
		public int GetNumberOfStarsForLevel(int LevelSetIndex, int LevelId, float ActualValue, float OptimalValue)
		{
			// Calculate Number of Stars
			if (ActualValue < OptimalValue)
			{
				Console.WriteLine("StarStop");
			}

			if (ActualValue < 5000f)
				return 0;

			float diff = OptimalValue - 5000f;
			if (ActualValue < (5000 + diff * 0.75))
				return 1;

			if (ActualValue < OptimalValue)
				return 2;

			return 3;
		}

		/// <summary>
		/// CurrentLevelIndex is one-based, so the level just finished sits at CurrentLevelIndex - 1
		/// in LevelInfoList; only a higher gold total replaces BestGold.
		/// </summary>
		public void CompleteLevel(int gold, int hearts)
		{
			LevelSetSaveInfo set = SaveFile.LevelSetList[Global.Medieval ? 0 : 1];
			int actualBestGold = set.LevelInfoList[set.CurrentLevelIndex - 1].BestGold;
			if (gold > actualBestGold)
			{
				set.LevelInfoList[set.CurrentLevelIndex - 1].BestGold = gold;
			}
			// Advances to the next level but stops at 65, so a set already at 65 stays there.
			set.CurrentLevelIndex = set.CurrentLevelIndex >= 65 ? 65 : ++set.CurrentLevelIndex;
			set.CurrentNumberHearts = hearts;
			set.TotalGoldCount += gold;

			// Every completed level rewrites the whole save file.
			SaveGameToDisk();
		}

		/// <summary>
		/// Records the run before resetting the set to level 1 with 5 hearts and no gold, then
		/// saves. The record holds the high-score position, the gold, and the last completed level
		/// as HighestLevelReached. GlobalHighScorePosition is always -1 here.
		/// </summary>
		public static GameRestartInfo RestartGame(int setIndex)
		{
			GameRestartInfo restartInfo = new GameRestartInfo();
			LevelSetSaveInfo set = SaveFile.LevelSetList[setIndex];
			// Must run before the reset below, since AddToLocalHighScores reads this set's
			// TotalGoldCount and CurrentLevelIndex.
			restartInfo.LocalHighScorePosition = AddToLocalHighScores(setIndex);
			restartInfo.GlobalHighScorePosition = -1;
			restartInfo.TotalGoldCount = set.TotalGoldCount;
			restartInfo.HighestLevelReached = set.CurrentLevelIndex - 1;
			
			set.CurrentLevelIndex = 1;
			Global.LevelIndex = 1;
			set.CurrentNumberHearts = 5;
			set.TotalGoldCount = 0;
			SaveGameToDisk();
			return restartInfo;
		}

		/// <summary>
		/// Inserts the run into the set's list, kept in descending gold order, by carrying each
		/// displaced entry one slot down. With gold 50, 30, 10, 0 and a run of 40, slot 2 takes 40,
		/// 30 moves to slot 3 and 10 to slot 4, and 2 is returned. Returns -1 if no entry has less
		/// gold; a tie does not displace. Reads the first ten entries, which NewSave creates.
		/// </summary>
		private static int AddToLocalHighScores(int setIndex)
		{
			List<HighScoreSave> highScores = SaveFile.LevelSetList[setIndex].HighScoreList;
			int goldToAdd = SaveFile.LevelSetList[setIndex].TotalGoldCount;
			int levelToAdd = SaveFile.LevelSetList[setIndex].CurrentLevelIndex - 1;
			bool added = false;
			int addedPosition = -1;
			for (int i = 0; i < 10; i++)
			{
				if (highScores[i].Gold < goldToAdd)
				{
					if (!added)
					{
						addedPosition = i + 1;
						added = true;
					}
					int gold = highScores[i].Gold;
					int level = highScores[i].BestLevel;
					highScores[i].Gold = goldToAdd;
					highScores[i].BestLevel = levelToAdd;
					goldToAdd = gold;
					levelToAdd = level;
				}
			}
			return addedPosition;
		}

		/// <summary>
		/// Builds both sets with the same defaults: level 1, 3 hearts, 64 level entries and 10
		/// zeroed high scores. It writes the save to disk straight away.
		/// </summary>
		private static void NewSave()
		{
			SaveInfo save = new SaveInfo();

			LevelSetSaveInfo levelSet = new LevelSetSaveInfo();
			levelSet.Name = "Medieval";
			levelSet.CurrentLevelIndex = 1;
			levelSet.CurrentNumberHearts = 3;
			levelSet.TotalGoldCount = 0;

			for (int i = 0; i < 64; i++)
			{
				LevelSaveInfo level = new LevelSaveInfo();
				level.BestGold = 0;
				levelSet.LevelInfoList.Add(level);
			}
			for(int j = 0; j < 10; j++)
			{
				HighScoreSave highScore = new HighScoreSave();
				highScore.Gold = 0;
				highScore.BestLevel = 0;
				levelSet.HighScoreList.Add(highScore);
			}
			save.LevelSetList.Add(levelSet);

			LevelSetSaveInfo levelSet2 = new LevelSetSaveInfo();
			levelSet2.Name = "DarkCastle";
			levelSet2.CurrentLevelIndex = 1;
			levelSet2.CurrentNumberHearts = 3;
			levelSet2.TotalGoldCount = 0;

			for (int i = 0; i < 64; i++)
			{
				LevelSaveInfo level = new LevelSaveInfo();
				level.BestGold = 0;
				levelSet2.LevelInfoList.Add(level);
			}
			for(int j = 0; j < 10; j++)
			{
				HighScoreSave highScore = new HighScoreSave();
				highScore.Gold = 0;
				highScore.BestLevel = 0;
				levelSet2.HighScoreList.Add(highScore);
			}
			save.LevelSetList.Add(levelSet2);
			_currentSave = save;
			SaveGameToDisk();
		}



		/// <summary>
		/// Saves game state to the disk.
		/// </summary>
		private static void SaveGameToDisk()
		{
			// FileMode.Create truncates any existing file, so each save replaces the previous one
			// in full.
			using (FileStream fs = new FileStream("/Documents/SaveFile.bin", FileMode.Create))
			{
				var bf = new BinaryFormatter();
				bf.Serialize(fs, SaveFile);
			}
		}

		/// <summary>
		/// Loads the save that's currently on the disk
		/// </summary>
		public static void LoadSave()
		{
			// Any exception, such as a missing file or data that no longer matches these classes,
			// falls through to NewSave, which overwrites the file with a fresh save.
			try
			{
				using (FileStream fs = new FileStream("/Documents/SaveFile.bin", FileMode.Open))
				{
					var bf = new BinaryFormatter();
					SaveFile = (SaveInfo)bf.Deserialize(fs);
				}
			}
			catch
			{
				NewSave();
			}
		}
	}
}
