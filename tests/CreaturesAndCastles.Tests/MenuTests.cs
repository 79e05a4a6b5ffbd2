/*
 * Drives the built program through Game.Run with scripts of touches, key presses and waits, then
 * splits what it prints into screen blocks with Game.Screens. Each block is checked for its scene,
 * its stacked ui names, single widget lines and, in the settings test, the music lines. Each Run
 * starts a new process, so every test reaches its screen from the splash. Tests that read the save
 * screen first clear the save with Game.StartWithoutSave, so no run and no score is on record.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The menu screens, played through the program's input script.</summary>
	public class MenuTests
	{
		[Fact]
		public void SplashLeavesOnATouchOrAfterTenSeconds()
		{
			// The first block is taken two frames in, before any touch, and the second two frames
			// after the touch, so the scene change comes from the touch alone.
			List<string> touched = Game.Screens(Game.Run("wait 2\nscreen\ntouch 480 272\nwait 2\nscreen\n"));
			Assert.Contains("scene: SplashScene", touched[0]);
			Assert.Contains("sprite: SpriteTile at=(480,272) texture=/Application/Content/Textures/Common/logo.png", touched[0]);
			Assert.Contains("scene: CharacterSelectScene", touched[1]);

			// The two waits bracket the ten-second limit with no touch at all: the splash is still
			// up after 590 frames and gone by 605.
			List<string> waited = Game.Screens(Game.Run("wait 590\nscreen\nwait 15\nscreen\n"));
			Assert.Contains("scene: SplashScene", waited[0]);
			Assert.Contains("scene: CharacterSelectScene", waited[1]);
		}

		[Fact]
		public void EachHeroChoiceLeadsToAdventureSelectWithThatHero()
		{
			// Male button, female button, boy arrow, girl arrow; Back returns each time.
			string back = "press Back\nwait 2\n";
			// Each choice is followed by a screen on the adventure select and then Back, so blocks
			// 1 to 4 hold the four choices in order and block 5 shows where the last Back led.
			List<string> screens = Game.Screens(Game.Run(Game.ToCharacterSelect + "screen\n"
				+ "touch 110 394\nwait 2\nscreen\n" + back + "touch 860 380\nwait 2\nscreen\n" + back
				+ "touch 330 500\nwait 2\nscreen\n" + back + "touch 654 500\nwait 2\nscreen\n" + back + "screen\n"));

			Assert.Contains("Button name=_buttonMale at=(0,244) size=(220,300) image=/Application/assets/male.png", screens[0]);
			Assert.Contains("ImageBox name=_imageTitle at=(323,211)", screens[0]);
			// The male button and the boy arrow pick the male hero, and the adventure select shows
			// only the chosen hero's button. Game.Line returns an empty string for a missing name,
			// so exactly one of the two lines is non-empty in each block.
			bool[] male = { true, false, true, false };
			for (int i = 0; i < 4; i++)
			{
				Assert.Contains("scene: AdventureSelectScene", screens[i + 1]);
				Assert.Equal(male[i], Game.Line(screens[i + 1], "_buttonMale") != "");
				Assert.Equal(!male[i], Game.Line(screens[i + 1], "_buttonFemale") != "");
			}
			Assert.Contains("scene: CharacterSelectScene", screens[5]);
		}

		[Fact]
		public void CharacterSelectOpensSettingsAndBackReturnsToTheSplash()
		{
			// Settings open once by touch and once by Select after Done has closed them, and both
			// blocks show them stacked over the character select; after Done, Back leaves to the
			// splash.
			List<string> screens = Game.Screens(Game.Run(Game.ToCharacterSelect + "touch 930 25\nwait 2\nscreen\n"
				+ "touch 488 478\nwait 2\npress Select\nwait 2\nscreen\ntouch 488 478\nwait 2\npress Back\nwait 2\nscreen\n"));
			Assert.Contains("ui: CharacterSelectUIS, SettingsUIS", screens[0]);
			Assert.Contains("ui: CharacterSelectUIS, SettingsUIS", screens[1]);
			Assert.Contains("scene: SplashScene", screens[2]);
		}

		[Fact]
		public void AdventureSelectLeadsToEachSaveScreenAndBack()
		{
			Game.StartWithoutSave();
			// Block 0 is the medieval save screen and block 1 the dark castle one, reached after
			// Back. Block 2 shows settings over the adventure select, block 3 the character select
			// after Done and Back, and block 4 the character select again after a hero is chosen
			// and Back is pressed.
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + "screen\ntouch 40 515\nwait 2\n"
				+ "touch 700 200\nwait 2\nscreen\ntouch 40 515\nwait 2\ntouch 930 25\nwait 2\nscreen\n"
				+ "touch 488 478\nwait 2\ntouch 40 515\nwait 2\nscreen\ntouch 110 394\nwait 2\npress Back\nwait 2\nscreen\n"));
			Assert.Contains("scene: SaveSelectScene", screens[0]);
			Assert.Contains("image=/Application/assets/title-back.jpg", screens[0]);
			Assert.Contains("scene: SaveSelectScene", screens[1]);
			Assert.Contains("image=/Application/assets/title-back1.jpg", screens[1]);
			Assert.Contains("ui: AdventureUIS, SettingsUIS", screens[2]);
			Assert.Contains("scene: CharacterSelectScene", screens[3]);
			Assert.Contains("scene: CharacterSelectScene", screens[4]);
		}

		[Fact]
		public void NewGameAsksFirstAndNoClosesThePrompt()
		{
			Game.StartWithoutSave();
			string prompt = "touch 200 150\nwait 2\n";
			// The touch at (200,150) opens the prompt both times and the touch at (645,310)
			// answers No; the last touch, at (40,515), is the spot that acts as Back in the other
			// tests.
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + "screen\n" + prompt + "screen\n"
				+ "touch 645 310\nwait 2\nscreen\n" + prompt + "touch 40 515\nwait 2\nscreen\n"));
			// With no save there is no Continue button, so Game.Line finds no line and returns the
			// empty string.
			Assert.Equal("", Game.Line(screens[0], "_btnContinue"));
			Assert.Contains("Button name=_btnNew at=(35,22)", screens[0]);
			// On a fresh save the tenth place of the score list prints zero gold at level zero.
			Assert.Contains("text=\"10) Gold: 0  Level: 0\"", screens[0]);
			Assert.Contains("text=\"Start New Game?\"", screens[1]);
			Assert.Equal("", Game.Line(screens[2], "_pnlConfirmation"));
			// Back is ignored while the prompt is open.
			Assert.Contains("scene: SaveSelectScene", screens[3]);
			Assert.Contains("text=\"Start New Game?\"", screens[3]);
		}

		[Fact]
		public void SaveScreenOpensTheScoreBoardAndGoesBack()
		{
			Game.StartWithoutSave();
			// Back is held for three frames: one tap pops one scene.
			List<string> screens = Game.Screens(Game.Run(Game.ToMedievalSave + "touch 838 517\nwait 2\nscreen\n"
				+ "touch 44 517 3\nwait 2\nscreen\ntouch 40 515\nwait 2\nscreen\n"));
			Assert.Contains("ui: SaveSelectUIS, ScoreBoardUI", screens[0]);
			Assert.Contains("text=\"Medieval Scores\"", screens[0]);
			Assert.Contains("text=\"Server status: connected.\"", screens[0]);
			Assert.Contains("ui: SaveSelectUIS\n", screens[1]);
			Assert.Contains("scene: AdventureSelectScene", screens[2]);
		}

		[Fact]
		public void SettingsStepTheVolumesByATenthBetweenZeroAndOne()
		{
			// The music arrows sit at x 169 and 654, y 87, each 65 pixels square, so (201,119)
			// falls inside the left one and (686,119) inside the right one.
			string musicDown = "touch 201 119\nwait 1\n", musicUp = "touch 686 119\nwait 1\n", soundDown = "touch 201 291\nwait 1\n";
			string script = Game.ToCharacterSelect + "press Select\nwait 2\nscreen\n";
			for (int i = 0; i < 5; i++) script += musicDown;
			// Five tenths down take the music from 0.5 to 0, and musicend then restarts the theme
			// at volume 0. One step up then gives 0.1, and one sound step takes the sound below 1,
			// which enables its up arrow.
			script += "screen\nmusicend\nwait 2\n" + musicUp + soundDown + "screen\n";
			// Nine more tenths from 0.1 reach 1, where the up arrow turns off and the tenth music
			// mark shows.
			for (int i = 0; i < 9; i++) script += musicUp;
			// The credits' Back, held for three frames, lies over Done: the settings stay.
			script += "screen\nmusicend\nwait 2\ntouch 882 526\nwait 2\nscreen\ntouch 475 490 3\nwait 2\nscreen\ntouch 488 478\nwait 2\nscreen\n";
			string output = Game.Run(script);
			List<string> screens = Game.Screens(output);

			// The search strings end in a space so that name=_imageM1 cannot also match _imageM10.
			// At the start the sound sits at the top and the music at the fifth of ten marks.
			Assert.Contains("Button name=_buttonSoundUp at=(654,259) size=(65,65) image=/Application/assets/right.png enabled=False", screens[0]);
			Assert.Contains("name=_imageM5 ", screens[0]);
			Assert.DoesNotContain("name=_imageM6 ", screens[0]);
			Assert.Contains("_buttonMusicDown at=(169,87) size=(65,65) image=/Application/assets/left.png enabled=False", screens[1]);
			Assert.DoesNotContain("name=_imageM1 ", screens[1]);
			Assert.Contains("name=_imageM1 ", screens[2]);
			Assert.Contains("_buttonSoundUp at=(654,259) size=(65,65) image=/Application/assets/right.png enabled=True", screens[2]);
			Assert.DoesNotContain("name=_imageS10 ", screens[2]);
			Assert.Contains("_buttonMusicUp at=(654,87) size=(65,65) image=/Application/assets/right.png enabled=False", screens[3]);
			Assert.Contains("name=_imageM10 ", screens[3]);
			Assert.Contains("ui: CharacterSelectUIS, SettingsUIS, CreditsUIS", screens[4]);
			Assert.Contains("ui: CharacterSelectUIS, SettingsUIS\n", screens[5]);
			Assert.Contains("ui: CharacterSelectUIS\n", screens[6]);
			// The main theme starts again after each end, at the volume of the moment.
			string[] music = System.Array.FindAll(output.Split('\n'), l => l.StartsWith("music:"));
			// The theme starts three times: at opening with volume 0.5, and after each musicend at
			// the volume set by then, 0 and then 1.
			Assert.Equal(new[] { "music: /Application/Content/Audio/Music/maintheme.mp3 volume=0.5",
				"music: /Application/Content/Audio/Music/maintheme.mp3 volume=0",
				"music: /Application/Content/Audio/Music/maintheme.mp3 volume=1" }, music);
		}
	}
}
