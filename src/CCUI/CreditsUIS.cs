/*
 * Shows a credits screen as a UI scene, with a full-screen background picture, four shadowed text
 * lines and a back button that pops the scene. The constructor builds the widgets through
 * InitializeWidget. InitializeWidget creates them and sets their look, then calls SetWidgetLayout
 * for the landscape layout and UpdateLanguage for the text. Only after that does the constructor
 * hook the button's touch handler, because _buttonBack is null until InitializeWidget has run.
 */
namespace CCUI {
  using Sce.PlayStation.Core;
  using Sce.PlayStation.Core.Imaging;
  using Sce.PlayStation.HighLevel.UI;
  
  public class CreditsUIS : Scene {
    private Panel Panel_1;
    private ImageBox ImageBox_1;
    private Label Label_4;
    private Label Label_3;
    private Label Label_2;
    private Label Label_1;
    private Button _buttonBack;
    /// <summary>
    /// Set at the end of each SetWidgetLayout call to the orientation just applied.
    /// </summary>
    private LayoutOrientation _currentLayoutOrientation;

    public CreditsUIS() : base() {
      InitializeWidget();
      _buttonBack.TouchEventReceived += (sender, e) => {
        // The event comes on each frame of a touch; only its first pops the scene.
        if (CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
        UISystem.PopScene();
      };
    }

    /// <summary>
    /// The parameterless form always builds the landscape (960 by 544) layout.
    /// </summary>
    private void InitializeWidget() {
      InitializeWidget(LayoutOrientation.Horizontal);
    }

    private void InitializeWidget(LayoutOrientation orientation) {
      Panel_1 = new Panel();
      Panel_1.Name = "Panel_1";
      ImageBox_1 = new ImageBox();
      ImageBox_1.Name = "ImageBox_1";
      Label_4 = new Label();
      Label_4.Name = "Label_4";
      Label_3 = new Label();
      Label_3.Name = "Label_3";
      Label_2 = new Label();
      Label_2.Name = "Label_2";
      Label_1 = new Label();
      Label_1.Name = "Label_1";
      _buttonBack = new Button();
      _buttonBack.Name = "_buttonBack";

      // Only Panel_1 goes on the root widget and every other widget is its child, so in the
      // landscape layout the panel's position and size frame the whole screen.
      this.RootWidget.AddChildLast(Panel_1);
      // Cross-fade is the effect used when this scene is pushed or popped.
      this.Transition = new CrossFadeTransition();

      // Alpha is 0, so the grey panel colour is fully transparent and only the child widgets show.
      Panel_1.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0f);
      // Clip keeps children drawn inside the panel's bounds.
      Panel_1.Clip = true;
      // The image box is added before the labels and the button, so it lies beneath them as the
      // backdrop.
      Panel_1.AddChildLast(ImageBox_1);
      Panel_1.AddChildLast(Label_4);
      Panel_1.AddChildLast(Label_3);
      Panel_1.AddChildLast(Label_2);
      Panel_1.AddChildLast(Label_1);
      Panel_1.AddChildLast(_buttonBack);

      ImageBox_1.Image = new ImageAsset("/Application/assets/title-back.jpg");

      Label_4.TextColor = new UIColor(1f, 1f, 1f, 1f);
      Label_4.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
      // Character line breaking lets a long line wrap at any character, not only between words.
      Label_4.LineBreak = LineBreak.Character;
      // Shadow is black at 127/255, about half opacity, offset by 2 on each axis; the same
      // settings repeat for the other three labels.
      Label_4.TextShadow = new TextShadowSettings() {
        Color = new UIColor(0f, 0f, 0f, 127f / 255f),
        HorizontalOffset = 2f,
        VerticalOffset = 2f,
      };

      Label_3.TextColor = new UIColor(1f, 1f, 1f, 1f);
      Label_3.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
      Label_3.LineBreak = LineBreak.Character;
      Label_3.TextShadow = new TextShadowSettings() {
        Color = new UIColor(0f, 0f, 0f, 127f / 255f),
        HorizontalOffset = 2f,
        VerticalOffset = 2f,
      };

      Label_2.TextColor = new UIColor(1f, 1f, 1f, 1f);
      Label_2.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
      Label_2.LineBreak = LineBreak.Character;
      Label_2.TextShadow = new TextShadowSettings() {
        Color = new UIColor(0f, 0f, 0f, 127f / 255f),
        HorizontalOffset = 2f,
        VerticalOffset = 2f,
      };

      Label_1.TextColor = new UIColor(1f, 1f, 1f, 1f);
      Label_1.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
      Label_1.LineBreak = LineBreak.Character;
      Label_1.TextShadow = new TextShadowSettings() {
        Color = new UIColor(0f, 0f, 0f, 127f / 255f),
        HorizontalOffset = 2f,
        VerticalOffset = 2f,
      };

      _buttonBack.IconImage = null;
      // Custom style draws the button from the two images below in place of the stock look; no
      // image is given for a disabled state.
      _buttonBack.Style = ButtonStyle.Custom;
      _buttonBack.CustomImage = new CustomButtonImageSettings() {
        BackgroundNormalImage = new ImageAsset("/Application/assets/back.png"),
        BackgroundPressedImage = new ImageAsset("/Application/assets/backhighlight.png"),
        BackgroundDisabledImage = null,
        BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
      };

      // Layout must come after the setup above because it positions the widgets just created; text
      // is set last.
      SetWidgetLayout(orientation);
      UpdateLanguage();
    }

    public void SetWidgetLayout(LayoutOrientation orientation) {
      // Vertical is the only case handled on its own, and any other orientation value falls to the
      // landscape layout.
      switch (orientation) {
        case LayoutOrientation.Vertical:
          // Portrait design size is 544 by 960, the landscape size turned on its side.
          this.DesignWidth = 544;
          this.DesignHeight = 960;

          Panel_1.SetPosition(353, 213);
          Panel_1.SetSize(100, 100);
          Panel_1.Anchors = Anchors.None;
          Panel_1.Visible = true;

          ImageBox_1.SetPosition(355, 215);
          ImageBox_1.SetSize(200, 200);
          ImageBox_1.Anchors = Anchors.None;
          ImageBox_1.Visible = true;

          Label_4.SetPosition(35, 60);
          Label_4.SetSize(214, 36);
          Label_4.Anchors = Anchors.None;
          Label_4.Visible = true;

          Label_3.SetPosition(35, 60);
          Label_3.SetSize(214, 36);
          Label_3.Anchors = Anchors.None;
          Label_3.Visible = true;

          Label_2.SetPosition(35, 60);
          Label_2.SetSize(214, 36);
          Label_2.Anchors = Anchors.None;
          Label_2.Visible = true;

          Label_1.SetPosition(35, 60);
          Label_1.SetSize(214, 36);
          Label_1.Anchors = Anchors.None;
          Label_1.Visible = true;

          _buttonBack.SetPosition(-6, 455);
          _buttonBack.SetSize(214, 56);
          _buttonBack.Anchors = Anchors.None;
          _buttonBack.Visible = true;
          break;

        default:
          this.DesignWidth = 960;
          this.DesignHeight = 544;

          // Panel and background image both fill the 960 by 544 design area from the origin.
          Panel_1.SetPosition(0, 0);
          Panel_1.SetSize(960, 544);
          Panel_1.Anchors = Anchors.None;
          Panel_1.Visible = true;

          ImageBox_1.SetPosition(0, 0);
          ImageBox_1.SetSize(960, 544);
          ImageBox_1.Anchors = Anchors.None;
          ImageBox_1.Visible = true;

          // In landscape the rows run downward from Label_1 at y 52 to Label_4 at y 223, each 42
          // high.
          Label_4.SetPosition(35, 223);
          Label_4.SetSize(851, 42);
          Label_4.Anchors = Anchors.None;
          Label_4.Visible = true;

          Label_3.SetPosition(35, 175);
          Label_3.SetSize(840, 42);
          Label_3.Anchors = Anchors.None;
          Label_3.Visible = true;

          Label_2.SetPosition(35, 102);
          Label_2.SetSize(869, 42);
          Label_2.Anchors = Anchors.None;
          Label_2.Visible = true;

          Label_1.SetPosition(35, 52);
          Label_1.SetSize(870, 42);
          Label_1.Anchors = Anchors.None;
          Label_1.Visible = true;

          // At x 431 with width 89, the button's centre is about 475, close to the screen's
          // midline at 480. Its bottom edge at 534 leaves 10 units below it.
          _buttonBack.SetPosition(431, 480);
          _buttonBack.SetSize(89, 54);
          _buttonBack.Anchors = Anchors.None;
          _buttonBack.Visible = true;
          break;
      }
      _currentLayoutOrientation = orientation;
    }

    /// <summary>
    /// Texts are fixed English strings written straight into the labels; no lookup by language
    /// happens here.
    /// </summary>
    public void UpdateLanguage() {
      Label_4.Text = "Music: Jordan Vale";
      Label_3.Text = "Art: Casey Morrow";
      Label_2.Text = "Programmer";
      Label_1.Text = "Game Design: Robin Hale";
    }
  }
}
