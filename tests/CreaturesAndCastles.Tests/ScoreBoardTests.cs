using System.Collections.Generic;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The online score board, signed in to the stand-in's leaderboard.</summary>
	public class ScoreBoardTests
	{
		// From the victory panel: Menu, a second or so (frames on this screen are quick) for the score,
		// sent from a worker thread, to reach the board, then High Scores.
		const string OpenBoard = "touch 273 414\nwait 2000000\ntouch 838 517\nwait 5\nscreen\n";
		// The popup's rows lie below it, one per list: Friends, Daily, Weekly, Monthly, All Time.
		const string Popup = "touch 757 28\nwait 2\n";

		static string Row(string rank, string score)
		{
			return "      Panel name=_panelCurrentUser at=(20,99) size=(917,40) enabled=True\n"
				+ "      Label name=_lblRank at=(29,101) size=(300,36) text=\"" + rank + "\" enabled=True\n"
				+ "      Label name=_lblUser at=(329,101) size=(300,36) text=\"" + System.Environment.UserName + "\" enabled=True\n"
				+ "      Label name=_lblScore at=(630,101) size=(300,36) text=\"" + score + "\" enabled=True\n";
		}

		[Fact]
		public void AWonLevelsCareerGoldShowsOnTheBoardOfItsAdventure()
		{
			Game.StartWithoutSave();
			string script = Game.ToMedievalSave + LevelTests.NewGame + LevelTests.WinLevelOne + "screen\n" + OpenBoard;
			for (int list = 0; list < 4; list++)
			{
				script += Popup + "touch 757 " + (84 + 56 * list) + "\nwait 2\nscreen\n";
			}
			// Level 2: the potion dazzles the monk; then the Dark Castle board.
			script += "touch 44 517\nwait 2\n" + Game.Continue + "press Enter\nwait 2\npress Right 110\npress L\npress Right 250\nwait 120\nscreen\n"
				+ OpenBoard + "touch 44 517\nwait 2\ntouch 40 515\nwait 2\ntouch 700 200\nwait 2\ntouch 838 517\nwait 5\nscreen\n";
			List<string> screens = Game.Screens(Game.Run(script));

			string gold = Game.Line(screens[0], "_lblVictoryCareerGold").Split('"')[1];
			Assert.Contains("text=\"Server status: connected.\"", screens[1]);
			Assert.Contains("text=\"Medieval Scores\"", screens[1]);
			Assert.Contains("PopupList name=typePopup at=(577,0) size=(360,56) text=\"All Time\"", screens[1]);
			Assert.Contains(Row("1", gold), screens[1]);
			string[] lists = { "Friends", "Daily", "Weekly", "Monthly" };
			for (int list = 0; list < 4; list++)
			{
				Assert.Contains("text=\"" + lists[list] + "\"", Game.Line(screens[2 + list], "typePopup"));
				Assert.Contains(Row("1", gold), screens[2 + list]);
			}
			string higher = Game.Line(screens[6], "_lblVictoryCareerGold").Split('"')[1];
			Assert.True(int.Parse(higher) > int.Parse(gold));
			Assert.Contains(Row("1", higher), screens[7]);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(screens[7], "_lblRank"));
			Assert.Contains("text=\"Dark Castle Scores\"", screens[8]);
			Assert.DoesNotContain("_lblRank", screens[8]);
		}
	}
}
