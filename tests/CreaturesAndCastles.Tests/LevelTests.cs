using System.Collections.Generic;
using System.IO;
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
				+ WinLevelOne + "touch 273 414\nwait 5\nscreen\ntouch 235 135\nwait 5\nscreen\n"));
			Assert.Contains("text=\"Level 1: First Steps\"", screens[0]);
			Assert.Contains("scene: SaveSelectScene", screens[1]);
			Assert.Contains("Button name=_btnContinue", screens[1]);
			Assert.Contains("text=\"Level 2\"", screens[1]);
			Assert.Contains("text=\"Level 2: ", screens[2]);
		}
	}
}
