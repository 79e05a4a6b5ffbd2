/*
 * Builds a settings overlay for the UI layer with one row of ten volume bars each for music and
 * for sound effects, arrow buttons that move each volume in 0.1 steps, and buttons for leaving,
 * replaying, credits and the save-select screen. The constructor first runs InitializeWidget,
 * which creates every widget, attaches it, assigns its images and then lays it out with
 * SetWidgetLayout. The constructor next fills _musicArray and _soundArray in bar order, sets the
 * arrows' enabled states from the current volumes, wires the touch handlers and calls AdjustSound
 * for both rows. Each arrow handler writes the static volume on AppMain and then calls
 * AdjustSound, which shows the first round(volume × 10) bars of that row. AdjustSound indexes the
 * arrays, so they must be filled before its first call.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace CCUI
{
	/// <summary>
	/// A UI-layer scene drawn over the game scene managed by the Director; it reads and writes the
	/// static MusicVolume and SoundVolume on AppMain and pops, pushes or replaces scenes from its
	/// button handlers.
	/// </summary>
	public class SettingsUIS : Sce.PlayStation.HighLevel.UI.Scene
	{
		/// <summary>
		/// Container for every widget except _loadingImage; it is filled in InitializeWidget and
		/// sized to the full 960x544 design area in the horizontal layout.
		/// </summary>
		Panel Panel_1;
		ImageBox _imageBackground;
		ImageBox _imageMusic;
		ImageBox _imageSound;
		Button _buttonMusicDown;
		Button _buttonSoundDown;
		Button _buttonMusicUp;
		Button _buttonSoundUp;
		/// <summary>
		/// The music bars are declared, created and attached in the order 1, 2, 10, 9 … 3, but each
		/// bar gets the image with its own number, and the constructor places them in _musicArray
		/// by number, so this order has no effect on which bars light up.
		/// </summary>
		ImageBox _imageM1;
		ImageBox _imageM2;
		ImageBox _imageM10;
		ImageBox _imageM9;
		ImageBox _imageM8;
		ImageBox _imageM7;
		ImageBox _imageM6;
		ImageBox _imageM5;
		ImageBox _imageM4;
		ImageBox _imageM3;
		ImageBox _imageS1;
		ImageBox _imageS2;
		ImageBox _imageS3;
		ImageBox _imageS4;
		ImageBox _imageS5;
		ImageBox _imageS6;
		ImageBox _imageS7;
		ImageBox _imageS8;
		ImageBox _imageS9;
		ImageBox _imageS10;
		/// <summary>
		/// Stretched label image loaded from musicvolume.png and drawn above the music row in the
		/// horizontal layout.
		/// </summary>
		ImageBox ImageBox_24;
		/// <summary>
		/// Stretched label image loaded from fxvolume.png and drawn above the sound-effects row in
		/// the horizontal layout.
		/// </summary>
		ImageBox ImageBox_25;
		Button _buttonDone;
		Button _buttonReplay;
		Button _buttonCredits;
		Button _buttonLevelSelect;
		/// <summary>
		/// Child of the root widget rather than of Panel_1, so showing or hiding it through
		/// LoadingImage does not depend on the panel; the horizontal layout hides it.
		/// </summary>
		ImageBox _loadingImage;
		
		/// <summary>
		/// Set at the end of every SetWidgetLayout call and read by onShowing and onShown.
		/// </summary>
		LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// Index i holds the sound bar numbered i + 1; AdjustSound relies on this order to light a
		/// row from the left.
		/// </summary>
		ImageBox[] _soundArray;
		/// <summary>
		/// Index i holds the music bar numbered i + 1, filled in the constructor in the same way as
		/// _soundArray.
		/// </summary>
		ImageBox[] _musicArray;
		
		/// <summary>
		/// Overload used by the constructor; it always starts in the horizontal (960x544) layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Runs in four phases: create and name the widgets, attach them to the tree, assign images
		/// and button styles, and then apply the layout and text. SetWidgetLayout needs every field
		/// created here, so it must come after the creation phase.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			Panel_1 = new Panel();
			Panel_1.Name = "Panel_1";
			_imageBackground = new ImageBox();
			_imageBackground.Name = "_imageBackground";
			_imageMusic = new ImageBox();
			_imageMusic.Name = "_imageMusic";
			_imageSound = new ImageBox();
			_imageSound.Name = "_imageSound";
			_buttonMusicDown = new Button();
			_buttonMusicDown.Name = "_buttonMusicDown";
			_buttonSoundDown = new Button();
			_buttonSoundDown.Name = "_buttonSoundDown";
			_buttonMusicUp = new Button();
			_buttonMusicUp.Name = "_buttonMusicUp";
			_buttonSoundUp = new Button();
			_buttonSoundUp.Name = "_buttonSoundUp";
			_imageM1 = new ImageBox();
			_imageM1.Name = "_imageM1";
			_imageM2 = new ImageBox();
			_imageM2.Name = "_imageM2";
			_imageM10 = new ImageBox();
			_imageM10.Name = "_imageM10";
			_imageM9 = new ImageBox();
			_imageM9.Name = "_imageM9";
			_imageM8 = new ImageBox();
			_imageM8.Name = "_imageM8";
			_imageM7 = new ImageBox();
			_imageM7.Name = "_imageM7";
			_imageM6 = new ImageBox();
			_imageM6.Name = "_imageM6";
			_imageM5 = new ImageBox();
			_imageM5.Name = "_imageM5";
			_imageM4 = new ImageBox();
			_imageM4.Name = "_imageM4";
			_imageM3 = new ImageBox();
			_imageM3.Name = "_imageM3";
			_imageS1 = new ImageBox();
			_imageS1.Name = "_imageS1";
			_imageS2 = new ImageBox();
			_imageS2.Name = "_imageS2";
			_imageS3 = new ImageBox();
			_imageS3.Name = "_imageS3";
			_imageS4 = new ImageBox();
			_imageS4.Name = "_imageS4";
			_imageS5 = new ImageBox();
			_imageS5.Name = "_imageS5";
			_imageS6 = new ImageBox();
			_imageS6.Name = "_imageS6";
			_imageS7 = new ImageBox();
			_imageS7.Name = "_imageS7";
			_imageS8 = new ImageBox();
			_imageS8.Name = "_imageS8";
			_imageS9 = new ImageBox();
			_imageS9.Name = "_imageS9";
			_imageS10 = new ImageBox();
			_imageS10.Name = "_imageS10";
			ImageBox_24 = new ImageBox();
			ImageBox_24.Name = "ImageBox_24";
			ImageBox_25 = new ImageBox();
			ImageBox_25.Name = "ImageBox_25";
			_buttonDone = new Button();
			_buttonDone.Name = "_buttonDone";
			_buttonReplay = new Button();
			_buttonReplay.Name = "_buttonReplay";
			_buttonCredits = new Button();
			_buttonCredits.Name = "_buttonCredits";
			_buttonLevelSelect = new Button();
			_buttonLevelSelect.Name = "_buttonLevelSelect";
			_loadingImage = new ImageBox();
			_loadingImage.Name = "_loadingImage";
			
			// Scene
			this.RootWidget.AddChildLast(Panel_1);
			// Added after Panel_1, so it comes later in the root's child list than the whole
			// panel.
			this.RootWidget.AddChildLast(_loadingImage);
			// The slide transition plays when this scene is pushed onto or popped off the UI scene
			// stack.
			this.Transition = new SlideTransition();
			
			// Panel_1
			Panel_1.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1f);
			// Clipping stops children placed outside the panel's rectangle from drawing beyond it.
			Panel_1.Clip = true;
			// Attached first so the wood texture comes before every other panel child and sits
			// underneath them.
			Panel_1.AddChildLast(_imageBackground);
			Panel_1.AddChildLast(_imageMusic);
			Panel_1.AddChildLast(_imageSound);
			Panel_1.AddChildLast(_buttonMusicDown);
			Panel_1.AddChildLast(_buttonSoundDown);
			Panel_1.AddChildLast(_buttonMusicUp);
			Panel_1.AddChildLast(_buttonSoundUp);
			Panel_1.AddChildLast(_imageM1);
			Panel_1.AddChildLast(_imageM2);
			Panel_1.AddChildLast(_imageM10);
			Panel_1.AddChildLast(_imageM9);
			Panel_1.AddChildLast(_imageM8);
			Panel_1.AddChildLast(_imageM7);
			Panel_1.AddChildLast(_imageM6);
			Panel_1.AddChildLast(_imageM5);
			Panel_1.AddChildLast(_imageM4);
			Panel_1.AddChildLast(_imageM3);
			Panel_1.AddChildLast(_imageS1);
			Panel_1.AddChildLast(_imageS2);
			Panel_1.AddChildLast(_imageS3);
			Panel_1.AddChildLast(_imageS4);
			Panel_1.AddChildLast(_imageS5);
			Panel_1.AddChildLast(_imageS6);
			Panel_1.AddChildLast(_imageS7);
			Panel_1.AddChildLast(_imageS8);
			Panel_1.AddChildLast(_imageS9);
			Panel_1.AddChildLast(_imageS10);
			Panel_1.AddChildLast(ImageBox_24);
			Panel_1.AddChildLast(ImageBox_25);
			Panel_1.AddChildLast(_buttonDone);
			Panel_1.AddChildLast(_buttonReplay);
			Panel_1.AddChildLast(_buttonCredits);
			Panel_1.AddChildLast(_buttonLevelSelect);
			
			// _imageBackground
			_imageBackground.Image = new ImageAsset("/Application/assets/wood-texture.jpg");
			
			// _imageMusic
			_imageMusic.Image = new ImageAsset("/Application/assets/music.png");
			// Stretch scales the icon to whatever size SetWidgetLayout gives the widget (65x65 in
			// the horizontal layout).
			_imageMusic.ImageScaleType = ImageScaleType.Stretch;
			
			// _imageSound
			_imageSound.Image = new ImageAsset("/Application/assets/sound.png");
			_imageSound.ImageScaleType = ImageScaleType.Stretch;
			
			// _buttonMusicDown
			_buttonMusicDown.IconImage = null;
			// The Custom style makes the button draw the images in CustomImage; the disabled image
			// is the one shown when the constructor or a handler sets Enabled to false at a volume
			// limit.
			_buttonMusicDown.Style = ButtonStyle.Custom;
			_buttonMusicDown.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/left.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/lefthighlight.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/leftdisabled.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _buttonSoundDown
			_buttonSoundDown.IconImage = null;
			_buttonSoundDown.Style = ButtonStyle.Custom;
			_buttonSoundDown.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/left.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/lefthighlight.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/leftdisabled.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _buttonMusicUp
			_buttonMusicUp.IconImage = null;
			_buttonMusicUp.Style = ButtonStyle.Custom;
			_buttonMusicUp.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/right.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/righthighlight.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/rightdisabled.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _buttonSoundUp
			_buttonSoundUp.IconImage = null;
			_buttonSoundUp.Style = ButtonStyle.Custom;
			_buttonSoundUp.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/right.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/righthighlight.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/rightdisabled.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// volume bars
			_imageM1.Image = new ImageAsset("/Application/assets/01.png");
			_imageM2.Image = new ImageAsset("/Application/assets/02.png");
			_imageM10.Image = new ImageAsset("/Application/assets/10.png");
			_imageM9.Image = new ImageAsset("/Application/assets/09.png");
			_imageM8.Image = new ImageAsset("/Application/assets/08.png");
			_imageM7.Image = new ImageAsset("/Application/assets/07.png");
			_imageM6.Image = new ImageAsset("/Application/assets/06.png");
			_imageM5.Image = new ImageAsset("/Application/assets/05.png");
			_imageM4.Image = new ImageAsset("/Application/assets/04.png");
			_imageM3.Image = new ImageAsset("/Application/assets/03.png");
			_imageS1.Image = new ImageAsset("/Application/assets/01.png");
			_imageS2.Image = new ImageAsset("/Application/assets/02.png");
			_imageS3.Image = new ImageAsset("/Application/assets/03.png");
			_imageS4.Image = new ImageAsset("/Application/assets/04.png");
			_imageS5.Image = new ImageAsset("/Application/assets/05.png");
			_imageS6.Image = new ImageAsset("/Application/assets/06.png");
			_imageS7.Image = new ImageAsset("/Application/assets/07.png");
			_imageS8.Image = new ImageAsset("/Application/assets/08.png");
			_imageS9.Image = new ImageAsset("/Application/assets/09.png");
			_imageS10.Image = new ImageAsset("/Application/assets/10.png");
			
			// ImageBox_24
			ImageBox_24.Image = new ImageAsset("/Application/assets/musicvolume.png");
			ImageBox_24.ImageScaleType = ImageScaleType.Stretch;
			
			// ImageBox_25
			ImageBox_25.Image = new ImageAsset("/Application/assets/fxvolume.png");
			ImageBox_25.ImageScaleType = ImageScaleType.Stretch;
			
			// _buttonDone
			_buttonDone.IconImage = null;
			_buttonDone.Style = ButtonStyle.Custom;
			_buttonDone.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/done.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/donehighlight.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _buttonReplay
			_buttonReplay.IconImage = null;
			_buttonReplay.Style = ButtonStyle.Custom;
			_buttonReplay.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/replaylevel-2x.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/levelselecthighlight.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _buttonCredits
			_buttonCredits.IconImage = new ImageAsset("/Application/assets/Credits.png");
			_buttonCredits.Style = ButtonStyle.Custom;
			_buttonCredits.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
			};
			
			// _buttonLevelSelect
			_buttonLevelSelect.IconImage = null;
			// Normal and pressed states use the same image, so this button shows no visual change
			// while pressed.
			_buttonLevelSelect.Style = ButtonStyle.Custom;
			_buttonLevelSelect.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/QuitSave.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/QuitSave.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// _loadingImage
			_loadingImage.Image = new ImageAsset("/Application/assets/loading.png");
			_loadingImage.ImageScaleType = ImageScaleType.Stretch;
			
			// Layout comes last so that every widget it positions already exists and is attached.
			SetWidgetLayout(orientation);
			
			// Has no statements, so this call changes nothing.
			UpdateLanguage();
		}
		
		/// <summary>
		/// Public, so it can be called again later to switch layouts; each call sets the design
		/// size and the position, size, anchors and visibility of every widget, and then records
		/// the orientation.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
			// Portrait layout at 544x960 design size; the default case handles every other
			// orientation value, including Horizontal.
			case LayoutOrientation.Vertical:
				this.DesignWidth = 544;
				this.DesignHeight = 960;
				
				Panel_1.SetPosition(156, 115);
				Panel_1.SetSize(100, 100);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				_imageBackground.SetPosition(301, 142);
				_imageBackground.SetSize(200, 200);
				_imageBackground.Anchors = Anchors.None;
				_imageBackground.Visible = true;
				
				_imageMusic.SetPosition(88, 35);
				_imageMusic.SetSize(200, 200);
				_imageMusic.Anchors = Anchors.None;
				_imageMusic.Visible = true;
				
				_imageSound.SetPosition(88, 35);
				_imageSound.SetSize(200, 200);
				_imageSound.Anchors = Anchors.None;
				_imageSound.Visible = true;
				
				_buttonMusicDown.SetPosition(59, 211);
				_buttonMusicDown.SetSize(214, 56);
				_buttonMusicDown.Anchors = Anchors.None;
				_buttonMusicDown.Visible = true;
				
				_buttonSoundDown.SetPosition(59, 211);
				_buttonSoundDown.SetSize(214, 56);
				_buttonSoundDown.Anchors = Anchors.None;
				_buttonSoundDown.Visible = true;
				
				_buttonMusicUp.SetPosition(59, 211);
				_buttonMusicUp.SetSize(214, 56);
				_buttonMusicUp.Anchors = Anchors.None;
				_buttonMusicUp.Visible = true;
				
				_buttonSoundUp.SetPosition(59, 211);
				_buttonSoundUp.SetSize(214, 56);
				_buttonSoundUp.Anchors = Anchors.None;
				_buttonSoundUp.Visible = true;
				
				_imageM1.SetPosition(216, 33);
				_imageM1.SetSize(200, 200);
				_imageM1.Anchors = Anchors.None;
				_imageM1.Visible = true;
				
				_imageM2.SetPosition(216, 33);
				_imageM2.SetSize(200, 200);
				_imageM2.Anchors = Anchors.None;
				_imageM2.Visible = true;
				
				_imageM10.SetPosition(216, 33);
				_imageM10.SetSize(200, 200);
				_imageM10.Anchors = Anchors.None;
				_imageM10.Visible = true;
				
				_imageM9.SetPosition(216, 33);
				_imageM9.SetSize(200, 200);
				_imageM9.Anchors = Anchors.None;
				_imageM9.Visible = true;
				
				_imageM8.SetPosition(216, 33);
				_imageM8.SetSize(200, 200);
				_imageM8.Anchors = Anchors.None;
				_imageM8.Visible = true;
				
				_imageM7.SetPosition(216, 33);
				_imageM7.SetSize(200, 200);
				_imageM7.Anchors = Anchors.None;
				_imageM7.Visible = true;
				
				_imageM6.SetPosition(216, 33);
				_imageM6.SetSize(200, 200);
				_imageM6.Anchors = Anchors.None;
				_imageM6.Visible = true;
				
				_imageM5.SetPosition(216, 33);
				_imageM5.SetSize(200, 200);
				_imageM5.Anchors = Anchors.None;
				_imageM5.Visible = true;
				
				_imageM4.SetPosition(216, 33);
				_imageM4.SetSize(200, 200);
				_imageM4.Anchors = Anchors.None;
				_imageM4.Visible = true;
				
				_imageM3.SetPosition(216, 33);
				_imageM3.SetSize(200, 200);
				_imageM3.Anchors = Anchors.None;
				_imageM3.Visible = true;
				
				_imageS1.SetPosition(216, 33);
				_imageS1.SetSize(200, 200);
				_imageS1.Anchors = Anchors.None;
				_imageS1.Visible = true;
				
				_imageS2.SetPosition(216, 33);
				_imageS2.SetSize(200, 200);
				_imageS2.Anchors = Anchors.None;
				_imageS2.Visible = true;
				
				_imageS3.SetPosition(216, 33);
				_imageS3.SetSize(200, 200);
				_imageS3.Anchors = Anchors.None;
				_imageS3.Visible = true;
				
				_imageS4.SetPosition(216, 33);
				_imageS4.SetSize(200, 200);
				_imageS4.Anchors = Anchors.None;
				_imageS4.Visible = true;
				
				_imageS5.SetPosition(216, 33);
				_imageS5.SetSize(200, 200);
				_imageS5.Anchors = Anchors.None;
				_imageS5.Visible = true;
				
				_imageS6.SetPosition(216, 33);
				_imageS6.SetSize(200, 200);
				_imageS6.Anchors = Anchors.None;
				_imageS6.Visible = true;
				
				_imageS7.SetPosition(216, 33);
				_imageS7.SetSize(200, 200);
				_imageS7.Anchors = Anchors.None;
				_imageS7.Visible = true;
				
				_imageS8.SetPosition(216, 33);
				_imageS8.SetSize(200, 200);
				_imageS8.Anchors = Anchors.None;
				_imageS8.Visible = true;
				
				_imageS9.SetPosition(216, 33);
				_imageS9.SetSize(200, 200);
				_imageS9.Anchors = Anchors.None;
				_imageS9.Visible = true;
				
				_imageS10.SetPosition(216, 33);
				_imageS10.SetSize(200, 200);
				_imageS10.Anchors = Anchors.None;
				_imageS10.Visible = true;
				
				ImageBox_24.SetPosition(218, 168);
				ImageBox_24.SetSize(200, 200);
				ImageBox_24.Anchors = Anchors.None;
				ImageBox_24.Visible = true;
				
				ImageBox_25.SetPosition(218, 168);
				ImageBox_25.SetSize(200, 200);
				ImageBox_25.Anchors = Anchors.None;
				ImageBox_25.Visible = true;
				
				_buttonDone.SetPosition(394, 448);
				_buttonDone.SetSize(214, 56);
				_buttonDone.Anchors = Anchors.None;
				_buttonDone.Visible = true;
				
				_buttonReplay.SetPosition(93, 363);
				_buttonReplay.SetSize(214, 56);
				_buttonReplay.Anchors = Anchors.None;
				_buttonReplay.Visible = true;
				
				_buttonCredits.SetPosition(8, 23);
				_buttonCredits.SetSize(214, 56);
				_buttonCredits.Anchors = Anchors.None;
				_buttonCredits.Visible = true;
				
				_buttonLevelSelect.SetPosition(93, 363);
				_buttonLevelSelect.SetSize(214, 56);
				_buttonLevelSelect.Anchors = Anchors.None;
				_buttonLevelSelect.Visible = true;
				
				_loadingImage.SetPosition(382, 213);
				_loadingImage.SetSize(200, 200);
				_loadingImage.Anchors = Anchors.None;
				_loadingImage.Visible = true;
				
				break;
				
			default:
				// Landscape layout. Each row runs from a left arrow at x 169 to a right arrow at x
				// 654, with its icon at x 281 and its bars between them; music is at y 87–88 and
				// sound at y 259.
				this.DesignWidth = 960;
				this.DesignHeight = 544;
				
				Panel_1.SetPosition(0, 0);
				Panel_1.SetSize(960, 544);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				_imageBackground.SetPosition(0, 0);
				_imageBackground.SetSize(960, 544);
				_imageBackground.Anchors = Anchors.None;
				_imageBackground.Visible = true;
				
				_imageMusic.SetPosition(281, 87);
				_imageMusic.SetSize(65, 65);
				_imageMusic.Anchors = Anchors.None;
				_imageMusic.Visible = true;
				
				_imageSound.SetPosition(281, 259);
				_imageSound.SetSize(65, 65);
				_imageSound.Anchors = Anchors.None;
				_imageSound.Visible = true;
				
				_buttonMusicDown.SetPosition(169, 87);
				_buttonMusicDown.SetSize(65, 65);
				_buttonMusicDown.Anchors = Anchors.None;
				_buttonMusicDown.Visible = true;
				
				_buttonSoundDown.SetPosition(169, 259);
				_buttonSoundDown.SetSize(65, 65);
				_buttonSoundDown.Anchors = Anchors.None;
				_buttonSoundDown.Visible = true;
				
				_buttonMusicUp.SetPosition(654, 87);
				_buttonMusicUp.SetSize(65, 65);
				_buttonMusicUp.Anchors = Anchors.None;
				_buttonMusicUp.Visible = true;
				
				_buttonSoundUp.SetPosition(654, 259);
				_buttonSoundUp.SetSize(65, 65);
				_buttonSoundUp.Anchors = Anchors.None;
				_buttonSoundUp.Visible = true;
				
				// Music bars are 21 wide and start about 21–22 pixels apart: bar 1 is at x 378 and
				// bar 10 at x 570, so the row ends at x 591.
				_imageM1.SetPosition(378, 88);
				_imageM1.SetSize(21, 64);
				_imageM1.Anchors = Anchors.None;
				_imageM1.Visible = true;
				
				_imageM2.SetPosition(400, 88);
				_imageM2.SetSize(21, 64);
				_imageM2.Anchors = Anchors.None;
				_imageM2.Visible = true;
				
				_imageM10.SetPosition(570, 88);
				_imageM10.SetSize(21, 64);
				_imageM10.Anchors = Anchors.None;
				_imageM10.Visible = true;
				
				_imageM9.SetPosition(549, 88);
				_imageM9.SetSize(21, 64);
				_imageM9.Anchors = Anchors.None;
				_imageM9.Visible = true;
				
				_imageM8.SetPosition(528, 88);
				_imageM8.SetSize(21, 64);
				_imageM8.Anchors = Anchors.None;
				_imageM8.Visible = true;
				
				_imageM7.SetPosition(506, 88);
				_imageM7.SetSize(21, 64);
				_imageM7.Anchors = Anchors.None;
				_imageM7.Visible = true;
				
				_imageM6.SetPosition(485, 88);
				_imageM6.SetSize(21, 64);
				_imageM6.Anchors = Anchors.None;
				_imageM6.Visible = true;
				
				_imageM5.SetPosition(464, 88);
				_imageM5.SetSize(21, 64);
				_imageM5.Anchors = Anchors.None;
				_imageM5.Visible = true;
				
				_imageM4.SetPosition(442, 88);
				_imageM4.SetSize(21, 64);
				_imageM4.Anchors = Anchors.None;
				_imageM4.Visible = true;
				
				_imageM3.SetPosition(421, 88);
				_imageM3.SetSize(21, 64);
				_imageM3.Anchors = Anchors.None;
				_imageM3.Visible = true;
				
				// Sound bars are 20 wide and start at x 391, mostly 20 apart, with one 21-pixel
				// gap between bars 5 and 6, so bar 10 sits at x 572.
				_imageS1.SetPosition(391, 259);
				_imageS1.SetSize(20, 64);
				_imageS1.Anchors = Anchors.None;
				_imageS1.Visible = true;
				
				_imageS2.SetPosition(411, 259);
				_imageS2.SetSize(20, 64);
				_imageS2.Anchors = Anchors.None;
				_imageS2.Visible = true;
				
				_imageS3.SetPosition(431, 259);
				_imageS3.SetSize(20, 64);
				_imageS3.Anchors = Anchors.None;
				_imageS3.Visible = true;
				
				_imageS4.SetPosition(451, 259);
				_imageS4.SetSize(20, 64);
				_imageS4.Anchors = Anchors.None;
				_imageS4.Visible = true;
				
				_imageS5.SetPosition(471, 259);
				_imageS5.SetSize(20, 64);
				_imageS5.Anchors = Anchors.None;
				_imageS5.Visible = true;
				
				_imageS6.SetPosition(492, 259);
				_imageS6.SetSize(20, 64);
				_imageS6.Anchors = Anchors.None;
				_imageS6.Visible = true;
				
				_imageS7.SetPosition(512, 259);
				_imageS7.SetSize(20, 64);
				_imageS7.Anchors = Anchors.None;
				_imageS7.Visible = true;
				
				_imageS8.SetPosition(532, 259);
				_imageS8.SetSize(20, 64);
				_imageS8.Anchors = Anchors.None;
				_imageS8.Visible = true;
				
				_imageS9.SetPosition(552, 259);
				_imageS9.SetSize(20, 64);
				_imageS9.Anchors = Anchors.None;
				_imageS9.Visible = true;
				
				_imageS10.SetPosition(572, 259);
				_imageS10.SetSize(20, 64);
				_imageS10.Anchors = Anchors.None;
				_imageS10.Visible = true;
				
				ImageBox_24.SetPosition(365, 0);
				ImageBox_24.SetSize(233, 64);
				ImageBox_24.Anchors = Anchors.None;
				ImageBox_24.Visible = true;
				
				ImageBox_25.SetPosition(335, 181);
				ImageBox_25.SetSize(290, 64);
				ImageBox_25.Anchors = Anchors.None;
				ImageBox_25.Visible = true;
				
				_buttonDone.SetPosition(448, 458);
				_buttonDone.SetSize(80, 40);
				_buttonDone.Anchors = Anchors.None;
				_buttonDone.Visible = true;
				
				_buttonReplay.SetPosition(158, 419);
				_buttonReplay.SetSize(207, 37);
				_buttonReplay.Anchors = Anchors.None;
				_buttonReplay.Visible = true;
				
				_buttonCredits.SetPosition(775, 498);
				_buttonCredits.SetSize(214, 56);
				_buttonCredits.Anchors = Anchors.None;
				_buttonCredits.Visible = true;
				
				_buttonLevelSelect.SetPosition(607, 419);
				_buttonLevelSelect.SetSize(168, 35);
				_buttonLevelSelect.Anchors = Anchors.None;
				_buttonLevelSelect.Visible = true;
				
				_loadingImage.SetPosition(77, 192);
				_loadingImage.SetSize(800, 156);
				_loadingImage.Anchors = Anchors.None;
				// The only widget left hidden by this layout; other code can show it through the
				// LoadingImage property.
				_loadingImage.Visible = false;
				
				break;
			}
			// Recorded after the switch, so it holds the last layout actually applied.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Public and called at the end of InitializeWidget; its body is empty.
		/// </summary>
		public void UpdateLanguage()
		{
		}
		
		/// <summary>
		/// Switches on the stored orientation, but both branches are empty, so it does nothing.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Same shape as onShowing: both branches are empty.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Exposes the root-level loading image so code outside this class can change it, for
		/// example its Visible flag.
		/// </summary>
		public ImageBox LoadingImage
		{
			get { return _loadingImage; }
		}
		
		/// <summary>
		/// When displayButtons is false, the Replay and save-select buttons are hidden and
		/// disabled, leaving only Done, Credits and the volume controls.
		/// </summary>
		public SettingsUIS (bool displayButtons)
		{		
			// Initialize widgets
			InitializeWidget ();
				
			// Both arrays are filled in ascending bar order before the first AdjustSound call at
			// the end of the constructor, which would fail on null entries otherwise.
			_soundArray = new ImageBox[10];
			_musicArray = new ImageBox[10];
			
			_soundArray[0] = _imageS1;	
			_soundArray[1] = _imageS2;	
			_soundArray[2] = _imageS3;
			_soundArray[3] = _imageS4;
			_soundArray[4] = _imageS5;
			_soundArray[5] = _imageS6;
			_soundArray[6] = _imageS7;
			_soundArray[7] = _imageS8;
			_soundArray[8] = _imageS9;
			_soundArray[9] = _imageS10;
			
			_musicArray[0] = _imageM1;	
			_musicArray[1] = _imageM2;	
			_musicArray[2] = _imageM3;
			_musicArray[3] = _imageM4;
			_musicArray[4] = _imageM5;
			_musicArray[5] = _imageM6;
			_musicArray[6] = _imageM7;
			_musicArray[7] = _imageM8;
			_musicArray[8] = _imageM9;
			_musicArray[9] = _imageM10;
			
			// An up arrow starts enabled only below 1 and a down arrow only above 0. For example,
			// with MusicVolume at 1.0 music-up starts disabled and music-down enabled; at 0.5 both
			// are enabled.
			_buttonMusicUp.Enabled = CreaturesAndCastles.AppMain.MusicVolume < 1f;
			_buttonMusicDown.Enabled = CreaturesAndCastles.AppMain.MusicVolume > 0f;
			
			_buttonSoundUp.Enabled = CreaturesAndCastles.AppMain.SoundVolume < 1f;
			_buttonSoundDown.Enabled = CreaturesAndCastles.AppMain.SoundVolume > 0f;
			
			// Hides and disables both buttons, so neither one is shown in this case.
			if(!displayButtons)
			{
				_buttonLevelSelect.Visible = false;
				_buttonLevelSelect.Enabled = false;
				
				_buttonReplay.Visible = false;
				_buttonReplay.Enabled = false;
			}
			
			// Closing removes this UI scene first, so the game scene underneath is the one checked
			// and resumed. Like every button here it acts on the first frame of a touch only, as
			// the event comes on each frame that the touch lasts.
			_buttonDone.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				UISystem.PopScene();
				
				// Compares exact runtime types, so only an InGameScene itself, not a subclass,
				// gets its previous level state restored and IgnoreTouch set.
				if(Director.Instance.CurrentScene.GetType() == typeof(CreaturesAndCastles.InGameScene))
				{
					CreaturesAndCastles.InGameScene inGameScene = Director.Instance.CurrentScene as CreaturesAndCastles.InGameScene;
					
					inGameScene.CurrentLevelState = inGameScene.PreviousLevelState;
					inGameScene.IgnoreTouch = true;
				}
			};
			
			// Builds a fresh InGameScene and hands it to the Director in place of the current game
			// scene, which is discarded.
			_buttonReplay.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				Director.Instance.ReplaceScene(new CreaturesAndCastles.InGameScene());
			};
			
			// Credits goes on top of this scene on the UI stack, so popping the credits scene
			// returns here.
			_buttonCredits.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				UISystem.PushScene(new CreditsUIS());
			};
			
			// Pops this UI scene first and then replaces the game scene with a new save-select
			// scene.
			_buttonLevelSelect.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				UISystem.PopScene();
				Director.Instance.ReplaceScene(new CreaturesAndCastles.SaveSelectScene());
			};
			
			
			// The same pattern is used by all four arrows: act only on the first frame of a touch,
			// change the volume only if this button is enabled, always re-enable the opposite
			// arrow, and disable this arrow once its limit is reached.
			_buttonMusicDown.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count == 0)
			 	{
					// If the button is already disabled, the volume is left alone, but the up
					// arrow is still enabled below. Because the volume is then at or below 0,
					// enabling up is correct.
					if(_buttonMusicDown.Enabled)
					{
						// Rounding to one decimal stops float error from building up over repeated
						// 0.1 steps, so the value lands on 0.0 exactly and the <= 0 check and
						// AdjustSound's bar count match. For example, 0.3 minus 0.1 gives 0.2, and
						// AdjustSound then shows 2 bars.
						CreaturesAndCastles.AppMain.MusicVolume = (float)System.Math.Round(CreaturesAndCastles.AppMain.MusicVolume - 0.1f, 1);
						AdjustSound(true);
					}
					
					_buttonMusicUp.Enabled = true;
					
					// For example, going from 0.1 to 0.0 disables this arrow, and AdjustSound has
					// already hidden every music bar.
					if(CreaturesAndCastles.AppMain.MusicVolume <= 0f)
					{
						_buttonMusicDown.Enabled = false;
					}
				}
			};
			
			// Mirror of music-down. For example, going from 0.9 to 1.0 lights all ten bars and
			// then disables this arrow.
			_buttonMusicUp.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count == 0)
			 	{
					if(_buttonMusicUp.Enabled)
					{
						// Rounding keeps the volume on exact tenths, so the value reaches 1.0 and
						// the >= 1 check below can fire.
						CreaturesAndCastles.AppMain.MusicVolume = (float)System.Math.Round(CreaturesAndCastles.AppMain.MusicVolume + 0.1f, 1);
						AdjustSound(true);
					}
					
					_buttonMusicDown.Enabled = true;
					
					if(CreaturesAndCastles.AppMain.MusicVolume >= 1f)
					{
						_buttonMusicUp.Enabled = false;
					}
				}
			};	
			
			// Same pattern as music-down, applied to SoundVolume and the sound row
			// (AdjustSound(false)).
			_buttonSoundDown.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count == 0)
			 	{
					if(_buttonSoundDown.Enabled)
					{
						// For example, going from 0.6 to 0.5 leaves 5 sound bars lit.
						CreaturesAndCastles.AppMain.SoundVolume = (float)System.Math.Round(CreaturesAndCastles.AppMain.SoundVolume - 0.1f, 1);
						AdjustSound(false);
					}
					
					_buttonSoundUp.Enabled = true;
					
					if(CreaturesAndCastles.AppMain.SoundVolume <= 0f)
					{
						_buttonSoundDown.Enabled = false;
					}
				}
			};
			
			// Same pattern as music-up, applied to SoundVolume; it disables itself once the value
			// reaches 1.0.
			_buttonSoundUp.TouchEventReceived += (object sender, TouchEventArgs e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count == 0)
			 	{
					if(_buttonSoundUp.Enabled)
					{
						// Rounding keeps the value on exact tenths, so 0.9 plus 0.1 becomes 1.0
						// and the arrow disables.
						CreaturesAndCastles.AppMain.SoundVolume = (float)System.Math.Round(CreaturesAndCastles.AppMain.SoundVolume + 0.1f, 1);
						AdjustSound(false);
					}
					
					_buttonSoundDown.Enabled = true;
					
					if(CreaturesAndCastles.AppMain.SoundVolume >= 1f)
					{
						_buttonSoundUp.Enabled = false;
					}
				}
			};
			
			// Shows the starting level of each row once the arrays exist; after this, only the
			// arrow handlers call AdjustSound.
			AdjustSound(true);
			AdjustSound(false);
		}
			
		
		/// <summary>
		/// Lights the first round(volume × 10) bars of one row and hides the rest: true selects
		/// music, false selects sound. It expects a volume between 0 and 1, so that the count stays
		/// in the range 0 to 10 and the indexes stay inside the ten-element arrays.
		/// </summary>
		void AdjustSound(bool music)
		{
			int slideVolume;	
			int i;
			
			if(music)
			{
				// For example, a MusicVolume of 0.7 gives 7, so indexes 0–6 (bars 1–7) become
				// visible and indexes 7–9 are hidden.
				slideVolume = (int)System.Math.Round(CreaturesAndCastles.AppMain.MusicVolume*10f);
				
				for(i = 0; i < slideVolume; i++)
				{
					_musicArray[i].Visible = true;
				}
				
				// Starts where the first loop stopped, so every bar is set on each call no matter
				// what was shown before.
				for(i = slideVolume; i < 10; i++)
				{
					_musicArray[i].Visible = false;
				}
				
				if(slideVolume == 0)
					_musicArray[0].Visible = false;
			}
			else
			{
				// Same count as for music, taken from SoundVolume. For example, 0.3 gives 3, so
				// sound bars 1–3 are shown and 4–10 are hidden.
				slideVolume = (int)System.Math.Round(CreaturesAndCastles.AppMain.SoundVolume*10f);
				
				for(i = 0; i < slideVolume; i++)
				{
					_soundArray[i].Visible = true;
				}
				
				// Hides from the count up to bar 10; when the count is 10 this loop does not run,
				// and all ten sound bars stay visible.
				for(i = slideVolume; i < 10; i++)
				{
					_soundArray[i].Visible = false;
				}
				
				if(slideVolume == 0)
					_soundArray[0].Visible = false;
			}
		}
	}
}
