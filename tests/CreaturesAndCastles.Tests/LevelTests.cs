using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The level jobs, played from the save screen through the program's input script.</summary>
	public class LevelTests
	{
		// New Game, then Yes: the save of that adventure starts again at level 1.
		public const string NewGame = "touch 200 150\nwait 2\ntouch 314 310\nwait 5\n";
		// Level 1 of each adventure lies along one row: key, coin, treasure, exit.
		public const string WinLevelOne = "press Enter\nwait 2\npress Right 240\nwait 120\n";

		[Fact]
		public void WinningLevelOneSavesLevelTwoAndOpensIt()
		{
			Game.StartWithoutSave();
			string output = Game.Run(Game.ToMedievalSave + NewGame + "screen\npress Enter\nwait 2\npress Right 20\nwait 10\nscreen\n"
				+ "press Right 220\nwait 120\nscreen\npress Enter\nwait 5\nscreen\n");
			List<string> screens = Game.Screens(output);

			Assert.Contains("music: /Application/Content/Audio/Music/medieval.mp3", output);
			Assert.Contains("text=\"Level 1: First Steps\"", screens[0]);
			Assert.Contains("name=_readyPanel", screens[0]);
			Assert.Contains("Label name=_lblCurrentTime", screens[0]);
			Assert.Contains("sprite: SpriteUV at=(126.4,272) texture=/Application/Content/Textures/hero_male.png", screens[0]);
			Assert.DoesNotContain("name=_readyPanel", screens[1]);
			Assert.DoesNotContain("at=(126.4,272) texture=/Application/Content/Textures/hero_male.png", screens[1]);
			Assert.Contains("name=_victoryPanel", screens[2]);
			Assert.Contains("Label name=_lblVictoryNumCoin at=(156,178) size=(58,42) text=\"1\"", screens[2]);
			Assert.Contains("text=\"Level 2: ", screens[3]);

			CreaturesAndCastlesGameSettings.LoadSave();
			LevelSetSaveInfo set = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[0];
			Assert.Equal(2, set.CurrentLevelIndex);
			Assert.Equal(5, set.CurrentNumberHearts);
			Assert.Contains("text=\"" + set.TotalGoldCount + "\"", screens[2]);

			// New Game on a saved run (its block now lies below Continue) starts level 1 again; the
			// victory panel's Menu button returns to the save screen, whose Continue block enters
			// the saved level.
			screens = Game.Screens(Game.Run(Game.ToMedievalSave + "touch 235 385\nwait 2\ntouch 314 310\nwait 5\nscreen\n"
				+ WinLevelOne + "touch 273 414\nwait 5\nscreen\n" + Game.Continue + "screen\n"));
			Assert.Contains("text=\"Level 1: First Steps\"", screens[0]);
			Assert.Contains("scene: SaveSelectScene", screens[1]);
			Assert.Contains("Button name=_btnContinue", screens[1]);
			Assert.Contains("text=\"Level 2\"", screens[1]);
			Assert.Contains("text=\"Level 2: ", screens[2]);
		}

		[Fact]
		public void ThePadAndTheStickMoveTheHeroAndWallsStopIt()
		{
			Game.StartWithoutSave();
			string output = Game.Run(Game.ToCharacterSelect + "touch 860 380\nwait 2\ntouch 700 200\nwait 2\n" + NewGame
				+ "press Enter\nwait 2\npress Up 30\nscreen\npress Left 60\nscreen\nstick 1 0 30\nscreen\n");
			List<string> screens = Game.Screens(output);

			Assert.Contains("music: /Application/Content/Audio/Music/darkcastle.mp3", output);
			// The start lies in a corridor one tile high: the wall above stops the hero within a
			// third of a tile, the wall behind it likewise, and the open corridor lets it on.
			Assert.Equal(126.4f, Game.SpriteAt(screens[0], "hero_female.png")[0]);
			Assert.InRange(Game.SpriteAt(screens[0], "hero_female.png")[1], 273f, 290f);
			Assert.InRange(Game.SpriteAt(screens[1], "hero_female.png")[0], 110f, 126f);
			Assert.InRange(Game.SpriteAt(screens[2], "hero_female.png")[0], 140f, 200f);
		}

		[Fact]
		public void PauseSettingsReplayRestartAndLevelSelectInALevel()
		{
			Game.StartWithoutSave();
			string time = "Label name=_lblCurrentTime";
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + NewGame + "press Enter\nwait 2\npress Start\nwait 30\nscreen\n"
				+ "wait 30\nscreen\npress Start\nwait 30\nscreen\ntouch 933 26\nwait 2\nscreen\ntouch 488 478\nwait 30\nscreen\n"
				+ "press Select\nwait 2\ntouch 261 437\nwait 5\nscreen\npress Enter\nwait 30\ntouch 933 79\nwait 2\nscreen\n"
				+ "touch 599 306\nwait 2\nscreen\ntouch 933 79\nwait 2\ntouch 367 306\nwait 5\nscreen\n"
				+ "press Select\nwait 2\ntouch 691 436\nwait 5\nscreen\n"));

			Assert.Contains("image=/Application/assets/InstructionOverlay.png", screens[0]);
			Assert.Equal(Game.Line(screens[0], "_lblCurrentTime"), Game.Line(screens[1], "_lblCurrentTime"));
			Assert.DoesNotContain("InstructionOverlay", screens[2]);
			Assert.NotEqual(Game.Line(screens[1], "_lblCurrentTime"), Game.Line(screens[2], "_lblCurrentTime"));
			Assert.Contains("ui: GameUIS, SettingsUIS", screens[3]);
			Assert.Contains("ui: GameUIS\n", screens[4]);
			Assert.NotEqual(Game.Line(screens[2], "_lblCurrentTime"), Game.Line(screens[4], "_lblCurrentTime"));
			// Replay: the level starts again behind the ready panel.
			Assert.Contains("name=_readyPanel", screens[5]);
			Assert.Contains(time + " at=(44,498) size=(100,36) text=\"60.00\"", screens[5]);
			Assert.Contains("text=\"Restart Level?\"", screens[6]);
			Assert.DoesNotContain("Restart Level?", screens[7]);
			Assert.DoesNotContain("text=\"60.00\"", screens[7]);
			Assert.Contains("name=_readyPanel", screens[8]);
			Assert.Contains("text=\"60.00\"", screens[8]);
			Assert.Contains("scene: SaveSelectScene", screens[9]);
		}

		[Fact]
		public void AfterLevelSixtyFourTheEndScreenRecordsTheRun()
		{
			Game.StartAtLevel(true, 64);
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + Game.Continue + "screen\n"
				+ "press Enter\nwait 2\npress Right 300\nwait 120\ntouch 686 415\nwait 5\nscreen\ntouch 480 272\nwait 5\nscreen\nwait 120\ntouch 480 272\nwait 5\nscreen\n"));

			Assert.Contains("text=\"Level 64: ", screens[0]);
			Assert.Contains("scene: EndGameScene", screens[1]);
			// The end screen waits two seconds before a touch returns to the splash.
			Assert.Contains("scene: EndGameScene", screens[2]);
			Assert.Contains("scene: SplashScene", screens[3]);
			CreaturesAndCastlesGameSettings.LoadSave();
			LevelSetSaveInfo set = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[0];
			Assert.Equal(1, set.CurrentLevelIndex);
			Assert.Equal(64, set.HighScoreList[0].BestLevel);
			Assert.True(set.HighScoreList[0].Gold > 6300);
		}
	}
}
