using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The level items (gold, potions, bombs, cracked walls, foot switches), played from a saved level.</summary>
	public class LevelItemTests
	{
		public const string Textures = "/Application/Content/Textures/";
		// The Drop button, bottom right.
		public const string TouchDrop = "touch 928 512\nwait 2\n";

		/// <summary>Plays the script in the level that a save of this adventure stands at, entered through Continue.</summary>
		private static List<string> Play(bool medieval, bool female, int level, string script, out string output)
		{
			Game.StartAtLevel(medieval, level);
			string hero = female ? "touch 860 380\nwait 2\n" : "touch 110 394\nwait 2\n";
			string adventure = medieval ? "touch 200 200\nwait 2\n" : "touch 700 200\nwait 2\n";
			output = Game.Run(Game.ToCharacterSelect + hero + adventure + Game.Continue + "press Enter\nwait 2\n" + script);
			return Game.Screens(output);
		}

		private static string Text(string screen, string name)
		{
			return Game.Line(screen, name).Split(new[] { "text=\"" }, System.StringSplitOptions.None)[1].Split('"')[0];
		}

		// Treasure Trove lies in a row: coin 100, bronze 250, silver 500, gold 1000, then key, treasure (5000) and exit.
		[Fact]
		public void CoinsAndTrinketsAddTheirValueToTheGold()
		{
			string step = "press Right 20\nwait 60\nscreen\n";
			List<string> screens = Play(true, false, 7, "press Right 50\nwait 60\nscreen\n" + step + step + step + "press Right 200\nwait 120\nscreen\n", out _);

			string[] gold = { "100", "350", "850", "1850", "6850" };
			for (int i = 0; i < gold.Length; i++)
			{
				Assert.Equal(gold[i], Text(screens[i], "_lblGold"));
			}
			string victory = screens[4];
			Assert.Contains("name=_victoryPanel", victory);
			foreach (string item in new[] { "Coin", "Bronze", "Silver", "Gold" })
			{
				Assert.Equal("1", Text(victory, "_lblVictoryNum" + item));
			}
			Assert.Equal(new[] { "100", "250", "500", "1000" }, new[] { "Coins", "Bronze", "Silver", "Gold" }.Select(p => Text(victory, "_lblVictoryPrice" + p)));
			Assert.Equal(6850 + int.Parse(Text(victory, "_lblVictoryPriceSec")), int.Parse(Text(victory, "_lblVictoryScore")));
		}

		// The Drop button lights up with the held object's image; the Drop button, L or R puts the object down where the hero stands.
		[Fact]
		public void APotionOrBombIsPickedUpAndDroppedWithTheDropButtonOrLOrR()
		{
			// Blast Through: the bomb, dropped with the button beside the cracked wall, then the superbomb behind it, dropped with R.
			List<string> screens = Play(true, false, 3, "screen\npress Right 80\nwait 2\nscreen\n" + TouchDrop + "screen\n"
				+ "wait 90\npress Right 120\nwait 2\nscreen\npress R\nwait 2\nscreen\n", out _);
			Assert.Contains("image=/Application/assets/bombbutton-2x.png enabled=False", Game.Line(screens[0], "_btnDrop"));
			Assert.Contains("image=/Application/assets/bombbutton-2x.png enabled=True", Game.Line(screens[1], "_btnDrop"));
			Assert.Contains("enabled=False", Game.Line(screens[2], "_btnDrop"));
			Assert.Equal(Game.SpriteAt(screens[2], "hero_male.png")[0], Game.SpriteAt(screens[2], "bomb.png")[0]);
			Assert.Contains("image=/Application/assets/superbombbutton-2x.png enabled=True", Game.Line(screens[3], "_btnDrop"));
			Assert.Contains("enabled=False", Game.Line(screens[4], "_btnDrop"));
			Assert.Equal(Game.SpriteAt(screens[4], "hero_male.png")[0], Game.SpriteAt(screens[4], "superbomb.png")[0]);

			// Sleepy Monk's potion, dropped with the button; Dazed and Dead's superpotion, dropped with L: each becomes its cloud.
			foreach ((int level, string drop, string potion) in new[] { (2, TouchDrop, "potion"), (8, "press L\nwait 2\n", "superpotion") })
			{
				screens = Play(false, true, level, "press Right 40\nwait 2\nscreen\n" + drop + "screen\n", out _);
				Assert.Contains("image=/Application/assets/" + potion + "button-2x.png enabled=True", Game.Line(screens[0], "_btnDrop"));
				Assert.Contains("enabled=False", Game.Line(screens[1], "_btnDrop"));
				Assert.Equal(Game.SpriteAt(screens[1], "hero_female.png")[0], Game.SpriteAt(screens[1], potion + "cloud.png")[0]);
			}
		}

		// Blast Through: the cracked wall stops the hero until the bomb dropped beside it has exploded.
		[Fact]
		public void ABombDestroysACrackedWallAndLetsTheHeroThrough()
		{
			List<string> screens = Play(false, false, 3, "press Right 120\nwait 2\nscreen\npress L\nwait 90\npress Right 60\nwait 2\nscreen\n", out _);
			float wall = Game.SpriteAt(screens[0], "crackedwall_vertical.png")[0];
			Assert.True(Game.SpriteAt(screens[0], "hero_male.png")[0] < wall);
			Assert.True(Game.SpriteAt(screens[1], "hero_male.png")[0] > wall);
		}

		// Sleepy Monk: walking into the monk fails the level; with the potion dropped before him, the hero walks past to the exit.
		[Fact]
		public void APotionCloudDazzlesABaddie()
		{
			List<string> screens = Play(true, true, 2, "press Right 360\nwait 60\nscreen\npress Enter\nwait 5\n"
				+ "press Enter\nwait 2\npress Right 110\npress L\npress Right 250\nwait 60\nscreen\n", out _);
			float monk = Game.SpriteAt(screens[0], "monk.png")[0];
			Assert.Contains("image=/Application/assets/FailMonkF.png", Game.Line(screens[0], "_imgFailed"));
			Assert.True(Game.SpriteAt(screens[0], "hero_female.png")[0] < monk);
			Assert.Contains("name=_victoryPanel", screens[1]);
			Assert.DoesNotContain("name=_failurePanel", screens[1]);
			Assert.Contains("texture=" + Textures + "potioncloud.png", screens[1]);
			Assert.True(Game.SpriteAt(screens[1], "hero_female.png")[0] > monk);
		}

		// Stepping Stone: each step onto the switch toggles the obelisk, so after two steps it blocks the hero, after a third it lets the hero by.
		[Fact]
		public void AFootSwitchTogglesItsObelisk()
		{
			List<string> screens = Play(false, true, 4, "press Right 60\nwait 30\npress Left 50\nwait 30\npress Right 200\nwait 5\nscreen\n"
				+ "press Left 55\nwait 30\npress Right 300\nwait 60\nscreen\n", out _);
			float obelisk = Game.SpriteAt(screens[0], "obelisk.png")[0];
			Assert.True(Game.SpriteAt(screens[0], "hero_female.png")[0] < obelisk);
			Assert.True(Game.SpriteAt(screens[1], "hero_female.png")[0] > obelisk);
			Assert.Contains("name=_victoryPanel", screens[1]);
		}
	}
}
