/*
 * Builds the character select screen's widget tree in code and lays it out for one of two
 * orientations. InitializeWidget creates every widget, attaches them under Panel_1 on the scene's
 * root, hooks the Showing and Shown handlers, loads the images and button skins, then calls
 * SetWidgetLayout. SetWidgetLayout sets the design size and each widget's position, size, anchors
 * and visibility, then stores the orientation in _currentLayoutOrientation, which the show
 * handlers read to pick a branch. The widget fields stay null until InitializeWidget runs, so it
 * has to come before any code that touches them.
 */
namespace CCUI
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.HighLevel.UI;

	public partial class CharacterSelectUIS : Scene
	{
		private Panel Panel_1;
		private ImageBox _imageBackground;
		private ImageBox _imageTitle;
		private ImageBox ImageBox_1;
		private ImageBox _imageChoose;
		private Button _buttonFemale;
		private Button _buttonMale;
		private Button _buttonSettings;
		private Button _btnGirlArrow;
		private Button _btnBoyArrow;
		
		/// <summary>
		/// The constructor calls this entry point, which always asks for the horizontal layout;
		/// SetWidgetLayout handles that in its default branch.
		/// </summary>
		private void InitializeWidget()
		{
            this.InitializeWidget(LayoutOrientation.Horizontal);
		}  
		
        private void InitializeWidget (LayoutOrientation orientation)
        {
			// Construct all of the Widgets first
			this.Panel_1 = new Panel();
			this.Panel_1.Name = "Panel_1";
			this._imageBackground = new ImageBox();
			this._imageBackground.Name = "_imageBackground";
			this._imageTitle = new ImageBox();
			this._imageTitle.Name = "_imageTitle";
			this.ImageBox_1 = new ImageBox();
			this.ImageBox_1.Name = "ImageBox_1";
			this._imageChoose = new ImageBox();
			this._imageChoose.Name = "_imageChoose";
			this._buttonFemale = new Button();
			this._buttonFemale.Name = "_buttonFemale";
			this._buttonMale = new Button();
			this._buttonMale.Name = "_buttonMale";
			this._buttonSettings = new Button();
			this._buttonSettings.Name = "_buttonSettings";
			this._btnGirlArrow = new Button();
			this._btnGirlArrow.Name = "_btnGirlArrow";
			this._btnBoyArrow = new Button();
			this._btnBoyArrow.Name = "_btnBoyArrow";
			
			// Build the widget tree
			this.RootWidget.AddChildLast(this.Panel_1);
			// The Showing and Shown handlers are wired here, so they run whenever the scene is
			// shown and need no other registration.
			this.Transition = new CrossFadeTransition();
			this.Showing += this.onShowing;
			this.Shown += this.onShown;
			// Widgets are appended in this order, so the full-screen background comes first in
			// Panel_1's child list, ahead of the images and buttons placed over it.
			this.Panel_1.AddChildLast(this._imageBackground);
			this.Panel_1.AddChildLast(this._imageTitle);
			this.Panel_1.AddChildLast(this.ImageBox_1);
			this.Panel_1.AddChildLast(this._imageChoose);
			this.Panel_1.AddChildLast(this._buttonFemale);
			this.Panel_1.AddChildLast(this._buttonMale);
			this.Panel_1.AddChildLast(this._buttonSettings);
			this.Panel_1.AddChildLast(this._btnGirlArrow);
			this.Panel_1.AddChildLast(this._btnBoyArrow);
			
			// Setup properties on the Widgets
			this.Panel_1.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 1f);
			this.Panel_1.Clip = true;
			// The constructor may replace this background with title-back1.jpg right after
			// InitializeWidget returns.
			this._imageBackground.Image = new ImageAsset("/Application/assets/title-back.jpg");
			this._imageTitle.Image = new ImageAsset("/Application/assets/title.png");
			this.ImageBox_1.Image = new ImageAsset("/Application/assets/VX.png");
			this._imageChoose.Image = new ImageAsset("/Application/assets/chooseyourhero.png");
			// With ButtonStyle.Custom the button is drawn from CustomImage: the normal image at
			// rest and the glow image while pressed. Neither hero button sets a disabled image.
			this._buttonFemale.IconImage = null;
			this._buttonFemale.Style = ButtonStyle.Custom;
			this._buttonFemale.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset("/Application/assets/female.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/FemaleGlow.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
			};
			// The nonzero nine-patch margins keep fixed border bands of the hero images
			// unstretched while the rest scales to the button size. The other three buttons use
			// zero margins, so their images scale as a whole.
			this._buttonMale.IconImage = null;
			this._buttonMale.Style = ButtonStyle.Custom;
			this._buttonMale.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset("/Application/assets/male.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/MaleGlow.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
			};
			this._buttonSettings.IconImage = null;
			this._buttonSettings.Style = ButtonStyle.Custom;
			this._buttonSettings.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset("/Application/assets/tools.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/toolshighlight.png"),
				BackgroundDisabledImage = new ImageAsset("/Application/assets/toolsdisabled.png"),
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};
			// Each arrow uses its one asset as both icon and normal background and sets no pressed
			// image. Its Alpha is later driven by the ArrowAlpha property.
			this._btnGirlArrow.IconImage = new ImageAsset("/Application/assets/girlarrow.png");
			this._btnGirlArrow.Style = ButtonStyle.Custom;
			this._btnGirlArrow.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset("/Application/assets/girlarrow.png"),
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};
			this._btnBoyArrow.IconImage = new ImageAsset("/Application/assets/boyarrow.png");
			this._btnBoyArrow.Style = ButtonStyle.Custom;
			this._btnBoyArrow.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset("/Application/assets/boyarrow.png"),
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
			};
			this.SetWidgetLayout(orientation);
			this.UpdateLanguage();
		}
		
		/// <summary>
		/// Any orientation other than Vertical falls through to the 960 by 544 landscape layout.
		/// Each call sets Visible = true on every widget, so calling this again undoes the hiding
		/// done in onShowing.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
				this.DesignWidth = 544f;
				this.DesignHeight = 960f;
				this.Panel_1.SetPosition(179f, 188f);
				this.Panel_1.SetSize(100f, 100f);
				this.Panel_1.Anchors = Anchors.None;
				this.Panel_1.Visible = true;
				this._imageBackground.SetPosition(332f, 172f);
				this._imageBackground.SetSize(200f, 200f);
				this._imageBackground.Anchors = Anchors.None;
				this._imageBackground.Visible = true;
				this._imageTitle.SetPosition(380f, 208f);
				this._imageTitle.SetSize(200f, 200f);
				this._imageTitle.Anchors = Anchors.None;
				this._imageTitle.Visible = true;
				this.ImageBox_1.SetPosition(423f, 106f);
				this.ImageBox_1.SetSize(200f, 200f);
				this.ImageBox_1.Anchors = Anchors.None;
				this.ImageBox_1.Visible = true;
				this._imageChoose.SetPosition(387f, 410f);
				this._imageChoose.SetSize(200f, 200f);
				this._imageChoose.Anchors = Anchors.None;
				this._imageChoose.Visible = true;
				this._buttonFemale.SetPosition(746f, 220f);
				this._buttonFemale.SetSize(214f, 56f);
				this._buttonFemale.Anchors = Anchors.None;
				this._buttonFemale.Visible = true;
				this._buttonMale.SetPosition(-36f, 324f);
				this._buttonMale.SetSize(214f, 56f);
				this._buttonMale.Anchors = Anchors.None;
				this._buttonMale.Visible = true;
				this._buttonSettings.SetPosition(727f, 45f);
				this._buttonSettings.SetSize(214f, 56f);
				this._buttonSettings.Anchors = Anchors.None;
				this._buttonSettings.Visible = true;
				this._btnGirlArrow.SetPosition(170f, 454f);
				this._btnGirlArrow.SetSize(214f, 56f);
				this._btnGirlArrow.Anchors = Anchors.None;
				this._btnGirlArrow.Visible = true;
				this._btnBoyArrow.SetPosition(170f, 454f);
				this._btnBoyArrow.SetSize(214f, 56f);
				this._btnBoyArrow.Anchors = Anchors.None;
				this._btnBoyArrow.Visible = true;
				break;
			default:
				this.DesignWidth = 960f;
				this.DesignHeight = 544f;
				this.Panel_1.SetPosition(0f, 0f);
				this.Panel_1.SetSize(960f, 544f);
				this.Panel_1.Anchors = Anchors.None;
				this.Panel_1.Visible = true;
				this._imageBackground.SetPosition(0f, 0f);
				this._imageBackground.SetSize(960f, 544f);
				this._imageBackground.Anchors = Anchors.None;
				this._imageBackground.Visible = true;
				this._imageTitle.SetPosition(323f, 211f);
				this._imageTitle.SetSize(372f, 239f);
				this._imageTitle.Anchors = Anchors.None;
				this._imageTitle.Visible = true;
				this.ImageBox_1.SetPosition(453f, 427f);
				this.ImageBox_1.SetSize(100f, 75f);
				this.ImageBox_1.Anchors = Anchors.None;
				this.ImageBox_1.Visible = true;
				this._imageChoose.SetPosition(364f, 485f);
				this._imageChoose.SetSize(256f, 30f);
				this._imageChoose.Anchors = Anchors.None;
				this._imageChoose.Visible = true;
				// The female button spans x 765 to 960 and y 213 to 544, flush with the right and
				// bottom edges. The male button mirrors it at x 0 to 220 and y 244 to 544.
				this._buttonFemale.SetPosition(765f, 213f);
				this._buttonFemale.SetSize(195f, 331f);
				this._buttonFemale.Anchors = Anchors.None;
				this._buttonFemale.Visible = true;
				this._buttonMale.SetPosition(0f, 244f);
				this._buttonMale.SetSize(220f, 300f);
				this._buttonMale.Anchors = Anchors.None;
				this._buttonMale.Visible = true;
				this._buttonSettings.SetPosition(905f, 0f);
				this._buttonSettings.SetSize(53f, 53f);
				this._buttonSettings.Anchors = Anchors.None;
				this._buttonSettings.Visible = true;
				// The arrows flank the choose image, which runs from x 364 to 620. The boy arrow
				// ends at 352, 12 units to its left, and the girl arrow starts at 634, 14 units to
				// its right.
				this._btnGirlArrow.SetPosition(634f, 479f);
				this._btnGirlArrow.SetSize(40f, 43f);
				this._btnGirlArrow.Anchors = Anchors.None;
				this._btnGirlArrow.Visible = true;
				this._btnBoyArrow.SetPosition(312f, 479f);
				this._btnBoyArrow.SetSize(40f, 43f);
				this._btnBoyArrow.Anchors = Anchors.None;
				this._btnBoyArrow.Visible = true;
				break;
			}
			// This is recorded last, so the show handlers branch on the layout that was actually
			// applied.
			this._currentLayoutOrientation = orientation;
		}  
		
		/// <summary>
		/// The body is empty, so the call at the end of InitializeWidget has no effect.
		/// </summary>
		public void UpdateLanguage()
		{
		}
	}
}
