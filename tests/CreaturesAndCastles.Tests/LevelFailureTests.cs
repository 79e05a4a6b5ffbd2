using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The ways a level is lost, played from the save screen through the program's input script.</summary>
	public class LevelFailureTests
	{
		public const string ToFemaleAdventureSelect = Game.ToCharacterSelect + "touch 860 380\nwait 2\n";
		// Level 6: step under the knight's throw line and back out of it, then walk to the wizard's column.
		public const string PastTheKnight = "press Enter\nwait 2\npress Right 54\npress Left 20\nwait 60\npress Right 196\n";

		[Fact]
		public void SteppingIntoThePitShowsItsFailurePictureAndEnterResetsTheLevel()
		{
			// Level 5: one step right, then up onto the pit, which opens under the hero.
			Game.StartAtLevel(true, 5);
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + Game.Continue
				+ "press Enter\nwait 2\npress Right 25\npress Up 20\nwait 30\nscreen\npress Enter\nwait 20\nscreen\n"));

			Assert.Contains("ImageBox name=_imgFailed at=(81,0) size=(800,544) image=/Application/assets/FailPitM.png", screens[0]);
			Assert.Contains("Panel name=_failurePanel", screens[0]);
			Assert.DoesNotContain("text=\"60.00\"", Game.Line(screens[0], "_lblCurrentTime"));
			Assert.DoesNotContain("at=(126.4,272) texture=/Application/Content/Textures/hero_male.png", screens[0]);
			Assert.DoesNotContain("name=_failurePanel", screens[1]);
			Assert.Contains("Panel name=_readyPanel", screens[1]);
			Assert.Contains("text=\"60.00\"", Game.Line(screens[1], "_lblCurrentTime"));
			Assert.Contains("sprite: SpriteUV at=(126.4,272) texture=/Application/Content/Textures/hero_male.png", screens[1]);
		}

		[Fact]
		public void AnAxeFromTheKnightEmptiesOneHeart()
		{
			// Level 6: the hero stops right under the knight, which throws its axe down at her.
			Game.StartAtLevel(true, 6);
			List<string> screens = Game.Screens(Game.Run(ToFemaleAdventureSelect + "touch 200 200\nwait 2\n" + Game.Continue
				+ "press Enter\nwait 2\npress Right 74\nscreen\nwait 20\nscreen\n"));

			Assert.Contains("texture=/Application/Content/Textures/axe.png", screens[0]);
			Assert.Contains("image=/Application/assets/HeartFull.png", Game.Line(screens[0], "_imgHeart5"));
			Assert.Contains("image=/Application/assets/HeartEmpty.png", Game.Line(screens[1], "_imgHeart5"));
			for (int i = 1; i <= 4; i++)
			{
				Assert.Contains("image=/Application/assets/HeartFull.png", Game.Line(screens[1], "_imgHeart" + i));
			}
			Assert.DoesNotContain("texture=/Application/Content/Textures/axe.png", screens[1]);
			Assert.DoesNotContain("name=_failurePanel", screens[1]);
		}

		[Fact]
		public void LosingTheLastHeartEndsTheGameAndRanksTheRunInTheHighScores()
		{
			// An earlier run of 700 gold to level 7 holds the top score; this run stands at level 6
			// with 500 gold and one heart.
			Game.StartAtLevel(false, 8);
			CreaturesAndCastlesGameSettings.RestartGame(1);
			for (int i = 1; i < 6; i++)
			{
				CreaturesAndCastlesGameSettings.Instance.CompleteLevel(100, 1);
			}
			// Walking down towards the wizard draws its fireball.
			List<string> screens = Game.Screens(Game.Run(Game.ToDarkCastleSave + Game.Continue
				+ PastTheKnight + "press Down 60\nwait 70\nscreen\ntouch 480 272\nwait 5\nscreen\n"));

			Assert.Contains("Panel name=_gameOverPanel", screens[0]);
			Assert.Contains("image=/Application/assets/HeartEmpty.png", Game.Line(screens[0], "_imgHeart1"));
			Assert.Contains("text=\"Total gold collected: 500\"", Game.Line(screens[0], "_lblTotalGold"));
			Assert.Contains("text=\"Highest level completed: 5\"", Game.Line(screens[0], "_lblBestLevel"));
			Assert.Contains("text=\"Local rank: 2\"", Game.Line(screens[0], "_lblHSLocal"));
			Assert.Contains("scene: SaveSelectScene", screens[1]);
			Assert.Contains("text=\"1) Gold: 700  Level: 7\"", Game.Line(screens[1], "_lblHs1"));
			Assert.Contains("text=\"2) Gold: 500  Level: 5\"", Game.Line(screens[1], "_lblHs2"));
			Assert.Contains("text=\"3) Gold: 0  Level: 0\"", Game.Line(screens[1], "_lblHs3"));
		}

		[Fact]
		public void WhenTheTimeRunsOutTheGrimReaperFollowsTheHeroAndFailsTheLevel()
		{
			Game.StartAtLevel(false, 10);
			List<string> screens = Game.Screens(Game.Run(ToFemaleAdventureSelect + "touch 700 200\nwait 2\n" + Game.Continue
				+ "screen\npress Enter\nwait 2\npress Right 60\nwait 230\nscreen\nwait 30\nscreen\nwait 60\nscreen\n"));

			// Off-screen behind the ready panel, then where the hero started until the time is up.
			Assert.True(Game.SpriteAt(screens[0], "grim_reaper.png")[0] < 0);
			Assert.Contains("text=\"00.", Game.Line(screens[1], "_lblCurrentTime"));
			Assert.Equal(126.4f, Game.SpriteAt(screens[1], "grim_reaper.png")[0]);
			Assert.Contains("text=\"00.00\"", Game.Line(screens[2], "_lblCurrentTime"));
			Assert.InRange(Game.SpriteAt(screens[2], "grim_reaper.png")[0], 130f, 200f);
			Assert.DoesNotContain("name=_failurePanel", screens[2]);
			Assert.Contains("image=/Application/assets/FailGrimReaperF.png", Game.Line(screens[3], "_imgFailed"));
		}
	}
}
