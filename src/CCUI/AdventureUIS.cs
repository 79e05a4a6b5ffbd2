/*
 * Declares and builds the widget tree for AdventureUIS. InitializeWidget runs in a fixed order: it
 * creates each widget, attaches them to the root or to Panel_1, assigns images and button styles,
 * then calls SetWidgetLayout and UpdateLanguage. The parameterless overload, which the constructor
 * in the other partial uses, picks the horizontal layout. SetWidgetLayout positions every widget
 * for a 960x544 or 544x960 design area and records the orientation in _currentLayoutOrientation,
 * which the onShowing and onShown handlers switch on. Every widget field stays null until
 * InitializeWidget has run.
 */
namespace CCUI
{
	using System;
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Environment;
	using Sce.PlayStation.Core.Input;
	using Sce.PlayStation.HighLevel.GameEngine2D;
	using Sce.PlayStation.HighLevel.GameEngine2D.Base;
	using Sce.PlayStation.HighLevel.UI;

	public partial class AdventureUIS : global::Sce.PlayStation.HighLevel.UI.Scene
	{
		/// <summary>
		/// Full-screen container for every widget except _buttonSettings; its Clip setting hides
		/// any child area outside its bounds.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Panel Panel_1;
		
		/// <summary>
		/// Starts with title-back.jpg; the constructor may later replace the image.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.ImageBox _imageBackground;
		
		private Sce.PlayStation.HighLevel.UI.ImageBox _imageChoose;
		
		private Sce.PlayStation.HighLevel.UI.Button _buttonMedieval;
		
		private Sce.PlayStation.HighLevel.UI.ImageBox _imageMedievalName;
		
		/// <summary>
		/// The constructor hides one of this pair according to Global.MalePlayer.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button _buttonMale;
		
		private Sce.PlayStation.HighLevel.UI.Button _buttonDarkCastle;
		
		private Sce.PlayStation.HighLevel.UI.Button _buttonFemale;
		
		private Sce.PlayStation.HighLevel.UI.ImageBox _imageDarkCastleName;
		
		private Sce.PlayStation.HighLevel.UI.Button _buttonBack;
		
		private Sce.PlayStation.HighLevel.UI.Button _buttonSettings;
		
		/// <summary>
		/// Written at the end of SetWidgetLayout and read by onShowing and onShown.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;

				
		private void InitializeWidget()
		{
			// Horizontal reaches the default branch of SetWidgetLayout, giving the 960x544 layout.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
				
		private void InitializeWidget(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			// Instantiate all widgets
			this.Panel_1 = new global::Sce.PlayStation.HighLevel.UI.Panel();
			this.Panel_1.Name = "Panel_1";
			this._imageBackground = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this._imageBackground.Name = "_imageBackground";
			this._imageChoose = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this._imageChoose.Name = "_imageChoose";
			this._buttonMedieval = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonMedieval.Name = "_buttonMedieval";
			this._imageMedievalName = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this._imageMedievalName.Name = "_imageMedievalName";
			this._buttonMale = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonMale.Name = "_buttonMale";
			this._buttonDarkCastle = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonDarkCastle.Name = "_buttonDarkCastle";
			this._buttonFemale = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonFemale.Name = "_buttonFemale";
			this._imageDarkCastleName = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this._imageDarkCastleName.Name = "_imageDarkCastleName";
			this._buttonBack = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonBack.Name = "_buttonBack";
			this._buttonSettings = new global::Sce.PlayStation.HighLevel.UI.Button();
			this._buttonSettings.Name = "_buttonSettings";
			// _buttonSettings is attached to RootWidget after Panel_1 rather than inside it, so
			// Panel_1's clipping never applies to it.
			this.RootWidget.AddChildLast(this.Panel_1);
			this.RootWidget.AddChildLast(this._buttonSettings);
			// Construct the scene
			base.Transition = new global::Sce.PlayStation.HighLevel.UI.CrossFadeTransition();
			// Gray shows wherever no child covers the panel.
			this.Panel_1.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 1.0f);
			// With clipping on, horizontal children that stick out are trimmed: _buttonMedieval at
			// x = -13 loses 13 px on the left, and _buttonDarkCastle at 493 + 480 = 973 loses 13
			// px past 960.
			this.Panel_1.Clip = true;
			// The background is added first, so the widgets added after it come later in the
			// panel's child order.
			this.Panel_1.AddChildLast(this._imageBackground);
			this.Panel_1.AddChildLast(this._imageChoose);
			this.Panel_1.AddChildLast(this._buttonMedieval);
			this.Panel_1.AddChildLast(this._imageMedievalName);
			this.Panel_1.AddChildLast(this._buttonMale);
			this.Panel_1.AddChildLast(this._buttonDarkCastle);
			this.Panel_1.AddChildLast(this._buttonFemale);
			this.Panel_1.AddChildLast(this._imageDarkCastleName);
			// Added after _buttonMale, whose horizontal bounds (0..220, 244..544) contain the back
			// button's corner area.
			this.Panel_1.AddChildLast(this._buttonBack);
			
			// Set properties
			this._imageBackground.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/title-back.jpg");
			this._imageChoose.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/chooseyouradventure.png");
			// Stretch scales the image to the widget's size, which is 525x52 in the horizontal
			// layout.
			this._imageChoose.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			this._buttonMedieval.IconImage = null;
			// Custom style draws the CustomImage backgrounds below instead of the built-in button
			// look.
			this._buttonMedieval.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonMedieval.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				// The normal and pressed images are the same here, so the button does not change
				// appearance when pressed; Back and Settings use separate highlight images.
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/medieval.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/medieval.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			this._imageMedievalName.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/medievaltitle.png");
			this._imageMedievalName.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			this._buttonMale.IconImage = null;
			this._buttonMale.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonMale.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/male.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/male.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(42, 27, 42, 27)
			};
			this._buttonDarkCastle.IconImage = null;
			this._buttonDarkCastle.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonDarkCastle.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/darkcastle.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/darkcastle.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			this._buttonFemale.IconImage = null;
			this._buttonFemale.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonFemale.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/female.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/female.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(42, 27, 42, 27)
			};
			this._imageDarkCastleName.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/darkcastletitle.png");
			this._imageDarkCastleName.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			this._buttonBack.IconImage = null;
			this._buttonBack.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonBack.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/backhighlight.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			this._buttonSettings.IconImage = null;
			this._buttonSettings.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this._buttonSettings.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings ()
			{
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/tools.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/toolshighlight.png"),
				BackgroundDisabledImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/toolsdisabled.png"),
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			
			// Layout widgets
			SetWidgetLayout(orientation);
			
			// Localization
			UpdateLanguage();
		}
		
		/// <summary>
		/// Sets the design size, then gives every widget a position, a size, Anchors.None and
		/// Visible = true. Calling it again therefore makes both gender buttons visible, undoing
		/// the constructor's choice.
		/// </summary>
		public void SetWidgetLayout(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) {
		switch (orientation) {
		// Portrait layout on a 544x960 design area.
		case LayoutOrientation.Vertical:
			base.DesignWidth = 544.000f;
			base.DesignHeight = 960.000f;
			
			// Vertical coordinates place several widgets outside the 544-wide design area, such as
			// _buttonDarkCastle at x = 649 and _buttonFemale at x = 746.
			this.Panel_1.SetPosition(329.000f, 122.000f);
			this.Panel_1.SetSize(100.000f, 100.000f);
			this.Panel_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this.Panel_1.Visible = true;
			
			this._imageBackground.SetPosition(330.000f, 78.000f);
			this._imageBackground.SetSize(200.000f, 200.000f);
			this._imageBackground.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageBackground.Visible = true;
			
			this._imageChoose.SetPosition(374.000f, 344.000f);
			this._imageChoose.SetSize(200.000f, 200.000f);
			this._imageChoose.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageChoose.Visible = true;
			
			this._buttonMedieval.SetPosition(58.000f, 136.000f);
			this._buttonMedieval.SetSize(214.000f, 56.000f);
			this._buttonMedieval.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonMedieval.Visible = true;
			
			this._imageMedievalName.SetPosition(31.000f, 19.000f);
			this._imageMedievalName.SetSize(200.000f, 200.000f);
			this._imageMedievalName.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageMedievalName.Visible = true;
			
			this._buttonMale.SetPosition(-36.000f, 324.000f);
			this._buttonMale.SetSize(214.000f, 56.000f);
			this._buttonMale.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonMale.Visible = true;
			
			this._buttonDarkCastle.SetPosition(649.000f, 148.000f);
			this._buttonDarkCastle.SetSize(214.000f, 56.000f);
			this._buttonDarkCastle.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonDarkCastle.Visible = true;
			
			this._buttonFemale.SetPosition(746.000f, 220.000f);
			this._buttonFemale.SetSize(214.000f, 56.000f);
			this._buttonFemale.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonFemale.Visible = true;
			
			this._imageDarkCastleName.SetPosition(615.000f, 0.000f);
			this._imageDarkCastleName.SetSize(200.000f, 200.000f);
			this._imageDarkCastleName.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageDarkCastleName.Visible = true;
			
			this._buttonBack.SetPosition(-6.000f, 455.000f);
			this._buttonBack.SetSize(214.000f, 56.000f);
			this._buttonBack.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonBack.Visible = true;
			
			this._buttonSettings.SetPosition(727.000f, 45.000f);
			this._buttonSettings.SetSize(214.000f, 56.000f);
			this._buttonSettings.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonSettings.Visible = true;
			
			break;
		// Covers Horizontal and any other non-Vertical value, using a 960x544 landscape design.
		default:
			base.DesignWidth = 960.000f;
			base.DesignHeight = 544.000f;
			
			this.Panel_1.SetPosition(0f, 0f);
			this.Panel_1.SetSize(960f, 544f);
			this.Panel_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this.Panel_1.Visible = true;
			
			// The background exactly fills the design area, so the panel's gray shows only if the
			// image fails to cover it.
			this._imageBackground.SetPosition(0f, 0f);
			this._imageBackground.SetSize(960f, 544f);
			this._imageBackground.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageBackground.Visible = true;
			
			// Centered horizontally: 220 + 525 / 2 = 482.5, near the midline at 480. It spans x
			// 220..745, between the male button (ending at 220) and the female button (starting at
			// 765).
			this._imageChoose.SetPosition(220f, 406f);
			this._imageChoose.SetSize(525f, 52f);
			this._imageChoose.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageChoose.Visible = true;
			
			// The Medieval button takes the top-left area, x -13..467 and y 0..360.
			this._buttonMedieval.SetPosition(-13f, 0f);
			this._buttonMedieval.SetSize(480f, 360f);
			this._buttonMedieval.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonMedieval.Visible = true;
			
			this._imageMedievalName.SetPosition(139f, 33f);
			this._imageMedievalName.SetSize(174f, 70f);
			this._imageMedievalName.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageMedievalName.Visible = true;
			
			// Spans y 244..544, overlapping the bottom 116 px of the Medieval button's area
			// (244..360).
			this._buttonMale.SetPosition(0f, 244f);
			this._buttonMale.SetSize(220f, 300f);
			this._buttonMale.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonMale.Visible = true;
			
			// Spans x 493..973, leaving a 26 px strip (467..493) between the two castle buttons
			// that neither covers.
			this._buttonDarkCastle.SetPosition(493f, 0f);
			this._buttonDarkCastle.SetSize(480f, 360f);
			this._buttonDarkCastle.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonDarkCastle.Visible = true;
			
			// Reaches the bottom-right corner exactly (765 + 195 = 960, 213 + 331 = 544) and
			// overlaps the Dark Castle button in y 213..360.
			this._buttonFemale.SetPosition(765f, 213f);
			this._buttonFemale.SetSize(195f, 331f);
			this._buttonFemale.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonFemale.Visible = true;
			
			this._imageDarkCastleName.SetPosition(645f, 39f);
			this._imageDarkCastleName.SetSize(176f, 64f);
			this._imageDarkCastleName.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._imageDarkCastleName.Visible = true;
			
			// Sits in the bottom-left corner: 490 + 54 = 544.
			this._buttonBack.SetPosition(0f, 490f);
			this._buttonBack.SetSize(89f, 54f);
			this._buttonBack.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonBack.Visible = true;
			
			// Top-right corner, ending at x 958, 2 px short of the right edge.
			this._buttonSettings.SetPosition(905f, 0f);
			this._buttonSettings.SetSize(53f, 53f);
			this._buttonSettings.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			this._buttonSettings.Visible = true;
			
			break;
		}
		// Recorded after either branch, so the show handlers always see the most recent layout.
		_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Called last by InitializeWidget; its body sets nothing.
		/// </summary>
		public void UpdateLanguage() {
		}
		
		private void onShowing(object sender, EventArgs e)
		{
			// Branches on the orientation stored by SetWidgetLayout; both branches exit without
			// further work.
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			// Same orientation switch as onShowing; neither branch performs any action.
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}
	}
}
