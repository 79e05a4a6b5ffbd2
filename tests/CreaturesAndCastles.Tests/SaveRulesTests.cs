/*
 * Checks the save rules through the settings singleton. Each test starts without a save, loads the
 * save that results, edits the loaded level sets in memory and then calls the settings methods
 * that rank runs, record completed levels or count stars. Tests that reload the save read back
 * what those calls wrote, so the order start, load, change, reload matters.
 */
using System.IO;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The save file's rules (Saves.cs) and the volume clamps (AppMain).</summary>
	public class SaveRulesTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test begins from this freshly loaded
		/// save.
		/// </summary>
		public SaveRulesTests()
		{
			Game.StartWithoutSave();
			CreaturesAndCastlesGameSettings.LoadSave();
		}

		[Fact]
		public void WithoutASaveBothAdventuresStartAtLevelOneAndReadBack()
		{
			Assert.True(File.Exists(Game.SaveFile));
			CreaturesAndCastlesGameSettings.LoadSave();
			SaveInfo save = CreaturesAndCastlesGameSettings.SaveFile;
			Assert.Equal(new[] { "Medieval", "DarkCastle" }, save.LevelSetList.ConvertAll(s => s.Name).ToArray());
			foreach (LevelSetSaveInfo set in save.LevelSetList)
			{
				Assert.Equal(1, set.CurrentLevelIndex);
				Assert.Equal(3, set.CurrentNumberHearts);
				Assert.Equal(0, set.TotalGoldCount);
				Assert.Equal(64, set.LevelInfoList.Count);
				Assert.Equal(10, set.HighScoreList.Count);
				Assert.NotNull(set.HighScoreList[9]);
			}
		}

		[Fact]
		public void RestartRanksTheRunAmongTheHighScoresAndStartsOver()
		{
			// A run of 300 gold falls between the 500 and 100 entries, so it takes index 1
			// (reported as position 2), and the 100 entry moves to index 2 with its BestLevel of
			// 2. The highest level reached, 6, is one below the current index of 7.
			LevelSetSaveInfo set = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[1];
			set.HighScoreList[0].Gold = 500;
			set.HighScoreList[1].Gold = 100;
			set.HighScoreList[1].BestLevel = 2;
			set.TotalGoldCount = 300;
			set.CurrentLevelIndex = 7;

			GameRestartInfo restart = CreaturesAndCastlesGameSettings.RestartGame(1);

			Assert.Equal(2, restart.LocalHighScorePosition);
			Assert.Equal(300, restart.TotalGoldCount);
			Assert.Equal(6, restart.HighestLevelReached);
			Assert.Equal(new[] { 500, 300, 100, 0 }, set.HighScoreList.GetRange(0, 4).ConvertAll(h => h.Gold).ToArray());
			Assert.Equal(6, set.HighScoreList[1].BestLevel);
			Assert.Equal(2, set.HighScoreList[2].BestLevel);
			Assert.Equal(1, set.CurrentLevelIndex);
			Assert.Equal(0, set.TotalGoldCount);
			Assert.Equal(5, set.CurrentNumberHearts);

			// A run that beats no score is not ranked.
			Assert.Equal(-1, CreaturesAndCastlesGameSettings.RestartGame(1).LocalHighScorePosition);
		}

		[Fact]
		public void CompletingALevelKeepsItsBestGoldAndMovesOn()
		{
			// With Global.Medieval false, CompleteLevel records into the Dark Castle set at index
			// 1, so the Medieval set stays at level 1.
			Global.Medieval = false;
			LevelSetSaveInfo set = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[1];
			CreaturesAndCastlesGameSettings.Instance.CompleteLevel(300, 4);
			set.CurrentLevelIndex = 1;
			// Replaying the first level with 100 gold keeps its best of 300. Total gold adds up to
			// 400, and the hearts come from this last call.
			CreaturesAndCastlesGameSettings.Instance.CompleteLevel(100, 2);

			CreaturesAndCastlesGameSettings.LoadSave();
			set = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[1];
			Assert.Equal(300, set.LevelInfoList[0].BestGold);
			Assert.Equal(2, set.CurrentLevelIndex);
			Assert.Equal(2, set.CurrentNumberHearts);
			Assert.Equal(400, set.TotalGoldCount);
			Assert.Equal(1, CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[0].CurrentLevelIndex);
		}

		[Fact]
		public void StarsCountFromFiveThousandUpToTheOptimalScore()
		{
			CreaturesAndCastlesGameSettings settings = CreaturesAndCastlesGameSettings.Instance;
			// 4999 earns no stars, 7999 earns one, 8000 earns two, and reaching the optimal 9000
			// earns three.
			Assert.Equal(0, settings.GetNumberOfStarsForLevel(0, 1, 4999f, 9000f));
			Assert.Equal(1, settings.GetNumberOfStarsForLevel(0, 1, 7999f, 9000f));
			Assert.Equal(2, settings.GetNumberOfStarsForLevel(0, 1, 8000f, 9000f));
			Assert.Equal(3, settings.GetNumberOfStarsForLevel(0, 1, 9000f, 9000f));
		}

		[Fact]
		public void VolumesStayBetweenZeroAndOne()
		{
			// A master volume above one clamps to 1 and a music volume below zero clamps to 0,
			// while the in-range sound volume is kept.
			AppMain.MasterVolume = 1.5f;
			AppMain.MusicVolume = -0.2f;
			AppMain.SoundVolume = 0.3f;
			Assert.Equal(1f, AppMain.MasterVolume);
			Assert.Equal(0f, AppMain.MusicVolume);
			Assert.Equal(0.3f, AppMain.SoundVolume);
		}
	}
}
