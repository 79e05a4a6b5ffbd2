/*
 * Builds and runs the in-level heads-up display as a UI Scene. It has a full-screen panel with
 * side black bars, a drop button, a gold counter, five hearts, a timer and restart and settings
 * buttons. Over it sit ready, failure, game-over, victory and restart-confirmation panels. The
 * constructor builds every widget through InitializeWidget, which applies the landscape layout and
 * fills in UpdateLanguage's sample text. It then swaps in the game's own font, wires touch
 * handlers to the InGameScene it was given and sizes the black bars from Global.XOffset. Each
 * UpdateUI call refreshes gold, time and hearts and advances the fades that DisplayFailure and
 * DisplayVictory start through the _displayFailure and _displayVictory flags. DisplayVictory and
 * DisplayGameOver also write results through the game settings singleton, and the touch handlers
 * change scenes through the GameEngine2D Director.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;


namespace CCUI
{
	/// <summary>
	/// Every widget field below is created once in InitializeWidget, which the constructor runs
	/// first. Every later method assumes they exist. The property setters further down can replace
	/// a few of them.
	/// </summary>
	public class GameUIS : Sce.PlayStation.HighLevel.UI.Scene
	{
		/// <summary>
		/// Holds the HUD that stays on screen during play. Its background alpha is 0, so only its
		/// children draw, and it clips them to its own 960x544 bounds in the default layout.
		/// </summary>
		Panel _backgroundPanel;
		/// <summary>
		/// Opaque side bars at the left and right screen edges. The constructor resizes both to
		/// Global.XOffset after layout, so the 65-pixel width set by SetWidgetLayout is only a
		/// starting value.
		/// </summary>
		Panel _blackBar1;
		Panel _blackBar2;
		/// <summary>
		/// Starts disabled in the constructor. Its touch handler sets gameScene.HeroDropObject only
		/// while Enabled is true. Callers reach it through the BtnDrop property.
		/// </summary>
		Button _btnDrop;
		/// <summary>
		/// Shows the InstructionOverlay image and is exposed as PauseImage. The default layout
		/// hides it, so it shows only when a caller makes it visible.
		/// </summary>
		ImageBox _imgBackground;
		ImageBox _imgGold;
		Label _lblGold;
		/// <summary>
		/// The five hearts, numbered left to right. UpdateUI shows heart N full when heartCount is
		/// at least N and empty otherwise.
		/// </summary>
		ImageBox _imgHeart1;
		ImageBox _imgHeart2;
		ImageBox _imgHeart3;
		ImageBox _imgHeart4;
		ImageBox _imgHeart5;
		/// <summary>
		/// Timer icon drawn to the left of _lblCurrentTime, which UpdateUI fills with the elapsed
		/// time.
		/// </summary>
		ImageBox _imgGreenTimer;
		Label _lblCurrentTime;
		Button _btnRestart;
		Button _btnSettings;
		/// <summary>
		/// Shows the level title and hint. The constructor fills _lblTitle and _lblHelp from the
		/// LevelInfo it receives, and DisplayReady toggles the panel and its children together.
		/// </summary>
		Panel _readyPanel;
		ImageBox _imgReady;
		Label _lblHelp;
		Label _lblTitle;
		/// <summary>
		/// Failure overlay. It holds only _imgFailed, whose picture DisplayFailure(string) can
		/// replace. Its alpha and its child's alpha are driven together by DisplayFailure(bool) and
		/// UpdateUI.
		/// </summary>
		Panel _failurePanel;
		ImageBox _imgFailed;
		/// <summary>
		/// Game-over summary. DisplayGameOver fills its labels from the result of
		/// CreaturesAndCastlesGameSettings.RestartGame.
		/// </summary>
		Panel _gameOverPanel;
		ImageBox _imgGameOver;
		Label _lblBestLevel;
		Label _lblTotalGold;
		Label _lblHSGlobal;
		Label _lblHSLocal;
		/// <summary>
		/// End-of-level results panel. It holds the score, best and career gold, three rating
		/// shields, a high-score notice and Panel_1 with the itemised breakdown.
		/// </summary>
		Panel _victoryPanel;
		ImageBox _imgWoodBackground;
		Button _btnNextLevel;
		ImageBox _imgComplete;
		Label _lblVictoryScore;
		Label _lblVictoryBestGold;
		Label _lblVictoryCareerGold;
		/// <summary>
		/// Rating shields. They start with the empty-shield image, and DisplayVictory switches the
		/// first one, two or three to _fullShieldImage by star count.
		/// </summary>
		ImageBox _imgVictoryShield1;
		ImageBox _imgVictoryShield2;
		ImageBox _imgVictoryShield3;
		Label _lblVictoryNewHiScore;
		/// <summary>
		/// Fixed caption labels. UpdateLanguage sets their text and nothing else in this class
		/// changes it.
		/// </summary>
		Label _lblv5;
		Label _lblv6;
		Label _lblv7;
		/// <summary>
		/// Container for the breakdown table inside the victory panel. Its rows and columns are set
		/// out in the default branch of SetWidgetLayout.
		/// </summary>
		Panel Panel_1;
		Label _lblv8;
		ImageBox _imgVictoryChest;
		/// <summary>
		/// The price labels show count times a fixed multiplier, computed in DisplayVictory: coins
		/// 100, bronze 250, silver 500, gold 1000.
		/// </summary>
		Label _lblVictoryPriceGold;
		Label _lblVictoryPriceSilver;
		Label _lblVictoryPriceBronze;
		Label _lblVictoryPriceCoins;
		Label _lblv4;
		Label _lblv3;
		Label _lblv2;
		Label _lblv1;
		ImageBox _imgVictoryGold;
		ImageBox _imgVictorySilver;
		ImageBox _imgVictoryBronze;
		ImageBox _imgVictoryCoins;
		Label _lblv9;
		/// <summary>
		/// Per-type counts of collected trinkets. DisplayVictory fills them by walking
		/// hero.CollectedTrinkets.
		/// </summary>
		Label _lblVictoryNumGold;
		Label _lblVictoryNumSilver;
		Label _lblVictoryNumBronze;
		Label _lblVictoryNumCoin;
		Label _lblv10;
		/// <summary>
		/// Seconds left at the end of the level, shown with one decimal. _lblVictoryPriceSec shows
		/// the same value times ten, truncated.
		/// </summary>
		Label _lblVictoryNumSec;
		Label _lblv11;
		Label _lblv12;
		Label _lblVictoryPriceSec;
		Label _lblv13;
		Label _lblv14;
		Label _lblv15;
		Label _lblv16;
		Label _lblv17;
		Label _lblv18;
		Button _btnMenu;
		/// <summary>
		/// Restart prompt. DisplayConfirmation shows or hides it and enables or disables _btnYes
		/// and _btnNo with it. Both buttons start disabled in the constructor.
		/// </summary>
		Panel _confirmationPanel;
		Button _btnNo;
		Button _btnYes;
		Label _lblRestart;
		/// <summary>
		/// Last orientation passed to SetWidgetLayout. It is read only by the switch statements in
		/// onShowing and onShown.
		/// </summary>
		LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// Heart images loaded once in the constructor. UpdateUI compares each heart's FilePath
		/// against these to decide whether the image needs swapping, and it assigns these same
		/// instances instead of loading new ones.
		/// </summary>
		ImageAsset _emptyHeartImage;
		ImageAsset _fullHeartImage;
		/// <summary>
		/// Shield images loaded once in the constructor. Only _fullShieldImage is assigned later,
		/// by DisplayVictory.
		/// </summary>
		ImageAsset _emptyShieldImage;
		ImageAsset _fullShieldImage;
		/// <summary>
		/// Set to true by the detailed DisplayVictory overload, and nothing in this class sets it
		/// back to false. While it is true, each UpdateUI call raises the victory panel's alpha by
		/// 0.1 until it reaches 1.
		/// </summary>
		bool _displayVictory;
		/// <summary>
		/// Direction of the failure fade. When true, UpdateUI raises the failure panel's alpha
		/// toward 1. When false, UpdateUI lowers it toward 0 and hides the panel once it gets
		/// there.
		/// </summary>
		bool _displayFailure;

		#region Factory methods

		/// <summary>
		/// Builds the widgets for LayoutOrientation.Horizontal. SetWidgetLayout has no Horizontal
		/// case, so this lands in its default branch and gets the 960x544 landscape layout.
		/// </summary>
		private void InitializeWidget ()
		{
			InitializeWidget (LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Works in a fixed order: create every widget, attach the six top-level panels to
		/// RootWidget, build each panel's child tree with images, fonts and colours, then place
		/// everything with SetWidgetLayout and fill sample text with UpdateLanguage. Styling comes
		/// before layout, and layout comes before text. The constructor then overrides several
		/// fonts and texts, so those two calls set only initial values.
		/// </summary>
		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Create each UI element.
			_backgroundPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_backgroundPanel.Name = "_backgroundPanel";
			
			_blackBar1 = new Sce.PlayStation.HighLevel.UI.Panel();
			_blackBar1.Name = "_blackBar1";
			
			_blackBar2 = new Sce.PlayStation.HighLevel.UI.Panel();
			_blackBar2.Name = "_blackBar2";
			
			_btnDrop = new Sce.PlayStation.HighLevel.UI.Button();
			_btnDrop.Name = "_btnDrop";
			
			_imgBackground = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgBackground.Name = "_imgBackground";
			
			_imgGold = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgGold.Name = "_imgGold";
			
			_lblGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblGold.Name = "_lblGold";
			
			_imgHeart1 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgHeart1.Name = "_imgHeart1";
			
			_imgHeart2 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgHeart2.Name = "_imgHeart2";
			
			_imgHeart3 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgHeart3.Name = "_imgHeart3";
			
			_imgHeart4 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgHeart4.Name = "_imgHeart4";
			
			_imgHeart5 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgHeart5.Name = "_imgHeart5";
			
			_imgGreenTimer = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgGreenTimer.Name = "_imgGreenTimer";
			
			_lblCurrentTime = new Sce.PlayStation.HighLevel.UI.Label();
			_lblCurrentTime.Name = "_lblCurrentTime";
			
			_btnRestart = new Sce.PlayStation.HighLevel.UI.Button();
			_btnRestart.Name = "_btnRestart";
			
			_btnSettings = new Sce.PlayStation.HighLevel.UI.Button();
			_btnSettings.Name = "_btnSettings";
			
			_readyPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_readyPanel.Name = "_readyPanel";
			
			_imgReady = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgReady.Name = "_imgReady";
			
			_lblHelp = new Sce.PlayStation.HighLevel.UI.Label();
			_lblHelp.Name = "_lblHelp";
			
			_lblTitle = new Sce.PlayStation.HighLevel.UI.Label();
			_lblTitle.Name = "_lblTitle";
			
			_failurePanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_failurePanel.Name = "_failurePanel";
			
			_imgFailed = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgFailed.Name = "_imgFailed";
			
			_gameOverPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_gameOverPanel.Name = "_gameOverPanel";
			
			_imgGameOver = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgGameOver.Name = "_imgGameOver";
			
			_lblBestLevel = new Sce.PlayStation.HighLevel.UI.Label();
			_lblBestLevel.Name = "_lblBestLevel";
			
			_lblTotalGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblTotalGold.Name = "_lblTotalGold";
			
			_lblHSGlobal = new Sce.PlayStation.HighLevel.UI.Label();
			_lblHSGlobal.Name = "_lblHSGlobal";
			
			_lblHSLocal = new Sce.PlayStation.HighLevel.UI.Label();
			_lblHSLocal.Name = "_lblHSLocal";
			
			_victoryPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_victoryPanel.Name = "_victoryPanel";
			
			_imgWoodBackground = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgWoodBackground.Name = "_imgWoodBackground";
			
			_btnNextLevel = new Sce.PlayStation.HighLevel.UI.Button();
			_btnNextLevel.Name = "_btnNextLevel";
			
			_imgComplete = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgComplete.Name = "_imgComplete";
			
			_lblVictoryScore = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryScore.Name = "_lblVictoryScore";
			
			_lblVictoryBestGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryBestGold.Name = "_lblVictoryBestGold";
			
			_lblVictoryCareerGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryCareerGold.Name = "_lblVictoryCareerGold";
			
			_imgVictoryShield1 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryShield1.Name = "_imgVictoryShield1";
			
			_imgVictoryShield2 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryShield2.Name = "_imgVictoryShield2";
			
			_imgVictoryShield3 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryShield3.Name = "_imgVictoryShield3";
			
			_lblVictoryNewHiScore = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNewHiScore.Name = "_lblVictoryNewHiScore";
			
			_lblv5 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv5.Name = "_lblv5";
			
			_lblv6 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv6.Name = "_lblv6";
			
			_lblv7 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv7.Name = "_lblv7";
			
			Panel_1 = new Sce.PlayStation.HighLevel.UI.Panel();
			Panel_1.Name = "Panel_1";
			
			_lblv8 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv8.Name = "_lblv8";
			
			_imgVictoryChest = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryChest.Name = "_imgVictoryChest";
			
			_lblVictoryPriceGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryPriceGold.Name = "_lblVictoryPriceGold";
			
			_lblVictoryPriceSilver = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryPriceSilver.Name = "_lblVictoryPriceSilver";
			
			_lblVictoryPriceBronze = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryPriceBronze.Name = "_lblVictoryPriceBronze";
			
			_lblVictoryPriceCoins = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryPriceCoins.Name = "_lblVictoryPriceCoins";
			
			_lblv4 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv4.Name = "_lblv4";
			
			_lblv3 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv3.Name = "_lblv3";
			
			_lblv2 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv2.Name = "_lblv2";
			
			_lblv1 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv1.Name = "_lblv1";
			
			_imgVictoryGold = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryGold.Name = "_imgVictoryGold";
			
			_imgVictorySilver = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictorySilver.Name = "_imgVictorySilver";
			
			_imgVictoryBronze = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryBronze.Name = "_imgVictoryBronze";
			
			_imgVictoryCoins = new Sce.PlayStation.HighLevel.UI.ImageBox();
			_imgVictoryCoins.Name = "_imgVictoryCoins";
			
			_lblv9 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv9.Name = "_lblv9";
			
			_lblVictoryNumGold = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNumGold.Name = "_lblVictoryNumGold";
			
			_lblVictoryNumSilver = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNumSilver.Name = "_lblVictoryNumSilver";
			
			_lblVictoryNumBronze = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNumBronze.Name = "_lblVictoryNumBronze";
			
			_lblVictoryNumCoin = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNumCoin.Name = "_lblVictoryNumCoin";
			
			_lblv10 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv10.Name = "_lblv10";
			
			_lblVictoryNumSec = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryNumSec.Name = "_lblVictoryNumSec";
			
			_lblv11 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv11.Name = "_lblv11";
			
			_lblv12 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv12.Name = "_lblv12";
			
			_lblVictoryPriceSec = new Sce.PlayStation.HighLevel.UI.Label();
			_lblVictoryPriceSec.Name = "_lblVictoryPriceSec";
			
			_lblv13 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv13.Name = "_lblv13";
			
			_lblv14 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv14.Name = "_lblv14";
			
			_lblv15 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv15.Name = "_lblv15";
			
			_lblv16 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv16.Name = "_lblv16";
			
			_lblv17 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv17.Name = "_lblv17";
			
			_lblv18 = new Sce.PlayStation.HighLevel.UI.Label();
			_lblv18.Name = "_lblv18";
			
			_btnMenu = new Sce.PlayStation.HighLevel.UI.Button();
			_btnMenu.Name = "_btnMenu";
			
			_confirmationPanel = new Sce.PlayStation.HighLevel.UI.Panel();
			_confirmationPanel.Name = "_confirmationPanel";
			
			_btnNo = new Sce.PlayStation.HighLevel.UI.Button();
			_btnNo.Name = "_btnNo";
			
			_btnYes = new Sce.PlayStation.HighLevel.UI.Button();
			_btnYes.Name = "_btnYes";
			
			_lblRestart = new Sce.PlayStation.HighLevel.UI.Label();
			_lblRestart.Name = "_lblRestart";
			
			// Add the top-level widgets to the scene.
			RootWidget.AddChildLast(_backgroundPanel);
			// The toolkit draws root children in order, so the confirmation panel, attached last,
			// covers the victory, game-over, failure and ready panels, which in turn cover the
			// HUD.
			RootWidget.AddChildLast(_readyPanel);
			RootWidget.AddChildLast(_failurePanel);
			RootWidget.AddChildLast(_gameOverPanel);
			RootWidget.AddChildLast(_victoryPanel);
			RootWidget.AddChildLast(_confirmationPanel);
			
			// Set the scene transition.
			Transition = new CrossFadeTransition();
			
			// Construct the tree of contained widgets.
			_backgroundPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 0f);
			// With Clip set, each panel cuts off children that extend past its bounds. The failure
			// image at x -99 in SetWidgetLayout depends on this.
			_backgroundPanel.Clip = true;
			_backgroundPanel.AddChildLast(_blackBar1);
			_backgroundPanel.AddChildLast(_blackBar2);
			_backgroundPanel.AddChildLast(_btnDrop);
			_backgroundPanel.AddChildLast(_imgBackground);
			_backgroundPanel.AddChildLast(_imgGold);
			_backgroundPanel.AddChildLast(_lblGold);
			_backgroundPanel.AddChildLast(_imgHeart1);
			_backgroundPanel.AddChildLast(_imgHeart2);
			_backgroundPanel.AddChildLast(_imgHeart3);
			_backgroundPanel.AddChildLast(_imgHeart4);
			_backgroundPanel.AddChildLast(_imgHeart5);
			_backgroundPanel.AddChildLast(_imgGreenTimer);
			_backgroundPanel.AddChildLast(_lblCurrentTime);
			_backgroundPanel.AddChildLast(_btnRestart);
			_backgroundPanel.AddChildLast(_btnSettings);
			// Both side bars are opaque black. The constructor later sets their width and the
			// second bar's x position.
			_blackBar1.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			_blackBar1.Clip = true;
			_blackBar2.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			_blackBar2.Clip = true;
			_btnDrop.IconImage = null;
			// Custom style makes the button draw only the images in CustomImage. The zero
			// nine-patch margin stretches each image whole over the button with no fixed borders.
			_btnDrop.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			// The normal and pressed images are the same file, and only the disabled image
			// differs. Disabling the drop button therefore changes what is drawn, and pressing it
			// does not.
			_btnDrop.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset ("/Application/assets/bombbutton-2x.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/bombbutton-2x.png"),
				BackgroundDisabledImage = new ImageAsset ("/Application/assets/dropbuttonback-2x.png"),
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (0, 0, 0, 0)
			};
			
			// The overlay image is assigned here, but the default layout hides this widget.
			_imgBackground.Image = new ImageAsset ("/Application/assets/InstructionOverlay.png");
					
			_imgGold.Image = new ImageAsset ("/Application/assets/coins.png");
			
			_lblGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			// This system font is replaced by the game's own font in the constructor. Only colour,
			// line break and shadow set here survive.
			_lblGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 25, FontStyle.Regular);
			_lblGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// All five hearts start with the full image. The first UpdateUI call switches any
			// whose number is above heartCount to the empty image.
			_imgHeart1.Image = new ImageAsset ("/Application/assets/HeartFull.png");
			
			// Stretch scales the picture to the widget's size, which is 32x32 for hearts in the
			// default layout.
			_imgHeart1.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgHeart2.Image = new ImageAsset ("/Application/assets/HeartFull.png");
			
			_imgHeart2.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgHeart3.Image = new ImageAsset ("/Application/assets/HeartFull.png");
			
			_imgHeart3.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgHeart4.Image = new ImageAsset ("/Application/assets/HeartFull.png");
			
			_imgHeart4.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgHeart5.Image = new ImageAsset ("/Application/assets/HeartFull.png");
			
			_imgHeart5.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgGreenTimer.Image = new ImageAsset ("/Application/assets/GreenTimer.png");
			
			_imgGreenTimer.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblCurrentTime.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblCurrentTime.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 25, FontStyle.Regular);
			_lblCurrentTime.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblCurrentTime.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Restart and settings share the toolsdisabled image for their disabled state.
			_btnRestart.IconImage = null;
			_btnRestart.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			_btnRestart.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset ("/Application/assets/RestartArrow.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/RestartArrow.png"),
				BackgroundDisabledImage = new ImageAsset ("/Application/assets/toolsdisabled.png"),
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (0, 0, 0, 0)
			};
			
			// Settings is the only HUD button whose pressed image differs from its normal one.
			_btnSettings.IconImage = null;
			_btnSettings.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			_btnSettings.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset ("/Application/assets/tools.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/toolshighlight.png"),
				BackgroundDisabledImage = new ImageAsset ("/Application/assets/toolsdisabled.png"),
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (0, 0, 0, 0)
			};
			
			// Half-transparent black, so the play area stays faintly visible behind the title and
			// hint strip.
			_readyPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f);
			_readyPanel.Clip = true;
			_readyPanel.AddChildLast(_imgReady);
			_readyPanel.AddChildLast(_lblHelp);
			_readyPanel.AddChildLast(_lblTitle);
			
			_imgReady.Image = new ImageAsset ("/Application/assets/ready.png");
			
			_imgReady.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblHelp.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblHelp.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblHelp.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblHelp.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblHelp.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblTitle.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblTitle.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblTitle.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblTitle.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblTitle.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Transparent background with alpha 0, so only _imgFailed draws. Its opacity is set
			// through the panel's Alpha, not this colour.
			_failurePanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 0f);
			_failurePanel.Clip = true;
			_failurePanel.AddChildLast(_imgFailed);
			
			_imgFailed.Image = new ImageAsset ("/Application/assets/FailWizardM.png");
			
			_imgFailed.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			// Opaque black, so the game-over strip hides whatever is behind it.
			_gameOverPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 1f);
			_gameOverPanel.Clip = true;
			_gameOverPanel.AddChildLast(_imgGameOver);
			_gameOverPanel.AddChildLast(_lblBestLevel);
			_gameOverPanel.AddChildLast(_lblTotalGold);
			_gameOverPanel.AddChildLast(_lblHSGlobal);
			_gameOverPanel.AddChildLast(_lblHSLocal);
			
			_imgGameOver.Image = new ImageAsset ("/Application/assets/GameOver.png");
			
			_imgGameOver.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblBestLevel.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblBestLevel.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblBestLevel.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblBestLevel.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblBestLevel.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblTotalGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblTotalGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblTotalGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblTotalGold.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblTotalGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblHSGlobal.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblHSGlobal.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblHSGlobal.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblHSGlobal.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblHSGlobal.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblHSLocal.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblHSLocal.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblHSLocal.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblHSLocal.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblHSLocal.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Opaque grey, which the full-size wood texture added first then covers.
			_victoryPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 1f);
			_victoryPanel.Clip = true;
			_victoryPanel.AddChildLast(_imgWoodBackground);
			_victoryPanel.AddChildLast(_btnNextLevel);
			_victoryPanel.AddChildLast(_imgComplete);
			_victoryPanel.AddChildLast(_lblVictoryScore);
			_victoryPanel.AddChildLast(_lblVictoryBestGold);
			_victoryPanel.AddChildLast(_lblVictoryCareerGold);
			_victoryPanel.AddChildLast(_imgVictoryShield1);
			_victoryPanel.AddChildLast(_imgVictoryShield2);
			_victoryPanel.AddChildLast(_imgVictoryShield3);
			_victoryPanel.AddChildLast(_lblVictoryNewHiScore);
			_victoryPanel.AddChildLast(_lblv5);
			_victoryPanel.AddChildLast(_lblv6);
			_victoryPanel.AddChildLast(_lblv7);
			_victoryPanel.AddChildLast(Panel_1);
			_victoryPanel.AddChildLast(_btnMenu);
			
			// Fills the whole 680x368 victory panel in the default layout. Every other victory
			// child is added after it and draws on top.
			_imgWoodBackground.Image = new ImageAsset ("/Application/assets/wood-texture.jpg");
					
			_btnNextLevel.IconImage = null;
			_btnNextLevel.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			// Next-level button. Its touch handler also checks Enabled, so its disabled image and
			// its ignored touches go together.
			_btnNextLevel.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset ("/Application/assets/nextlevel-2x.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/nextlevelhighlight-2x.png"),
				BackgroundDisabledImage = new ImageAsset ("/Application/assets/nextleveldisabled-2x.png"),
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (0, 0, 0, 0)
			};
			
			_imgComplete.Image = new ImageAsset ("/Application/assets/levelcomplete.png");
			
			_imgComplete.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblVictoryScore.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.5882353f, 0.94509804f, 0.7019608f, 1f);
			_lblVictoryScore.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryScore.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// Right-aligned so the score and best-gold numbers share a right edge. In the default
			// layout that is 557+107 and 556+108, both ending at x 664.
			_lblVictoryScore.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryScore.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryBestGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.5882353f, 0.94509804f, 0.7019608f, 1f);
			_lblVictoryBestGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryBestGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryBestGold.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryBestGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryCareerGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.5882353f, 0.94509804f, 0.7019608f, 1f);
			_lblVictoryCareerGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryCareerGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryCareerGold.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblVictoryCareerGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// The shields start empty here. DisplayVictory only ever fills them, so a second call
			// with fewer stars leaves earlier full shields in place.
			_imgVictoryShield1.Image = new ImageAsset ("/Application/assets/ShieldEmpty.png");
			
			_imgVictoryShield1.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgVictoryShield2.Image = new ImageAsset ("/Application/assets/ShieldEmpty.png");
			
			_imgVictoryShield2.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgVictoryShield3.Image = new ImageAsset ("/Application/assets/ShieldEmpty.png");
			
			_imgVictoryShield3.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblVictoryNewHiScore.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 0.9411765f, 0f, 1f);
			// The 28-point system font is replaced with the 38-point game font in the constructor.
			_lblVictoryNewHiScore.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 28, FontStyle.Regular);
			_lblVictoryNewHiScore.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNewHiScore.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblVictoryNewHiScore.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv5.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.9294118f, 0.7686275f, 0.41960785f, 1f);
			_lblv5.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv5.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv5.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv5.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv6.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.9019608f, 0.67058825f, 0.16470589f, 1f);
			_lblv6.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv6.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv6.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv6.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv7.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.9019608f, 0.67058825f, 0.16470589f, 1f);
			_lblv7.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv7.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv7.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv7.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Transparent container, so the wood texture shows through behind the breakdown table.
			Panel_1.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 0f);
			Panel_1.Clip = true;
			Panel_1.AddChildLast(_lblv8);
			Panel_1.AddChildLast(_imgVictoryChest);
			Panel_1.AddChildLast(_lblVictoryPriceGold);
			Panel_1.AddChildLast(_lblVictoryPriceSilver);
			Panel_1.AddChildLast(_lblVictoryPriceBronze);
			Panel_1.AddChildLast(_lblVictoryPriceCoins);
			Panel_1.AddChildLast(_lblv4);
			Panel_1.AddChildLast(_lblv3);
			Panel_1.AddChildLast(_lblv2);
			Panel_1.AddChildLast(_lblv1);
			Panel_1.AddChildLast(_imgVictoryGold);
			Panel_1.AddChildLast(_imgVictorySilver);
			Panel_1.AddChildLast(_imgVictoryBronze);
			Panel_1.AddChildLast(_imgVictoryCoins);
			Panel_1.AddChildLast(_lblv9);
			Panel_1.AddChildLast(_lblVictoryNumGold);
			Panel_1.AddChildLast(_lblVictoryNumSilver);
			Panel_1.AddChildLast(_lblVictoryNumBronze);
			Panel_1.AddChildLast(_lblVictoryNumCoin);
			Panel_1.AddChildLast(_lblv10);
			Panel_1.AddChildLast(_lblVictoryNumSec);
			Panel_1.AddChildLast(_lblv11);
			Panel_1.AddChildLast(_lblv12);
			Panel_1.AddChildLast(_lblVictoryPriceSec);
			Panel_1.AddChildLast(_lblv13);
			Panel_1.AddChildLast(_lblv14);
			Panel_1.AddChildLast(_lblv15);
			Panel_1.AddChildLast(_lblv16);
			Panel_1.AddChildLast(_lblv17);
			Panel_1.AddChildLast(_lblv18);
			_lblv8.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv8.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv8.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv8.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Chest icon for the bottom table row. The row's multiplier and price labels (_lblv8,
			// _lblv9) hold fixed text, and no code here changes them.
			_imgVictoryChest.Image = new ImageAsset ("/Application/assets/TreasureChest.png");
			
			_imgVictoryChest.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblVictoryPriceGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryPriceGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryPriceGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// Every price and count label is right-aligned, so numbers of different widths line up
			// in their columns.
			_lblVictoryPriceGold.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryPriceGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryPriceSilver.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryPriceSilver.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryPriceSilver.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryPriceSilver.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryPriceSilver.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryPriceBronze.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryPriceBronze.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryPriceBronze.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryPriceBronze.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryPriceBronze.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryPriceCoins.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryPriceCoins.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryPriceCoins.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryPriceCoins.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryPriceCoins.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv4.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv4.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv4.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv4.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv3.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv3.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv3.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv3.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv2.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv2.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv2.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv2.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv1.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv1.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv1.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// Row icons for the gold, silver and bronze rows, loaded from the GemBlueSingle,
			// GemGreenSingle and GemRedSingle assets in that order.
			_imgVictoryGold.Image = new ImageAsset ("/Application/assets/GemBlueSingle.png");
			
			_imgVictoryGold.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgVictorySilver.Image = new ImageAsset ("/Application/assets/GemGreenSingle.png");
			
			_imgVictorySilver.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_imgVictoryBronze.Image = new ImageAsset ("/Application/assets/GemRedSingle.png");
			
			_imgVictoryBronze.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			// Coin icon for the coin row, the top trinket row under the seconds row.
			_imgVictoryCoins.Image = new ImageAsset ("/Application/assets/CoinSingle.png");
			
			_imgVictoryCoins.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			
			_lblv9.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv9.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv9.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv9.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblv9.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryNumGold.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryNumGold.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryNumGold.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNumGold.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryNumGold.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryNumSilver.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryNumSilver.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryNumSilver.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNumSilver.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryNumSilver.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryNumBronze.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryNumBronze.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryNumBronze.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNumBronze.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryNumBronze.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryNumCoin.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryNumCoin.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryNumCoin.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNumCoin.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryNumCoin.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv10.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv10.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv10.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv10.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblv10.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryNumSec.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryNumSec.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryNumSec.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryNumSec.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryNumSec.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv11.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv11.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv11.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// Center-aligned "sec" caption. It sits in the seconds row where the other rows have
			// an icon.
			_lblv11.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv11.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv12.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv12.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv12.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv12.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblVictoryPriceSec.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblVictoryPriceSec.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblVictoryPriceSec.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblVictoryPriceSec.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
			_lblVictoryPriceSec.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv13.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv13.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv13.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			// The six "=" labels use one centered 39-pixel column between the multiplier and price
			// columns.
			_lblv13.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv13.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv14.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv14.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv14.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv14.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv14.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv15.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv15.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv15.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv15.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv15.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv16.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv16.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv16.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv16.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv16.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv17.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv17.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv17.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv17.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv17.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			_lblv18.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblv18.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 32, FontStyle.Regular);
			_lblv18.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblv18.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblv18.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};
			
			// No disabled image is given, so this button draws nothing distinct if it is ever
			// disabled.
			_btnMenu.IconImage = null;
			_btnMenu.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			_btnMenu.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset ("/Application/assets/QuitSave.png"),
				BackgroundPressedImage = new ImageAsset ("/Application/assets/QuitSave.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (0, 0, 0, 0)
			};
			
			// Translucent black behind the restart prompt. It is darker than the ready panel so
			// the prompt stands out.
			_confirmationPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.7490196f);
			_confirmationPanel.Clip = true;
			_confirmationPanel.AddChildLast(_btnNo);
			_confirmationPanel.AddChildLast(_btnYes);
			_confirmationPanel.AddChildLast(_lblRestart);
			
			// Yes and No draw their picture as an icon over null background images. The 42/27
			// nine-patch margins have no background image to apply to.
			_btnNo.IconImage = new ImageAsset ("/Application/assets/No.png");
			
			_btnNo.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			_btnNo.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (42, 27, 42, 27)
			};
			
			_btnYes.IconImage = new ImageAsset ("/Application/assets/Yes.png");
			
			_btnYes.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			_btnYes.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin (42, 27, 42, 27)
			};
			
			_lblRestart.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			_lblRestart.Font = new Sce.PlayStation.HighLevel.UI.UIFont(FontAlias.System, 34, FontStyle.Regular);
			_lblRestart.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			_lblRestart.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			_lblRestart.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
			{
				Color = new Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0.49803922f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f
			};

			// Update its layout.
			SetWidgetLayout(orientation);
			
			// Update localized text for this screen.
			UpdateLanguage();
		}
		
		/// <summary>
		/// Two branches. Vertical sets a 544x960 portrait design with every widget visible. Any
		/// other value, including Horizontal, gets the 960x544 landscape layout, with the overlay
		/// panels hidden. All anchors are None, so positions stay fixed in design coordinates. The
		/// orientation is recorded only after the switch finishes.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
				// Portrait design size. In this branch many widgets share identical coordinates,
				// so the hearts, labels and buttons overlap one another.
				DesignWidth = 544;
				DesignHeight = 960;
				
				_backgroundPanel.SetPosition (350f, 227f);
				_backgroundPanel.SetSize (100f, 100f);
				_backgroundPanel.Anchors = Anchors.None;
				// Every widget in this branch is made visible, including the failure, game-over,
				// victory and confirmation panels, unlike the landscape branch.
				_backgroundPanel.Visible = true;
				
				_blackBar1.SetPosition (880f, 192f);
				_blackBar1.SetSize (100f, 100f);
				_blackBar1.Anchors = Anchors.None;
				_blackBar1.Visible = true;
				
				_blackBar2.SetPosition (880f, 192f);
				_blackBar2.SetSize (100f, 100f);
				_blackBar2.Anchors = Anchors.None;
				_blackBar2.Visible = true;
				
				_btnDrop.SetPosition (767f, 449f);
				_btnDrop.SetSize (214f, 56f);
				_btnDrop.Anchors = Anchors.None;
				_btnDrop.Visible = true;
				
				_imgBackground.SetPosition (253f, -8f);
				_imgBackground.SetSize (200f, 200f);
				_imgBackground.Anchors = Anchors.None;
				_imgBackground.Visible = true;
				
				_imgGold.SetPosition (257f, 320f);
				_imgGold.SetSize (200f, 200f);
				_imgGold.Anchors = Anchors.None;
				_imgGold.Visible = true;
				
				_lblGold.SetPosition (290f, 492f);
				_lblGold.SetSize (214f, 36f);
				_lblGold.Anchors = Anchors.None;
				_lblGold.Visible = true;
				
				_imgHeart1.SetPosition (599f, 356f);
				_imgHeart1.SetSize (200f, 200f);
				_imgHeart1.Anchors = Anchors.None;
				_imgHeart1.Visible = true;
				
				_imgHeart2.SetPosition (599f, 356f);
				_imgHeart2.SetSize (200f, 200f);
				_imgHeart2.Anchors = Anchors.None;
				_imgHeart2.Visible = true;
				
				_imgHeart3.SetPosition (599f, 356f);
				_imgHeart3.SetSize (200f, 200f);
				_imgHeart3.Anchors = Anchors.None;
				_imgHeart3.Visible = true;
				
				_imgHeart4.SetPosition (949f, 583f);
				_imgHeart4.SetSize (200f, 200f);
				_imgHeart4.Anchors = Anchors.None;
				_imgHeart4.Visible = true;
				
				_imgHeart5.SetPosition (949f, 583f);
				_imgHeart5.SetSize (200f, 200f);
				_imgHeart5.Anchors = Anchors.None;
				_imgHeart5.Visible = true;
				
				_imgGreenTimer.SetPosition (237f, 247f);
				_imgGreenTimer.SetSize (200f, 200f);
				_imgGreenTimer.Anchors = Anchors.None;
				_imgGreenTimer.Visible = true;
				
				_lblCurrentTime.SetPosition (290f, 492f);
				_lblCurrentTime.SetSize (214f, 36f);
				_lblCurrentTime.Anchors = Anchors.None;
				_lblCurrentTime.Visible = true;
				
				_btnRestart.SetPosition (727f, 45f);
				_btnRestart.SetSize (214f, 56f);
				_btnRestart.Anchors = Anchors.None;
				_btnRestart.Visible = true;
				
				_btnSettings.SetPosition (727f, 45f);
				_btnSettings.SetSize (214f, 56f);
				_btnSettings.Anchors = Anchors.None;
				_btnSettings.Visible = true;
				
				_readyPanel.SetPosition (385f, 192f);
				_readyPanel.SetSize (100f, 100f);
				_readyPanel.Anchors = Anchors.None;
				_readyPanel.Visible = true;
				
				_imgReady.SetPosition (382f, 142f);
				_imgReady.SetSize (200f, 200f);
				_imgReady.Anchors = Anchors.None;
				_imgReady.Visible = true;
				
				_lblHelp.SetPosition (379f, 301f);
				_lblHelp.SetSize (214f, 36f);
				_lblHelp.Anchors = Anchors.None;
				_lblHelp.Visible = true;
				
				_lblTitle.SetPosition (379f, 301f);
				_lblTitle.SetSize (214f, 36f);
				_lblTitle.Anchors = Anchors.None;
				_lblTitle.Visible = true;
				
				_failurePanel.SetPosition (354f, 367f);
				_failurePanel.SetSize (100f, 100f);
				_failurePanel.Anchors = Anchors.None;
				_failurePanel.Visible = true;
				
				_imgFailed.SetPosition (363f, 147f);
				_imgFailed.SetSize (200f, 200f);
				_imgFailed.Anchors = Anchors.None;
				_imgFailed.Visible = true;
				
				_gameOverPanel.SetPosition (385f, 192f);
				_gameOverPanel.SetSize (100f, 100f);
				_gameOverPanel.Anchors = Anchors.None;
				_gameOverPanel.Visible = true;
				
				_imgGameOver.SetPosition (382f, 142f);
				_imgGameOver.SetSize (200f, 200f);
				_imgGameOver.Anchors = Anchors.None;
				_imgGameOver.Visible = true;
				
				_lblBestLevel.SetPosition (379f, 301f);
				_lblBestLevel.SetSize (214f, 36f);
				_lblBestLevel.Anchors = Anchors.None;
				_lblBestLevel.Visible = true;
				
				_lblTotalGold.SetPosition (379f, 301f);
				_lblTotalGold.SetSize (214f, 36f);
				_lblTotalGold.Anchors = Anchors.None;
				_lblTotalGold.Visible = true;
				
				_lblHSGlobal.SetPosition (379f, 301f);
				_lblHSGlobal.SetSize (214f, 36f);
				_lblHSGlobal.Anchors = Anchors.None;
				_lblHSGlobal.Visible = true;
				
				_lblHSLocal.SetPosition (379f, 301f);
				_lblHSLocal.SetSize (214f, 36f);
				_lblHSLocal.Anchors = Anchors.None;
				_lblHSLocal.Visible = true;
				
				_victoryPanel.SetPosition (880f, 227f);
				_victoryPanel.SetSize (100f, 100f);
				_victoryPanel.Anchors = Anchors.None;
				_victoryPanel.Visible = true;
				
				_imgWoodBackground.SetPosition (330f, 185f);
				_imgWoodBackground.SetSize (200f, 200f);
				_imgWoodBackground.Anchors = Anchors.None;
				_imgWoodBackground.Visible = true;
				
				_btnNextLevel.SetPosition (419f, 348f);
				_btnNextLevel.SetSize (214f, 56f);
				_btnNextLevel.Anchors = Anchors.None;
				_btnNextLevel.Visible = true;
				
				_imgComplete.SetPosition (406f, 78f);
				_imgComplete.SetSize (200f, 200f);
				_imgComplete.Anchors = Anchors.None;
				_imgComplete.Visible = true;
				
				_lblVictoryScore.SetPosition (285f, 192f);
				_lblVictoryScore.SetSize (214f, 36f);
				_lblVictoryScore.Anchors = Anchors.None;
				_lblVictoryScore.Visible = true;
				
				_lblVictoryBestGold.SetPosition (145f, 120f);
				_lblVictoryBestGold.SetSize (214f, 36f);
				_lblVictoryBestGold.Anchors = Anchors.None;
				_lblVictoryBestGold.Visible = true;
				
				_lblVictoryCareerGold.SetPosition (145f, 120f);
				_lblVictoryCareerGold.SetSize (214f, 36f);
				_lblVictoryCareerGold.Anchors = Anchors.None;
				_lblVictoryCareerGold.Visible = true;
				
				_imgVictoryShield1.SetPosition (80f, 351f);
				_imgVictoryShield1.SetSize (200f, 200f);
				_imgVictoryShield1.Anchors = Anchors.None;
				_imgVictoryShield1.Visible = true;
				
				_imgVictoryShield2.SetPosition (-60f, 279f);
				_imgVictoryShield2.SetSize (200f, 200f);
				_imgVictoryShield2.Anchors = Anchors.None;
				_imgVictoryShield2.Visible = true;
				
				_imgVictoryShield3.SetPosition (-60f, 279f);
				_imgVictoryShield3.SetSize (200f, 200f);
				_imgVictoryShield3.Anchors = Anchors.None;
				_imgVictoryShield3.Visible = true;
				
				_lblVictoryNewHiScore.SetPosition (354f, 347f);
				_lblVictoryNewHiScore.SetSize (214f, 36f);
				_lblVictoryNewHiScore.Anchors = Anchors.None;
				_lblVictoryNewHiScore.Visible = true;
				
				_lblv5.SetPosition (285f, 192f);
				_lblv5.SetSize (214f, 36f);
				_lblv5.Anchors = Anchors.None;
				_lblv5.Visible = true;
				
				_lblv6.SetPosition (285f, 192f);
				_lblv6.SetSize (214f, 36f);
				_lblv6.Anchors = Anchors.None;
				_lblv6.Visible = true;
				
				_lblv7.SetPosition (285f, 192f);
				_lblv7.SetSize (214f, 36f);
				_lblv7.Anchors = Anchors.None;
				_lblv7.Visible = true;
				
				Panel_1.SetPosition (498f, 313f);
				Panel_1.SetSize (100f, 100f);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				_lblv8.SetPosition (145f, 120f);
				_lblv8.SetSize (214f, 36f);
				_lblv8.Anchors = Anchors.None;
				_lblv8.Visible = true;
				
				_imgVictoryChest.SetPosition (320f, -27f);
				_imgVictoryChest.SetSize (200f, 200f);
				_imgVictoryChest.Anchors = Anchors.None;
				_imgVictoryChest.Visible = true;
				
				_lblVictoryPriceGold.SetPosition (145f, 120f);
				_lblVictoryPriceGold.SetSize (214f, 36f);
				_lblVictoryPriceGold.Anchors = Anchors.None;
				_lblVictoryPriceGold.Visible = true;
				
				_lblVictoryPriceSilver.SetPosition (145f, 120f);
				_lblVictoryPriceSilver.SetSize (214f, 36f);
				_lblVictoryPriceSilver.Anchors = Anchors.None;
				_lblVictoryPriceSilver.Visible = true;
				
				_lblVictoryPriceBronze.SetPosition (145f, 120f);
				_lblVictoryPriceBronze.SetSize (214f, 36f);
				_lblVictoryPriceBronze.Anchors = Anchors.None;
				_lblVictoryPriceBronze.Visible = true;
				
				_lblVictoryPriceCoins.SetPosition (145f, 120f);
				_lblVictoryPriceCoins.SetSize (214f, 36f);
				_lblVictoryPriceCoins.Anchors = Anchors.None;
				_lblVictoryPriceCoins.Visible = true;
				
				_lblv4.SetPosition (145f, 120f);
				_lblv4.SetSize (214f, 36f);
				_lblv4.Anchors = Anchors.None;
				_lblv4.Visible = true;
				
				_lblv3.SetPosition (145f, 120f);
				_lblv3.SetSize (214f, 36f);
				_lblv3.Anchors = Anchors.None;
				_lblv3.Visible = true;
				
				_lblv2.SetPosition (145f, 120f);
				_lblv2.SetSize (214f, 36f);
				_lblv2.Anchors = Anchors.None;
				_lblv2.Visible = true;
				
				_lblv1.SetPosition (145f, 120f);
				_lblv1.SetSize (214f, 36f);
				_lblv1.Anchors = Anchors.None;
				_lblv1.Visible = true;
				
				_imgVictoryGold.SetPosition (460f, 45f);
				_imgVictoryGold.SetSize (200f, 200f);
				_imgVictoryGold.Anchors = Anchors.None;
				_imgVictoryGold.Visible = true;
				
				_imgVictorySilver.SetPosition (460f, 45f);
				_imgVictorySilver.SetSize (200f, 200f);
				_imgVictorySilver.Anchors = Anchors.None;
				_imgVictorySilver.Visible = true;
				
				_imgVictoryBronze.SetPosition (460f, 45f);
				_imgVictoryBronze.SetSize (200f, 200f);
				_imgVictoryBronze.Anchors = Anchors.None;
				_imgVictoryBronze.Visible = true;
				
				_imgVictoryCoins.SetPosition (600f, 117f);
				_imgVictoryCoins.SetSize (200f, 200f);
				_imgVictoryCoins.Anchors = Anchors.None;
				_imgVictoryCoins.Visible = true;
				
				_lblv9.SetPosition (145f, 120f);
				_lblv9.SetSize (214f, 36f);
				_lblv9.Anchors = Anchors.None;
				_lblv9.Visible = true;
				
				_lblVictoryNumGold.SetPosition (285f, 192f);
				_lblVictoryNumGold.SetSize (214f, 36f);
				_lblVictoryNumGold.Anchors = Anchors.None;
				_lblVictoryNumGold.Visible = true;
				
				_lblVictoryNumSilver.SetPosition (285f, 192f);
				_lblVictoryNumSilver.SetSize (214f, 36f);
				_lblVictoryNumSilver.Anchors = Anchors.None;
				_lblVictoryNumSilver.Visible = true;
				
				_lblVictoryNumBronze.SetPosition (285f, 192f);
				_lblVictoryNumBronze.SetSize (214f, 36f);
				_lblVictoryNumBronze.Anchors = Anchors.None;
				_lblVictoryNumBronze.Visible = true;
				
				_lblVictoryNumCoin.SetPosition (285f, 192f);
				_lblVictoryNumCoin.SetSize (214f, 36f);
				_lblVictoryNumCoin.Anchors = Anchors.None;
				_lblVictoryNumCoin.Visible = true;
				
				_lblv10.SetPosition (2671f, 576f);
				_lblv10.SetSize (214f, 36f);
				_lblv10.Anchors = Anchors.None;
				_lblv10.Visible = true;
				
				_lblVictoryNumSec.SetPosition (2671f, 576f);
				_lblVictoryNumSec.SetSize (214f, 36f);
				_lblVictoryNumSec.Anchors = Anchors.None;
				_lblVictoryNumSec.Visible = true;
				
				_lblv11.SetPosition (2671f, 576f);
				_lblv11.SetSize (214f, 36f);
				_lblv11.Anchors = Anchors.None;
				_lblv11.Visible = true;
				
				_lblv12.SetPosition (2671f, 576f);
				_lblv12.SetSize (214f, 36f);
				_lblv12.Anchors = Anchors.None;
				_lblv12.Visible = true;
				
				_lblVictoryPriceSec.SetPosition (2671f, 576f);
				_lblVictoryPriceSec.SetSize (214f, 36f);
				_lblVictoryPriceSec.Anchors = Anchors.None;
				_lblVictoryPriceSec.Visible = true;
				
				_lblv13.SetPosition (2531f, 450f);
				_lblv13.SetSize (214f, 36f);
				_lblv13.Anchors = Anchors.None;
				_lblv13.Visible = true;
				
				_lblv14.SetPosition (2531f, 450f);
				_lblv14.SetSize (214f, 36f);
				_lblv14.Anchors = Anchors.None;
				_lblv14.Visible = true;
				
				_lblv15.SetPosition (2531f, 450f);
				_lblv15.SetSize (214f, 36f);
				_lblv15.Anchors = Anchors.None;
				_lblv15.Visible = true;
				
				_lblv16.SetPosition (2531f, 450f);
				_lblv16.SetSize (214f, 36f);
				_lblv16.Anchors = Anchors.None;
				_lblv16.Visible = true;
				
				_lblv17.SetPosition (2531f, 450f);
				_lblv17.SetSize (214f, 36f);
				_lblv17.Anchors = Anchors.None;
				_lblv17.Visible = true;
				
				_lblv18.SetPosition (2531f, 450f);
				_lblv18.SetSize (214f, 36f);
				_lblv18.Anchors = Anchors.None;
				_lblv18.Visible = true;
				
				_btnMenu.SetPosition (93f, 363f);
				_btnMenu.SetSize (214f, 56f);
				_btnMenu.Anchors = Anchors.None;
				_btnMenu.Visible = true;
				
				_confirmationPanel.SetPosition (399f, 209f);
				_confirmationPanel.SetSize (100f, 100f);
				_confirmationPanel.Anchors = Anchors.None;
				_confirmationPanel.Visible = true;
				
				_btnNo.SetPosition (214f, 278f);
				_btnNo.SetSize (214f, 56f);
				_btnNo.Anchors = Anchors.None;
				_btnNo.Visible = true;
				
				_btnYes.SetPosition (214f, 278f);
				_btnYes.SetSize (214f, 56f);
				_btnYes.Anchors = Anchors.None;
				_btnYes.Visible = true;
				
				_lblRestart.SetPosition (356f, 200f);
				_lblRestart.SetSize (214f, 36f);
				_lblRestart.Anchors = Anchors.None;
				_lblRestart.Visible = true;
				
				break;
			// Covers Horizontal and any other non-Vertical value. This is the layout the
			// constructor's InitializeWidget() call produces.
			default:
				// Landscape design size. The constructor computes the second bar's position from
				// Global.VirtualScreenWidth instead of this number.
				DesignWidth = 960;
				DesignHeight = 544;
				
				// Full-screen HUD panel. Its children use screen coordinates directly because the
				// panel sits at 0,0.
				_backgroundPanel.SetPosition (0f, 0f);
				_backgroundPanel.SetSize (960f, 544f);
				_backgroundPanel.Anchors = Anchors.None;
				_backgroundPanel.Visible = true;
				
				// Initial bar width of 65. With the second bar at 895, the two bars frame the
				// 65–895 play strip until the constructor resizes them.
				_blackBar1.SetPosition (0f, 0f);
				_blackBar1.SetSize (65f, 544f);
				_blackBar1.Anchors = Anchors.None;
				_blackBar1.Visible = true;
				
				_blackBar2.SetPosition (895f, 0f);
				_blackBar2.SetSize (65f, 544f);
				_blackBar2.Anchors = Anchors.None;
				_blackBar2.Visible = true;
				
				// Drop button in the bottom-right 64x64 corner, spanning x 896–960 and y 480–544,
				// over the right black bar.
				_btnDrop.SetPosition (896f, 480f);
				_btnDrop.SetSize (64f, 64f);
				_btnDrop.Anchors = Anchors.None;
				_btnDrop.Visible = true;
				
				_imgBackground.SetPosition (0f, 0f);
				_imgBackground.SetSize (960f, 544f);
				_imgBackground.Anchors = Anchors.None;
				// The instruction overlay starts hidden. PauseImage is how callers reach it.
				_imgBackground.Visible = false;
				
				// Gold icon at x 310 with its label immediately right at 344, which is 310 plus
				// the icon's width of 34.
				_imgGold.SetPosition (310f, 497f);
				_imgGold.SetSize (34f, 37f);
				_imgGold.Anchors = Anchors.None;
				_imgGold.Visible = true;
				
				_lblGold.SetPosition (344f, 498f);
				_lblGold.SetSize (110f, 36f);
				_lblGold.Anchors = Anchors.None;
				_lblGold.Visible = true;
				
				// Hearts are placed 32 pixels apart at x 620, 652, 684, 716 and 748, each 32 wide,
				// so they touch edge to edge.
				_imgHeart1.SetPosition (620f, 502f);
				_imgHeart1.SetSize (32f, 32f);
				_imgHeart1.Anchors = Anchors.None;
				_imgHeart1.Visible = true;
				
				_imgHeart2.SetPosition (652f, 502f);
				_imgHeart2.SetSize (32f, 32f);
				_imgHeart2.Anchors = Anchors.None;
				_imgHeart2.Visible = true;
				
				_imgHeart3.SetPosition (684f, 502f);
				_imgHeart3.SetSize (32f, 32f);
				_imgHeart3.Anchors = Anchors.None;
				_imgHeart3.Visible = true;
				
				_imgHeart4.SetPosition (716f, 502f);
				_imgHeart4.SetSize (32f, 32f);
				_imgHeart4.Anchors = Anchors.None;
				_imgHeart4.Visible = true;
				
				_imgHeart5.SetPosition (748f, 502f);
				_imgHeart5.SetSize (32f, 32f);
				_imgHeart5.Anchors = Anchors.None;
				_imgHeart5.Visible = true;
				
				// Timer icon at the bottom-left, with the time label starting at x 44 just right
				// of it.
				_imgGreenTimer.SetPosition (14f, 502f);
				_imgGreenTimer.SetSize (21f, 32f);
				_imgGreenTimer.Anchors = Anchors.None;
				_imgGreenTimer.Visible = true;
				
				_lblCurrentTime.SetPosition (44f, 498f);
				_lblCurrentTime.SetSize (100f, 36f);
				_lblCurrentTime.Anchors = Anchors.None;
				_lblCurrentTime.Visible = true;
				
				// Settings and restart stack in the top-right corner, 53 pixels each, settings at
				// y 0 and restart at y 53.
				_btnRestart.SetPosition (907f, 53f);
				_btnRestart.SetSize (53f, 53f);
				_btnRestart.Anchors = Anchors.None;
				_btnRestart.Visible = true;
				
				_btnSettings.SetPosition (907f, 0f);
				_btnSettings.SetSize (53f, 53f);
				_btnSettings.Anchors = Anchors.None;
				_btnSettings.Visible = true;
				
				// Ready strip spans the full width from y 172 to 372. The game-over and
				// confirmation panels use the same strip.
				_readyPanel.SetPosition (0f, 172f);
				_readyPanel.SetSize (960f, 200f);
				_readyPanel.Anchors = Anchors.None;
				_readyPanel.Visible = true;
				
				// Ready image spans x 298–660, about centred on the 960-wide screen.
				_imgReady.SetPosition (298f, -1f);
				_imgReady.SetSize (362f, 128f);
				_imgReady.Anchors = Anchors.None;
				_imgReady.Visible = true;
				
				_lblHelp.SetPosition (0f, 150f);
				_lblHelp.SetSize (959f, 50f);
				_lblHelp.Anchors = Anchors.None;
				_lblHelp.Visible = true;
				
				_lblTitle.SetPosition (0f, 93f);
				_lblTitle.SetSize (957f, 55f);
				_lblTitle.Anchors = Anchors.None;
				_lblTitle.Visible = true;
				
				// Failure panel is hidden and centred horizontally, with 180 on each side of its
				// 600-pixel width.
				_failurePanel.SetPosition (180f, 0f);
				_failurePanel.SetSize (600f, 544f);
				_failurePanel.Anchors = Anchors.None;
				_failurePanel.Visible = false;
				
				// The image is 800 wide at x -99 inside the clipping panel. On screen it spans
				// 81–881, and only the part from 180 to 780 inside the panel shows.
				_imgFailed.SetPosition (-99f, 0f);
				_imgFailed.SetSize (800f, 544f);
				_imgFailed.Anchors = Anchors.None;
				_imgFailed.Visible = false;
				
				_gameOverPanel.SetPosition (0f, 172f);
				_gameOverPanel.SetSize (960f, 200f);
				_gameOverPanel.Anchors = Anchors.None;
				_gameOverPanel.Visible = false;
				
				_imgGameOver.SetPosition (98f, 6f);
				_imgGameOver.SetSize (737f, 100f);
				_imgGameOver.Anchors = Anchors.None;
				_imgGameOver.Visible = false;
				
				// Game-over labels start hidden with their panel. DisplayGameOver shows them, then
				// hides either rank label when that rank is zero or less.
				_lblBestLevel.SetPosition (475f, 95f);
				_lblBestLevel.SetSize (485f, 50f);
				_lblBestLevel.Anchors = Anchors.None;
				_lblBestLevel.Visible = false;
				
				_lblTotalGold.SetPosition (0f, 93f);
				_lblTotalGold.SetSize (474f, 55f);
				_lblTotalGold.Anchors = Anchors.None;
				_lblTotalGold.Visible = false;
				
				_lblHSGlobal.SetPosition (25f, 137f);
				_lblHSGlobal.SetSize (474f, 55f);
				_lblHSGlobal.Anchors = Anchors.None;
				_lblHSGlobal.Visible = false;
				
				_lblHSLocal.SetPosition (506f, 140f);
				_lblHSLocal.SetSize (474f, 55f);
				_lblHSLocal.Anchors = Anchors.None;
				_lblHSLocal.Visible = false;
				
				// Victory panel is hidden with its children left visible. The two DisplayVictory
				// overloads set both the panel's and each child's visibility.
				_victoryPanel.SetPosition (140f, 72f);
				_victoryPanel.SetSize (680f, 368f);
				_victoryPanel.Anchors = Anchors.None;
				_victoryPanel.Visible = false;
				
				_imgWoodBackground.SetPosition (0f, 0f);
				_imgWoodBackground.SetSize (680f, 368f);
				_imgWoodBackground.Anchors = Anchors.None;
				_imgWoodBackground.Visible = true;
				
				_btnNextLevel.SetPosition (480f, 325f);
				_btnNextLevel.SetSize (133f, 37f);
				_btnNextLevel.Anchors = Anchors.None;
				_btnNextLevel.Visible = true;
				
				_imgComplete.SetPosition (182f, 0f);
				_imgComplete.SetSize (311f, 54f);
				_imgComplete.Anchors = Anchors.None;
				_imgComplete.Visible = true;
				
				_lblVictoryScore.SetPosition (557f, 64f);
				_lblVictoryScore.SetSize (107f, 42f);
				_lblVictoryScore.Anchors = Anchors.None;
				_lblVictoryScore.Visible = true;
				
				_lblVictoryBestGold.SetPosition (556f, 106f);
				_lblVictoryBestGold.SetSize (108f, 42f);
				_lblVictoryBestGold.Anchors = Anchors.None;
				_lblVictoryBestGold.Visible = true;
				
				_lblVictoryCareerGold.SetPosition (454f, 271f);
				_lblVictoryCareerGold.SetSize (172f, 42f);
				_lblVictoryCareerGold.Anchors = Anchors.None;
				_lblVictoryCareerGold.Visible = true;
				
				// Three 32x42 shields side by side at x 493, 524 and 557.
				_imgVictoryShield1.SetPosition (493f, 190f);
				_imgVictoryShield1.SetSize (32f, 42f);
				_imgVictoryShield1.Anchors = Anchors.None;
				_imgVictoryShield1.Visible = true;
				
				_imgVictoryShield2.SetPosition (524f, 190f);
				_imgVictoryShield2.SetSize (32f, 42f);
				_imgVictoryShield2.Anchors = Anchors.None;
				_imgVictoryShield2.Visible = true;
				
				_imgVictoryShield3.SetPosition (557f, 190f);
				_imgVictoryShield3.SetSize (32f, 42f);
				_imgVictoryShield3.Anchors = Anchors.None;
				_imgVictoryShield3.Visible = true;
				
				_lblVictoryNewHiScore.SetPosition (407f, 148f);
				_lblVictoryNewHiScore.SetSize (278f, 42f);
				_lblVictoryNewHiScore.Anchors = Anchors.None;
				_lblVictoryNewHiScore.Visible = true;
				
				_lblv5.SetPosition (402f, 64f);
				_lblv5.SetSize (171f, 42f);
				_lblv5.Anchors = Anchors.None;
				_lblv5.Visible = true;
				
				_lblv6.SetPosition (402f, 106f);
				_lblv6.SetSize (171f, 42f);
				_lblv6.Anchors = Anchors.None;
				_lblv6.Visible = true;
				
				_lblv7.SetPosition (445f, 229f);
				_lblv7.SetSize (190f, 42f);
				_lblv7.Anchors = Anchors.None;
				_lblv7.Visible = true;
				
				// Breakdown table fills the left part of the victory panel, x 0–392 and y 54–331,
				// leaving the right side for score labels and shields.
				Panel_1.SetPosition (0f, 54f);
				Panel_1.SetSize (392f, 277f);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				// Bottom table row at y 220 holds the chest icon, its fixed multiplier and its
				// fixed price.
				_lblv8.SetPosition (136f, 220f);
				_lblv8.SetSize (103f, 42f);
				_lblv8.Anchors = Anchors.None;
				_lblv8.Visible = true;
				
				_imgVictoryChest.SetPosition (87f, 220f);
				_imgVictoryChest.SetSize (42f, 41f);
				_imgVictoryChest.Anchors = Anchors.None;
				_imgVictoryChest.Visible = true;
				
				// Price column at x 278, width 97, right-aligned. Rows run gold 177, silver 136,
				// bronze 94 and coins 52, about 42 pixels apart.
				_lblVictoryPriceGold.SetPosition (278f, 177f);
				_lblVictoryPriceGold.SetSize (97f, 42f);
				_lblVictoryPriceGold.Anchors = Anchors.None;
				_lblVictoryPriceGold.Visible = true;
				
				_lblVictoryPriceSilver.SetPosition (278f, 136f);
				_lblVictoryPriceSilver.SetSize (97f, 42f);
				_lblVictoryPriceSilver.Anchors = Anchors.None;
				_lblVictoryPriceSilver.Visible = true;
				
				_lblVictoryPriceBronze.SetPosition (278f, 94f);
				_lblVictoryPriceBronze.SetSize (97f, 42f);
				_lblVictoryPriceBronze.Anchors = Anchors.None;
				_lblVictoryPriceBronze.Visible = true;
				
				_lblVictoryPriceCoins.SetPosition (278f, 52f);
				_lblVictoryPriceCoins.SetSize (97f, 42f);
				_lblVictoryPriceCoins.Anchors = Anchors.None;
				_lblVictoryPriceCoins.Visible = true;
				
				_lblv4.SetPosition (136f, 178f);
				_lblv4.SetSize (103f, 42f);
				_lblv4.Anchors = Anchors.None;
				_lblv4.Visible = true;
				
				_lblv3.SetPosition (136f, 136f);
				_lblv3.SetSize (103f, 42f);
				_lblv3.Anchors = Anchors.None;
				_lblv3.Visible = true;
				
				_lblv2.SetPosition (136f, 94f);
				_lblv2.SetSize (103f, 42f);
				_lblv2.Anchors = Anchors.None;
				_lblv2.Visible = true;
				
				// Multiplier column at x 136, width 103. Its "x N" captions line up with the icon
				// rows at the same y values.
				_lblv1.SetPosition (136f, 52f);
				_lblv1.SetSize (103f, 42f);
				_lblv1.Anchors = Anchors.None;
				_lblv1.Visible = true;
				
				_imgVictoryGold.SetPosition (87f, 178f);
				_imgVictoryGold.SetSize (42f, 42f);
				_imgVictoryGold.Anchors = Anchors.None;
				_imgVictoryGold.Visible = true;
				
				_imgVictorySilver.SetPosition (87f, 136f);
				_imgVictorySilver.SetSize (42f, 42f);
				_imgVictorySilver.Anchors = Anchors.None;
				_imgVictorySilver.Visible = true;
				
				_imgVictoryBronze.SetPosition (87f, 94f);
				_imgVictoryBronze.SetSize (42f, 42f);
				_imgVictoryBronze.Anchors = Anchors.None;
				_imgVictoryBronze.Visible = true;
				
				// Icon column at x 87, 42 pixels square, between the counts and the multipliers.
				_imgVictoryCoins.SetPosition (87f, 52f);
				_imgVictoryCoins.SetSize (42f, 42f);
				_imgVictoryCoins.Anchors = Anchors.None;
				_imgVictoryCoins.Visible = true;
				
				_lblv9.SetPosition (278f, 220f);
				_lblv9.SetSize (97f, 42f);
				_lblv9.Anchors = Anchors.None;
				_lblv9.Visible = true;
				
				// Count column at x 16, width 58, right-aligned, so counts end at x 74 just before
				// the icons.
				_lblVictoryNumGold.SetPosition (16f, 178f);
				_lblVictoryNumGold.SetSize (58f, 42f);
				_lblVictoryNumGold.Anchors = Anchors.None;
				_lblVictoryNumGold.Visible = true;
				
				_lblVictoryNumSilver.SetPosition (16f, 136f);
				_lblVictoryNumSilver.SetSize (58f, 42f);
				_lblVictoryNumSilver.Anchors = Anchors.None;
				_lblVictoryNumSilver.Visible = true;
				
				_lblVictoryNumBronze.SetPosition (16f, 94f);
				_lblVictoryNumBronze.SetSize (58f, 42f);
				_lblVictoryNumBronze.Anchors = Anchors.None;
				_lblVictoryNumBronze.Visible = true;
				
				_lblVictoryNumCoin.SetPosition (16f, 52f);
				_lblVictoryNumCoin.SetSize (58f, 42f);
				_lblVictoryNumCoin.Anchors = Anchors.None;
				_lblVictoryNumCoin.Visible = true;
				
				_lblv10.SetPosition (16f, 219f);
				_lblv10.SetSize (58f, 42f);
				_lblv10.Anchors = Anchors.None;
				_lblv10.Visible = true;
				
				// Top row at y 10 holds the seconds: count, "sec", "x 10", "=" and price.
				_lblVictoryNumSec.SetPosition (16f, 10f);
				_lblVictoryNumSec.SetSize (58f, 42f);
				_lblVictoryNumSec.Anchors = Anchors.None;
				_lblVictoryNumSec.Visible = true;
				
				_lblv11.SetPosition (74f, 10f);
				_lblv11.SetSize (62f, 42f);
				_lblv11.Anchors = Anchors.None;
				_lblv11.Visible = true;
				
				_lblv12.SetPosition (136f, 10f);
				_lblv12.SetSize (103f, 42f);
				_lblv12.Anchors = Anchors.None;
				_lblv12.Visible = true;
				
				_lblVictoryPriceSec.SetPosition (278f, 10f);
				_lblVictoryPriceSec.SetSize (98f, 42f);
				_lblVictoryPriceSec.Anchors = Anchors.None;
				_lblVictoryPriceSec.Visible = true;
				
				// "=" column at x 239, width 39. It fills exactly the gap from the multipliers'
				// right edge, 136+103, to the price column at 278.
				_lblv13.SetPosition (239f, 10f);
				_lblv13.SetSize (39f, 42f);
				_lblv13.Anchors = Anchors.None;
				_lblv13.Visible = true;
				
				_lblv14.SetPosition (239f, 52f);
				_lblv14.SetSize (39f, 42f);
				_lblv14.Anchors = Anchors.None;
				_lblv14.Visible = true;
				
				_lblv15.SetPosition (239f, 94f);
				_lblv15.SetSize (39f, 42f);
				_lblv15.Anchors = Anchors.None;
				_lblv15.Visible = true;
				
				_lblv16.SetPosition (239f, 136f);
				_lblv16.SetSize (39f, 42f);
				_lblv16.Anchors = Anchors.None;
				_lblv16.Visible = true;
				
				_lblv17.SetPosition (239f, 178f);
				_lblv17.SetSize (39f, 42f);
				_lblv17.Anchors = Anchors.None;
				_lblv17.Visible = true;
				
				_lblv18.SetPosition (239f, 220f);
				_lblv18.SetSize (39f, 42f);
				_lblv18.Anchors = Anchors.None;
				_lblv18.Visible = true;
				
				// Save-and-quit button at the bottom-left of the victory panel, level with the
				// next-level button at y 325.
				_btnMenu.SetPosition (49f, 325f);
				_btnMenu.SetSize (168f, 35f);
				_btnMenu.Anchors = Anchors.None;
				_btnMenu.Visible = true;
				
				// Confirmation strip starts hidden, and so do its children. DisplayConfirmation
				// changes both together.
				_confirmationPanel.SetPosition (0f, 172f);
				_confirmationPanel.SetSize (960f, 200f);
				_confirmationPanel.Anchors = Anchors.None;
				_confirmationPanel.Visible = false;
				
				_btnNo.SetPosition (492f, 106f);
				_btnNo.SetSize (214f, 56f);
				_btnNo.Anchors = Anchors.None;
				_btnNo.Visible = false;
				
				// Yes spans x 260–474 and No spans 492–706, side by side below the prompt.
				_btnYes.SetPosition (260f, 106f);
				_btnYes.SetSize (214f, 56f);
				_btnYes.Anchors = Anchors.None;
				_btnYes.Visible = false;
				
				// Prompt spans x 65–895, the same range left between the two default 65-pixel
				// black bars.
				_lblRestart.SetPosition (65f, 28f);
				_lblRestart.SetSize (830f, 42f);
				_lblRestart.Anchors = Anchors.None;
				_lblRestart.Visible = false;
				
				break;
			}
			// Recorded after layout so onShowing and onShown see the orientation actually applied.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Sets sample text on every label. Several are overwritten later: gold and time by
		/// UpdateUI, title and help by the constructor, game-over labels by DisplayGameOver, and
		/// victory numbers by DisplayVictory. The captions, multipliers, "=" signs, high-score
		/// notice and restart prompt keep the text set here.
		/// </summary>
		public void UpdateLanguage ()
		{
			// Replaced on each UpdateUI call with the current gold count.
			_lblGold.Text = "000000";
			_lblCurrentTime.Text = "00.00";
			// Replaced by the constructor with levelInfo.HintText.
			_lblHelp.Text = "\"Help text goes here\"";
			_lblTitle.Text = "Level 00: \"Title goes here\"";
			// DisplayGameOver replaces this label and the one below with its own wording and the
			// real values.
			_lblBestLevel.Text = "Highest Level Completed: 99";
			_lblTotalGold.Text = "Total gold collected: 999999";
			_lblHSGlobal.Text = "Global Rank";
			_lblHSLocal.Text = "Local Rank";
			// These victory numbers and the price and count labels below are all rewritten by the
			// detailed DisplayVictory.
			_lblVictoryScore.Text = "99999";
			_lblVictoryBestGold.Text = "99999";
			_lblVictoryCareerGold.Text = "9999999";
			_lblVictoryNewHiScore.Text = "NEW HIGH SCORE!";
			// Left-hand captions for the score, best-gold and career-gold values.
			_lblv5.Text = "Gold:";
			_lblv6.Text = "Best Gold:";
			_lblv7.Text = "Career Gold";
			// Chest row multiplier. Together with _lblv9's fixed price it is never recomputed.
			_lblv8.Text = "x 5000";
			_lblVictoryPriceGold.Text = "99999";
			_lblVictoryPriceSilver.Text = "99999";
			_lblVictoryPriceBronze.Text = "99999";
			_lblVictoryPriceCoins.Text = "99999";
			// These multipliers match the arithmetic in DisplayVictory: gold times 1000, silver
			// 500, bronze 250, coins 100.
			_lblv4.Text = "x 1000";
			_lblv3.Text = "x 500";
			_lblv2.Text = "x 250";
			_lblv1.Text = "x 100";
			// Fixed price for the chest row. Unlike the other rows, DisplayVictory does not
			// compute it.
			_lblv9.Text = "5000";
			_lblVictoryNumGold.Text = "0";
			_lblVictoryNumSilver.Text = "0";
			_lblVictoryNumBronze.Text = "0";
			_lblVictoryNumCoin.Text = "0";
			// Fixed count for the chest row.
			_lblv10.Text = "1";
			_lblVictoryNumSec.Text = "0";
			_lblv11.Text = "sec";
			// Matches DisplayVictory's seconds price, which is secondsLeft times ten, truncated.
			_lblv12.Text = "x 10";
			_lblVictoryPriceSec.Text = "600";
			// One "=" per table row, six in all, from the seconds row down to the chest row.
			_lblv13.Text = "=";
			_lblv14.Text = "=";
			_lblv15.Text = "=";
			_lblv16.Text = "=";
			_lblv17.Text = "=";
			_lblv18.Text = "=";
			_lblRestart.Text = "Restart Level?";
		}
		#endregion
		#region Event handlers
		/// <summary>
		/// Both cases are empty, so this handler does nothing for either orientation.
		/// </summary>
		private void onShowing (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			case LayoutOrientation.Horizontal:
				break;
			}
		}
		
		/// <summary>
		/// Empty in both cases, like onShowing.
		/// </summary>
		private void onShown (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			case LayoutOrientation.Horizontal:
				break;
			}
		}
		#endregion
		
		/// <summary>
		/// Builds the widget tree, then overrides fonts and colours, registers the touch handlers
		/// and fills level text. The handlers close over gameScene and this instance, so they act
		/// on the scene passed in here for as long as the buttons live.
		/// </summary>
		public GameUIS (CreaturesAndCastles.LevelInfo levelInfo, CreaturesAndCastles.InGameScene gameScene)
		{
			// Must come first, because every following line touches widgets that InitializeWidget
			// creates.
			InitializeWidget ();
			// The drop button begins disabled. Nothing in this class enables it, and callers can
			// reach it through BtnDrop.
			_btnDrop.Enabled = false;
			// Loaded once and reused. UpdateUI and DisplayVictory assign these instances instead
			// of loading images on each call.
			_emptyHeartImage = new ImageAsset ("/Application/assets/HeartEmpty.png");
			_fullHeartImage = new ImageAsset ("/Application/assets/HeartFull.png");
			_emptyShieldImage = new ImageAsset ("/Application/assets/ShieldEmpty.png");
			_fullShieldImage = new ImageAsset ("/Application/assets/ShieldFull.png");
			UIFont font = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 25, FontStyle.Regular);
			UIFont bigFont = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 38, FontStyle.Regular);
			UIFont mediumFont = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 32, FontStyle.Regular);
			// These assignments override the system fonts set in InitializeWidget. The text set by
			// UpdateLanguage stays and redraws in the new font.
			_lblCurrentTime.Font = bigFont;
			_lblGold.Font = bigFont;
			_lblTitle.Font = bigFont;
			_lblHelp.Font = mediumFont;
			// Help text gets a custom colour in place of the white set during initialisation.
			_lblHelp.TextColor = new UIColor(0.764705882f,0.99215686275f,0.72156862745f,1);
			_lblVictoryBestGold.Font = bigFont;
			_lblVictoryCareerGold.Font = bigFont;
			_lblVictoryNumBronze.Font = bigFont;
			_lblVictoryNumSec.Font = bigFont;
			_lblVictoryNumCoin.Font = bigFont;
			_lblVictoryNumGold.Font = bigFont;
			_lblVictoryNumSilver.Font = bigFont;
			_lblVictoryPriceBronze.Font = bigFont;
			_lblVictoryPriceCoins.Font = bigFont;
			_lblVictoryPriceSec.Font = bigFont;
			_lblVictoryPriceGold.Font = bigFont;
			_lblVictoryPriceSilver.Font = bigFont;
			_lblVictoryNewHiScore.Font = bigFont;
			_lblVictoryScore.Font = bigFont;
			_lblRestart.Font = bigFont;
						
			_lblv1.Font = bigFont;
			_lblv2.Font = bigFont;
			_lblv3.Font = bigFont;
			_lblv4.Font = bigFont;
			_lblv5.Font = bigFont;
			_lblv6.Font = bigFont;
			_lblv7.Font = bigFont;
			_lblv8.Font = bigFont;
			_lblv9.Font = bigFont;
			_lblv10.Font = bigFont;
			_lblv11.Font = bigFont;
			_lblv12.Font = bigFont;
			_lblv13.Font = bigFont;
			_lblv14.Font = bigFont;
			_lblv15.Font = bigFont;
			_lblv16.Font = bigFont;
			_lblv17.Font = bigFont;
			_lblv18.Font = bigFont;
			_lblHSGlobal.Font = bigFont;
			_lblHSLocal.Font = bigFont;
			_lblTotalGold.Font = bigFont;
			_lblBestLevel.Font = bigFont;
			// Yes and No get the game font for button text, although their visible content here is
			// the icon image.
			_btnNo.TextFont = bigFont;
			_btnYes.TextFont = bigFont;
			
			// Kept disabled until DisplayConfirmation(true) enables them along with the prompt.
			_btnNo.Enabled = false;
			_btnYes.Enabled = false;
			
			
			// Register for touch events
			_btnDrop.TouchEventReceived += (object sender, TouchEventArgs e) =>
			{
				// TouchEventReceived fires even on disabled buttons, so each handler checks
				// Enabled itself. The drop button starts disabled in the constructor. It also
				// fires on each frame of a touch, so each handler acts on the first one only.
				if(!_btnDrop.Enabled) return;
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// Only raises a flag on the captured game scene. Acting on the drop is left to the
				// scene.
				gameScene.HeroDropObject = true;
			};
			// Anonymous delegate without parameters, so it ignores the sender and event args. It
			// has no Enabled check.
			_btnSettings.TouchEventReceived += delegate
			{
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// Stores the current state before switching to Settings. Reversing these two lines
				// would save Settings as the previous state.
				gameScene.PreviousLevelState = gameScene.CurrentLevelState;
				gameScene.CurrentLevelState = CreaturesAndCastles.InGameScene.LevelState.Settings;
				// PushScene stacks the settings scene over this one instead of replacing it.
				UISystem.PushScene(new SettingsUIS(true));
			};
			
			_btnNextLevel.TouchEventReceived += (object sender, TouchEventArgs e) =>
			{
				// Same first-touch guard as the drop button, followed by its own Enabled check.
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				if (!_btnNextLevel.Enabled)
					return;
				
				// The increment comes first, so the check below tests the new index. Finishing
				// level 64 makes it 65, which leads to EndGameScene.
				CreaturesAndCastles.Global.LevelIndex++;

				if(CreaturesAndCastles.Global.LevelIndex > 64)
				{
					// Indexes past 64 replace the scene with EndGameScene, and lower ones with a
					// new InGameScene.
					Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene(new CreaturesAndCastles.EndGameScene());
				}
				else
				{
					Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene (new CreaturesAndCastles.InGameScene ());
				}

			};
			// Returns to the save-select scene through ReplaceScene. There is no Enabled check.
			_btnMenu.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene(new CreaturesAndCastles.SaveSelectScene());
			};
			
			// Opens the confirmation prompt instead of restarting directly. Restarting happens
			// only through _btnYes.
			_btnRestart.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				this.DisplayConfirmation(true);
			};
			
			_btnYes.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// Relies on the Enabled flag that DisplayConfirmation sets, so touches on the
				// hidden Yes button do nothing.
				if(_btnYes.Enabled)
				{
					// Builds a fresh InGameScene without changing Global.LevelIndex, unlike the
					// next-level handler.
					Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene (new CreaturesAndCastles.InGameScene ());
				}
			};
			
			_btnNo.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// Hides the prompt and disables both buttons. There is no Enabled check, so a
				// touch here while hidden just repeats the hide.
				this.DisplayConfirmation(false);
			};
			
			// Produces text such as "Level 3: " followed by the level's name, in place of
			// UpdateLanguage's sample title.
			_lblTitle.Text = string.Format ("Level {0}: {1}", levelInfo.Id, levelInfo.Name);
			
			_lblHelp.Text = levelInfo.HintText;
			
			// Both bars take Global.XOffset as their width, in place of the 65 set by the layout.
			_blackBar1.Width = CreaturesAndCastles.Global.XOffset;
			_blackBar2.Width = CreaturesAndCastles.Global.XOffset;
			// Right-aligns the second bar. With a VirtualScreenWidth of 960 and an XOffset of 65,
			// x becomes 895, the same as the default layout. The y position is left unchanged.
			_blackBar2.SetPosition (CreaturesAndCastles.Global.VirtualScreenWidth - _blackBar2.Width,
									_blackBar2.Y);
		}
		
		/// <summary>
		/// The setter replaces only the field. It does not attach the new panel to the scene, but
		/// DisplayReady and ReadyDisplayed then act on whatever panel is stored.
		/// </summary>
		public Panel ReadyPanel
		{
			get { return _readyPanel; }
			set { _readyPanel = value; }
		}
		
		/// <summary>
		/// Exposes the instruction overlay widget under this name. The default layout hides it.
		/// </summary>
		public ImageBox PauseImage
		{
			get { return _imgBackground; }
			set { _imgBackground = value; }
		}
		
		/// <summary>
		/// Gives callers the drop button. Its Enabled flag gates the drop handler.
		/// </summary>
		public Button BtnDrop
		{
			get { return _btnDrop; }
			set { _btnDrop = value; }
		}
		
		/// <summary>
		/// Gives callers the gold icon widget. The gold number itself is set through UpdateUI.
		/// </summary>
		public ImageBox ImgGold
		{
			get{ return _imgGold;}
			set {_imgGold = value;}
		}
		/// <summary>
		/// Makes the panel visible and sets the fade direction. true starts at alpha 0 for UpdateUI
		/// to fade in over about ten calls. false starts at alpha 1 for UpdateUI to fade out and
		/// then hide. Calling it with false while the panel was never shown still makes it appear
		/// at full opacity before fading.
		/// </summary>
		public void DisplayFailure(bool display)
		{
			// Always visible here, even when display is false, so the fade-out in UpdateUI has
			// something to show. FailureDisplayed stays true until the fade-out hides it.
			_failurePanel.Visible = true;
			_displayFailure = display;
			_failurePanel.Alpha = display ? 0.0f : 1.0f;
			foreach (Widget w in _failurePanel.Children)
			{
				w.Visible = true;
				// Children get the panel's alpha directly so the image fades in step with the
				// panel.
				w.Alpha = _failurePanel.Alpha;
			}
		}
		/// <summary>
		/// Replaces the failure picture with the image at filePath, leaving visibility and fade
		/// state unchanged.
		/// </summary>
		public void DisplayFailure(string filePath)
		{
			ImageAsset newImage = new ImageAsset(filePath);
			// The new asset is created before the old one is disposed. If loading filePath throws,
			// the current image is left untouched.
			_imgFailed.Image.Dispose();
			_imgFailed.Image = newImage;
		}
		
		/// <summary>
		/// Shows or hides the victory panel and its children at once. It does not change alpha or
		/// _displayVictory, so if the panel was never faded in, it can become visible at whatever
		/// alpha it last had.
		/// </summary>
		public void DisplayVictory (bool display)
		{
			_victoryPanel.Visible = display;
			foreach (Widget w in _victoryPanel.Children) {
				w.Visible = display;
			}
		}
	
		/// <summary>
		/// Shows the victory panel at alpha 0 and sets _displayVictory so UpdateUI fades it in. It
		/// records the level result through CompleteLevel, rates it with shields and fills the
		/// score breakdown from the hero's trinkets and secondsLeft. It finishes by sending the
		/// career gold total to ScoreBoardUI.
		/// </summary>
		public void DisplayVictory (CreaturesAndCastles.LevelInfo levelInfo, int gold, CreaturesAndCastles.Hero hero, int goldTotalForLevel, float secondsLeft)
		{
			_victoryPanel.Visible = true;
			// Panel and children start fully transparent so the fade in UpdateUI can bring them up
			// together.
			_victoryPanel.Alpha = 0.0f;
			foreach (Widget w in _victoryPanel.Children) {
				// This also re-shows _lblVictoryNewHiScore on each call before the best-gold check
				// below decides whether to hide it.
				w.Visible = true;
				w.Alpha = 0.0f;
			}
			
			_displayVictory = true;
			
			// Runs before the reads below, so the star count, best gold and career total reflect
			// whatever CompleteLevel records for this run.
			CreaturesAndCastles.CreaturesAndCastlesGameSettings.Instance.CompleteLevel(gold, hero.HeartCount);
			
			// Global.Medieval picks level set 0 when true and 1 otherwise. The same index is used
			// for every save lookup here and in DisplayGameOver.
			int stars = CreaturesAndCastles.CreaturesAndCastlesGameSettings.Instance.GetNumberOfStarsForLevel(CreaturesAndCastles.Global.Medieval?0:1,CreaturesAndCastles.Global.LevelIndex, hero.LevelGoldCount, goldTotalForLevel);
			
			 // The checks add up: 0 stars fills none, 2 fills the first and second shields, and 3
			 // or more fills all three.
			 if(stars > 0)
			{
				_imgVictoryShield1.Image = _fullShieldImage;
			}
			
			 if(stars > 1)
			{
				_imgVictoryShield2.Image = _fullShieldImage;
			}
			
			 if(stars > 2)
			{
				_imgVictoryShield3.Image = _fullShieldImage;
			}
			
			// LevelInfoList is 0-based while Global.LevelIndex is used 1-based here, so level 1
			// reads entry 0. LevelIndex must be at least 1 or the lookup fails.
			CreaturesAndCastles.LevelSaveInfo saveInfo = CreaturesAndCastles.CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[CreaturesAndCastles.Global.Medieval?0:1].LevelInfoList[CreaturesAndCastles.Global.LevelIndex-1];
			
			_lblVictoryScore.Text = gold.ToString();
			
			_lblVictoryBestGold.Text = saveInfo.BestGold.ToString();
			
			// Hidden only when gold is strictly below the saved best. A run that equals it keeps
			// the notice visible.
			if(gold < saveInfo.BestGold)
			{
				_lblVictoryNewHiScore.Visible = false;
			}
			
			int coins = 0;
			int bronzes = 0;
			int silvers = 0;
			int golds = 0;
			
			// Each trinket adds one to the counter for its actor type. Types other than coin and
			// the three trinket grades are not counted.
			foreach(CreaturesAndCastles.Trinket trinket in hero.CollectedTrinkets)
			{
				if(trinket.ActorPathInfo.ActorType == CreaturesAndCastles.ActorDefinitionInfo.ActorTypeEnum.coin)
				{
					coins++;
				}
				else if(trinket.ActorPathInfo.ActorType == CreaturesAndCastles.ActorDefinitionInfo.ActorTypeEnum.bronze_trinket)
				{
					bronzes++;
				}
				else if(trinket.ActorPathInfo.ActorType == CreaturesAndCastles.ActorDefinitionInfo.ActorTypeEnum.silver_trinket)
				{
					silvers++;
				}
				else if(trinket.ActorPathInfo.ActorType == CreaturesAndCastles.ActorDefinitionInfo.ActorTypeEnum.gold_trinket)
				{
					golds++;
				}
			}
			
			// Truncates to one decimal. For 12.37, the whole part is 12 and (0.37 × 10) truncates
			// to 3, giving "12.3".
			_lblVictoryNumSec.Text = string.Format("{0}.{1:0}", (int)secondsLeft, (int)((secondsLeft - (int)secondsLeft) * 10));
			
			_lblVictoryNumCoin.Text = coins.ToString();
			_lblVictoryNumBronze.Text = bronzes.ToString();
			_lblVictoryNumSilver.Text = silvers.ToString();
			_lblVictoryNumGold.Text = golds.ToString();
			
			// Each price is count times the row multiplier shown in the table. For example, 3
			// coins gives 300 and 2 bronze gives 500.
			_lblVictoryPriceCoins.Text = string.Format("{0}", coins*100);
			// Truncated, so 12.37 seconds gives (int)123.7, which is 123.
			_lblVictoryPriceSec.Text = string.Format("{0}", (int)(secondsLeft*10));
			_lblVictoryPriceBronze.Text = string.Format("{0}",bronzes*250);
			_lblVictoryPriceSilver.Text = string.Format("{0}",silvers*500);
			_lblVictoryPriceGold.Text = string.Format("{0}",golds*1000);

			// Reads the level set's total gold after CompleteLevel has run. The same string goes
			// to the label and to the scoreboard.
			string newCareerGold = CreaturesAndCastles.CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[CreaturesAndCastles.Global.Medieval?0:1].TotalGoldCount.ToString();
			
			_lblVictoryCareerGold.Text = newCareerGold;
			
			ScoreBoardUI.SetScore(newCareerGold);
		}
		
		/// <summary>
		/// Shows or hides the ready panel and all its children together.
		/// </summary>
		public void DisplayReady (bool display)
		{
			_readyPanel.Visible = display;
			foreach (Widget w in _readyPanel.Children) {
				w.Visible = display;
			}
		}
		
		/// <summary>
		/// Reports visibility, not fade progress. It turns true as soon as DisplayVictory runs,
		/// even while alpha is still 0.
		/// </summary>
		public bool VictoryDisplayed
		{
			get { return _victoryPanel.Visible; }
		}
		
		public bool ReadyDisplayed
		{
			get{ return _readyPanel.Visible;}
		}
		
		/// <summary>
		/// Stays true during a fade-out started by DisplayFailure(false) until UpdateUI lowers
		/// alpha to zero and hides the panel.
		/// </summary>
		public bool FailureDisplayed
		{
			get{return _failurePanel.Visible;}
		}
		
		/// <summary>
		/// Like ReadyPanel, the setter only swaps the field. Later fades in UpdateUI and
		/// DisplayFailure act on the new panel.
		/// </summary>
		public Panel FailurePanel
		{
			get {return _failurePanel;}
			set {_failurePanel = value;}
		}
		
		/// <summary>
		/// Each call refreshes the gold text, time text and heart images, then moves any active
		/// victory or failure fade by one 0.1 alpha step. The fade speed therefore depends on how
		/// often this is called.
		/// </summary>
		public void UpdateUI(int gold, int heartCount, float timeInSeconds)
		{
			_lblGold.Text = gold.ToString();
			
			// Hundredths of a second. For 7.456, the whole part is 7 and 100 × 0.456 truncates to
			// 45.
			int remain = (int)(100*(timeInSeconds - (int)(timeInSeconds)));
			
			// Both parts are padded to two digits, so 7.456 shows "07.45". Times of 100 seconds or
			// more just show more digits.
			_lblCurrentTime.Text = string.Format("{0:00}.{1:00}",(int)timeInSeconds,remain);
			
			// Heart 5 is empty below 5 and full at 5 or more. The FilePath comparison skips the
			// assignment when the heart already shows the right image.
			if(heartCount < 5 && _imgHeart5.Image.FilePath != _emptyHeartImage.FilePath)
			{
				// Every heart shares the one _emptyHeartImage instance.
				_imgHeart5.Image = _emptyHeartImage;
			}
			else if(heartCount > 4 && _imgHeart5.Image.FilePath != _fullHeartImage.FilePath)
			{
				_imgHeart5.Image = _fullHeartImage;
			}
			
			// Same rule for heart 4. For example, heartCount 3 leaves hearts 1–3 full and turns 4
			// and 5 empty.
			if(heartCount < 4 && _imgHeart4.Image.FilePath != _emptyHeartImage.FilePath)
			{
				_imgHeart4.Image = _emptyHeartImage;
			}
			else if(heartCount > 3 && _imgHeart4.Image.FilePath != _fullHeartImage.FilePath)
			{
				_imgHeart4.Image = _fullHeartImage;
			}
			
			if(heartCount < 3 && _imgHeart3.Image.FilePath != _emptyHeartImage.FilePath)
			{
				_imgHeart3.Image = _emptyHeartImage;
			}
			else if(heartCount > 2 && _imgHeart3.Image.FilePath != _fullHeartImage.FilePath)
			{
				_imgHeart3.Image = _fullHeartImage;
			}
			
			if(heartCount < 2 && _imgHeart2.Image.FilePath != _emptyHeartImage.FilePath)
			{
				_imgHeart2.Image = _emptyHeartImage;
			}
			else if(heartCount > 1 && _imgHeart2.Image.FilePath != _fullHeartImage.FilePath)
			{
				_imgHeart2.Image = _fullHeartImage;
			}
			
			// Heart 1 empties only at 0 or below, so a negative count shows all five hearts empty
			// and a count above 5 shows all full.
			if(heartCount < 1 && _imgHeart1.Image.FilePath != _emptyHeartImage.FilePath)
			{
				_imgHeart1.Image = _emptyHeartImage;
			}
			else if(heartCount > 0 && _imgHeart1.Image.FilePath != _fullHeartImage.FilePath)
			{
				_imgHeart1.Image = _fullHeartImage;
			}
			
			// Fades in only. This class has no branch that fades the victory panel back out.
			if(_displayVictory && _victoryPanel.Alpha < 1.0f)
			{
				_victoryPanel.Alpha += 0.1f;
				
				foreach (Widget w in _victoryPanel.Children) {
					// Children copy the panel's alpha so the whole results screen fades in step.
					w.Alpha = _victoryPanel.Alpha;
				}
			}
			
			// Fade-in stops once alpha reaches 1. Starting from 0 that takes about ten calls.
			if(_displayFailure && _failurePanel.Alpha < 1.0f)
			{
				_failurePanel.Alpha += 0.1f;
				
				foreach (Widget w in _failurePanel.Children) {
					w.Alpha = _failurePanel.Alpha;
				}
			}
			// Fade-out runs whenever the flag is false and alpha is above zero. When the panel is
			// already at zero it does nothing.
			if(!_displayFailure && _failurePanel.Alpha > 0.0f)
			{
				_failurePanel.Alpha -= 0.1f;
				foreach (Widget w in _failurePanel.Children) {
					w.Alpha = _failurePanel.Alpha;
				}
				// Hiding happens only once alpha has reached zero or less. That keeps
				// FailureDisplayed true through the whole fade and stops further decrements.
				if(_failurePanel.Alpha <= 0.0f)
				{
					_failurePanel.Visible = false;
					foreach (Widget w in _failurePanel.Children) {
						w.Visible = false;
					}
				}
			}
			
		}
		
		/// <summary>
		/// Shows the game-over panel and asks RestartGame for the final summary of the current
		/// level set, then writes gold, best level and ranks into the labels.
		/// </summary>
		public void DisplayGameOver()
		{
			_gameOverPanel.Visible = true;
			
			// All children are re-shown first. A rank label hidden by an earlier call comes back
			// before the checks below decide again.
			foreach (Widget w in _gameOverPanel.Children) {
				w.Visible = true;
			}
			
			// RestartGame returns the summary shown on this panel.
			CreaturesAndCastles.GameRestartInfo restartInfo = CreaturesAndCastles.CreaturesAndCastlesGameSettings.RestartGame(CreaturesAndCastles.Global.Medieval?0:1);
			
			// Replaces UpdateLanguage's sample wording with the totals from restartInfo.
			_lblTotalGold.Text = string.Format("Total gold collected: {0}", restartInfo.TotalGoldCount);
			_lblBestLevel.Text = string.Format("Highest level completed: {0}", restartInfo.HighestLevelReached);
			
			
			// A rank of zero or less hides its label. A positive rank is written as text, for
			// example "Local rank: 4".
			if(restartInfo.LocalHighScorePosition <= 0)
			{
				_lblHSLocal.Visible = false;
			}
			else
			{
				_lblHSLocal.Text = string.Format("Local rank: {0}", restartInfo.LocalHighScorePosition);
			}
			// Same rule for the global rank: zero or less hides the label, and a positive value is
			// shown.
			if(restartInfo.GlobalHighScorePosition <= 0)
			{
				_lblHSGlobal.Visible = false;
			}
			else
			{
				_lblHSGlobal.Text = string.Format("Global rank: {0}", restartInfo.GlobalHighScorePosition);
			}
		}
		
		
		/// <summary>
		/// Shows or hides the restart prompt and sets Yes/No Enabled to match. The Yes handler's
		/// Enabled check therefore ignores touches while the prompt is hidden.
		/// </summary>
		private void DisplayConfirmation (bool display)
		{
			_confirmationPanel.Visible = display;
			foreach (Widget w in _confirmationPanel.Children) {
				w.Visible = display;
			}
			
			// Enabled is tied to visibility here. It is the only place after the constructor that
			// turns Yes and No on or off.
			_btnYes.Enabled = display;
			_btnNo.Enabled = display;
		}
	}
}
