/*
 * Builds the save-select scene's widget tree and places it for either screen orientation.
 * InitializeWidget creates and names every widget and attaches each one to the root widget or to a
 * panel. It then sets images, fonts and colors, calls SetWidgetLayout for positions and sizes, and
 * calls UpdateLanguage for placeholder text. SetWidgetLayout stores the chosen orientation in
 * _currentLayoutOrientation, which onShowing and onShown switch on. The constructor in
 * SaveSelectUIS.cs calls InitializeWidget first and then overwrites fonts, text, heart images and
 * visibility, so many values set here are only starting defaults.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace CCUI
{
    partial class SaveSelectUIS
    {
        /// <summary>
        /// First child of the root widget. The settings button, loading image, back button and
        /// confirmation panel are added after it, so they sit above it in child order. It holds the
        /// background image, the two character buttons, the game panel and the high score panel.
        /// </summary>
        private Panel _backgroundPanel;
        private ImageBox _imageBackground;
        /// <summary>
        /// The two character buttons get separate places and sizes in the horizontal layout. The
        /// constructor shows exactly one of them, chosen by Global.MalePlayer.
        /// </summary>
        private Button _buttonMale;
        private Button _buttonFemale;
        /// <summary>
        /// Holds two blocks in panel coordinates. In the horizontal layout the continue block fills
        /// Y 0 to 227 and the new-game block starts at Y 250. With no saved gold the constructor
        /// moves this whole panel up by 250, so the new-game block lands where the continue block
        /// was.
        /// </summary>
        private Panel _gamePanel;
        private ImageBox _imgWoodContinue;
        private ImageBox _imgGoldContinue;
        private Label _lblGold;
        private Label _lblLevel;
        /// <summary>
        /// Hearts for the continue block. Every one starts with the full heart image here, and the
        /// constructor swaps in the empty image according to the saved heart count. In the
        /// horizontal layout heart N sits at X 120 + 32·(N−1), so heart 1 is at 120 and heart 5 is
        /// at 248.
        /// </summary>
        private ImageBox _imgHeart5;
        private ImageBox _imgHeart4;
        private ImageBox _imgHeart3;
        private ImageBox _imgHeart2;
        private ImageBox _imgHeart1;
        private ImageBox _imgWoodNew;
        private Label _lblNewLevel;
        private ImageBox _imgGoldNew;
        private Label _lblNewGold;
        /// <summary>
        /// Hearts for the new-game block, laid out on the same 32-unit step as the continue hearts.
        /// The constructor leaves their images alone, so they keep the full image set here.
        /// </summary>
        private ImageBox _imgNewHeart1;
        private ImageBox _imgNewHeart2;
        private ImageBox _imgNewHeart3;
        private ImageBox _imgNewHeart4;
        private ImageBox _imgNewHeart5;
        private ImageBox _imgContinue;
        /// <summary>
        /// Both buttons have no images of their own. In the horizontal layout each one covers the
        /// same 400 by 227 area as its block's wood image, so the block's whole area is its touch
        /// area, while the art comes from the image and label widgets around it.
        /// </summary>
        private Button _btnNew;
        private Button _btnContinue;
        private ImageBox _imgNew;
        /// <summary>
        /// Holds ten ranked score labels and a title label over two wood images, plus the high
        /// score button. The constructor refills the ten labels from the save file.
        /// </summary>
        private Panel _highScorePanel;
        /// <summary>
        /// The two wood backgrounds of the high score panel. In the horizontal layout they are
        /// stacked at Y 22 and Y 260, both at X 35.
        /// </summary>
        private ImageBox ImageBox_15;
        private ImageBox ImageBox_14;
        /// <summary>
        /// Rank labels one to ten. The constructor adds them to a list in this order and writes the
        /// score text for rank i + 1 into list entry i.
        /// </summary>
        private Label _lblHs1;
        private Label _lblHs2;
        private Label _lblHs3;
        private Label _lblHs4;
        private Label _lblHs5;
        private Label _lblHs6;
        private Label _lblHs7;
        private Label _lblHs8;
        private Label _lblHs9;
        private Label _lblHs10;
        private Label _lblHighScores;
        private Button _btnHighScores;
        private Button _buttonSettings;
        /// <summary>
        /// In the horizontal layout it covers the full 960 by 544 design area and starts hidden.
        /// The continue and confirm handlers in the constructor make it visible.
        /// </summary>
        private ImageBox _loadingImage;
        private Button _buttonBack;
        /// <summary>
        /// The confirmation overlay is the root's last child, added after everything else. Its only
        /// child is _pnlConfirmInside, which holds the wood image, the question label and the yes
        /// and no buttons.
        /// </summary>
        private Panel _pnlConfirmation;
        private Panel _pnlConfirmInside;
        private ImageBox ImageBox_6;
        private Label _lblReset;
        private Button _btnNo;
        private Button _btnYes;

        /// <summary>
        /// Written at the end of SetWidgetLayout. onShowing and onShown read it to pick the branch
        /// for the orientation now in use.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// Entry point without parameters, used by the constructor. It always builds the horizontal
        /// layout.
        /// </summary>
        private void InitializeWidget()
        {
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Works in stages. It creates every widget, attaches each one to its parent, styles each
        /// one, then lays them out for the given orientation and fills in text. Attaching can only
        /// start once every field holds a widget. SetWidgetLayout and UpdateLanguage must come
        /// last, because they touch every field and would throw on a field still null.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            // Widgets are only created and named here. None of them has a parent until the attach
            // steps below.
            _backgroundPanel = new Panel();
            _backgroundPanel.Name = "_backgroundPanel";
            _imageBackground = new ImageBox();
            _imageBackground.Name = "_imageBackground";
            _buttonMale = new Button();
            _buttonMale.Name = "_buttonMale";
            _buttonFemale = new Button();
            _buttonFemale.Name = "_buttonFemale";
            _gamePanel = new Panel();
            _gamePanel.Name = "_gamePanel";
            _imgWoodContinue = new ImageBox();
            _imgWoodContinue.Name = "_imgWoodContinue";
            _imgGoldContinue = new ImageBox();
            _imgGoldContinue.Name = "_imgGoldContinue";
            _lblGold = new Label();
            _lblGold.Name = "_lblGold";
            _lblLevel = new Label();
            _lblLevel.Name = "_lblLevel";
            _imgHeart5 = new ImageBox();
            _imgHeart5.Name = "_imgHeart5";
            _imgHeart4 = new ImageBox();
            _imgHeart4.Name = "_imgHeart4";
            _imgHeart3 = new ImageBox();
            _imgHeart3.Name = "_imgHeart3";
            _imgHeart2 = new ImageBox();
            _imgHeart2.Name = "_imgHeart2";
            _imgHeart1 = new ImageBox();
            _imgHeart1.Name = "_imgHeart1";
            _imgWoodNew = new ImageBox();
            _imgWoodNew.Name = "_imgWoodNew";
            _lblNewLevel = new Label();
            _lblNewLevel.Name = "_lblNewLevel";
            _imgGoldNew = new ImageBox();
            _imgGoldNew.Name = "_imgGoldNew";
            _lblNewGold = new Label();
            _lblNewGold.Name = "_lblNewGold";
            _imgNewHeart1 = new ImageBox();
            _imgNewHeart1.Name = "_imgNewHeart1";
            _imgNewHeart2 = new ImageBox();
            _imgNewHeart2.Name = "_imgNewHeart2";
            _imgNewHeart3 = new ImageBox();
            _imgNewHeart3.Name = "_imgNewHeart3";
            _imgNewHeart4 = new ImageBox();
            _imgNewHeart4.Name = "_imgNewHeart4";
            _imgNewHeart5 = new ImageBox();
            _imgNewHeart5.Name = "_imgNewHeart5";
            _imgContinue = new ImageBox();
            _imgContinue.Name = "_imgContinue";
            _btnNew = new Button();
            _btnNew.Name = "_btnNew";
            _btnContinue = new Button();
            _btnContinue.Name = "_btnContinue";
            _imgNew = new ImageBox();
            _imgNew.Name = "_imgNew";
            _highScorePanel = new Panel();
            _highScorePanel.Name = "_highScorePanel";
            ImageBox_15 = new ImageBox();
            ImageBox_15.Name = "ImageBox_15";
            ImageBox_14 = new ImageBox();
            ImageBox_14.Name = "ImageBox_14";
            _lblHs1 = new Label();
            _lblHs1.Name = "_lblHs1";
            _lblHs2 = new Label();
            _lblHs2.Name = "_lblHs2";
            _lblHs3 = new Label();
            _lblHs3.Name = "_lblHs3";
            _lblHs4 = new Label();
            _lblHs4.Name = "_lblHs4";
            _lblHs5 = new Label();
            _lblHs5.Name = "_lblHs5";
            _lblHs6 = new Label();
            _lblHs6.Name = "_lblHs6";
            _lblHs7 = new Label();
            _lblHs7.Name = "_lblHs7";
            _lblHs8 = new Label();
            _lblHs8.Name = "_lblHs8";
            _lblHs9 = new Label();
            _lblHs9.Name = "_lblHs9";
            _lblHs10 = new Label();
            _lblHs10.Name = "_lblHs10";
            _lblHighScores = new Label();
            _lblHighScores.Name = "_lblHighScores";
            _btnHighScores = new Button();
            _btnHighScores.Name = "_btnHighScores";
            _buttonSettings = new Button();
            _buttonSettings.Name = "_buttonSettings";
            _loadingImage = new ImageBox();
            _loadingImage.Name = "_loadingImage";
            _buttonBack = new Button();
            _buttonBack.Name = "_buttonBack";
            _pnlConfirmation = new Panel();
            _pnlConfirmation.Name = "_pnlConfirmation";
            _pnlConfirmInside = new Panel();
            _pnlConfirmInside.Name = "_pnlConfirmInside";
            ImageBox_6 = new ImageBox();
            ImageBox_6.Name = "ImageBox_6";
            _lblReset = new Label();
            _lblReset.Name = "_lblReset";
            _btnNo = new Button();
            _btnNo.Name = "_btnNo";
            _btnYes = new Button();
            _btnYes.Name = "_btnYes";

            // SaveSelectUIS
            this.RootWidget.AddChildLast(_backgroundPanel);
            // Root children are added in this order, so later ones sit above earlier ones. The
            // settings button, loading image, back button and confirmation panel all lie over the
            // background panel, and the confirmation panel lies over the loading image as well.
            this.RootWidget.AddChildLast(_buttonSettings);
            this.RootWidget.AddChildLast(_loadingImage);
            this.RootWidget.AddChildLast(_buttonBack);
            this.RootWidget.AddChildLast(_pnlConfirmation);
            // Sets the cross-fade transition this scene uses when it is shown.
            this.Transition = new CrossFadeTransition();

            // _backgroundPanel
            _backgroundPanel.BackgroundColor = new UIColor(153f / 255f, 153f / 255f, 153f / 255f, 255f / 255f);
            // Clip confines drawing of the panel's children to the panel's bounds, so any child
            // placed partly outside is cut off at the edge.
            _backgroundPanel.Clip = true;
            // The background image is added first, so the character buttons and both panels added
            // after it draw over it.
            _backgroundPanel.AddChildLast(_imageBackground);
            _backgroundPanel.AddChildLast(_buttonMale);
            _backgroundPanel.AddChildLast(_buttonFemale);
            _backgroundPanel.AddChildLast(_gamePanel);
            _backgroundPanel.AddChildLast(_highScorePanel);

            // _imageBackground
            _imageBackground.Image = new ImageAsset("/Application/assets/title-back.jpg");

            // _buttonMale
            _buttonMale.IconImage = null;
            // Custom style draws the images in CustomImage instead of the stock button look. The
            // same image is used for the normal and pressed states, so pressing the button shows
            // no visual change.
            _buttonMale.Style = ButtonStyle.Custom;
            // The nine-patch margin gives the edge widths, in image pixels, that keep their size
            // while the middle stretches. Here that stretching fills the 220 by 300 button in the
            // horizontal layout.
            _buttonMale.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/male.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/male.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _buttonFemale
            _buttonFemale.IconImage = null;
            // Set up the same way as the male button, with its own image in both states.
            _buttonFemale.Style = ButtonStyle.Custom;
            _buttonFemale.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/female.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/female.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _gamePanel
            _gamePanel.BackgroundColor = new UIColor(153f / 255f, 153f / 255f, 153f / 255f, 0f / 255f);
            // Alpha 0 makes the panel's fill transparent, so the background image shows through
            // between the two blocks.
            _gamePanel.Clip = true;
            // Child order in the game panel: the continue block, then the new-game block, then
            // _imgContinue, the two image-less buttons, and _imgNew last. As a result _imgNew lies
            // above _btnNew, while _imgContinue lies below both buttons.
            _gamePanel.AddChildLast(_imgWoodContinue);
            _gamePanel.AddChildLast(_imgGoldContinue);
            _gamePanel.AddChildLast(_lblGold);
            _gamePanel.AddChildLast(_lblLevel);
            _gamePanel.AddChildLast(_imgHeart5);
            _gamePanel.AddChildLast(_imgHeart4);
            _gamePanel.AddChildLast(_imgHeart3);
            _gamePanel.AddChildLast(_imgHeart2);
            _gamePanel.AddChildLast(_imgHeart1);
            _gamePanel.AddChildLast(_imgWoodNew);
            _gamePanel.AddChildLast(_lblNewLevel);
            _gamePanel.AddChildLast(_imgGoldNew);
            _gamePanel.AddChildLast(_lblNewGold);
            _gamePanel.AddChildLast(_imgNewHeart1);
            _gamePanel.AddChildLast(_imgNewHeart2);
            _gamePanel.AddChildLast(_imgNewHeart3);
            _gamePanel.AddChildLast(_imgNewHeart4);
            _gamePanel.AddChildLast(_imgNewHeart5);
            _gamePanel.AddChildLast(_imgContinue);
            _gamePanel.AddChildLast(_btnNew);
            _gamePanel.AddChildLast(_btnContinue);
            _gamePanel.AddChildLast(_imgNew);

            // _imgWoodContinue
            _imgWoodContinue.Image = new ImageAsset("/Application/assets/wood-texture.jpg");

            // _imgGoldContinue
            _imgGoldContinue.Image = new ImageAsset("/Application/assets/coins.png");
            // Stretch scales the image to fill its box. In the horizontal layout the coin image is
            // drawn at 42 by 42 whatever the file's own size.
            _imgGoldContinue.ImageScaleType = ImageScaleType.Stretch;

            // _lblGold
            _lblGold.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // The constructor replaces this size-34 system font with a shared 42-point custom
            // font. The same happens for the level, new-level, new-gold, title and rank labels.
            _lblGold.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            // Character line breaking lets text wrap at any character rather than only between
            // words.
            _lblGold.LineBreak = LineBreak.Character;
            // A black shadow at alpha 127/255, about 0.5, offset 2 units right and 2 units down.
            // The same shadow is used on every label in the two panels.
            _lblGold.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblLevel
            _lblLevel.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblLevel.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblLevel.LineBreak = LineBreak.Character;
            // Right alignment pushes the level text toward the coin image just past this label. In
            // the horizontal layout the label ends at 32 + 137 = 169 and the coin starts at 175.
            _lblLevel.HorizontalAlignment = HorizontalAlignment.Right;
            _lblLevel.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _imgHeart5
            _imgHeart5.Image = new ImageAsset("/Application/assets/HeartFull.png");
            // Each heart image is stretched to its box, which is 32 by 32 in the horizontal
            // layout.
            _imgHeart5.ImageScaleType = ImageScaleType.Stretch;

            // _imgHeart4
            _imgHeart4.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgHeart4.ImageScaleType = ImageScaleType.Stretch;

            // _imgHeart3
            _imgHeart3.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgHeart3.ImageScaleType = ImageScaleType.Stretch;

            // _imgHeart2
            _imgHeart2.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgHeart2.ImageScaleType = ImageScaleType.Stretch;

            // _imgHeart1
            _imgHeart1.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgHeart1.ImageScaleType = ImageScaleType.Stretch;

            // _imgWoodNew
            _imgWoodNew.Image = new ImageAsset("/Application/assets/wood-texture.jpg");

            // _lblNewLevel
            _lblNewLevel.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // Matches the continue block's level label: right aligned against its coin image at
            // the same X offsets, but on the lower row.
            _lblNewLevel.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblNewLevel.LineBreak = LineBreak.Character;
            _lblNewLevel.HorizontalAlignment = HorizontalAlignment.Right;
            _lblNewLevel.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _imgGoldNew
            _imgGoldNew.Image = new ImageAsset("/Application/assets/coins.png");
            _imgGoldNew.ImageScaleType = ImageScaleType.Stretch;

            // _lblNewGold
            _lblNewGold.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // Left aligned by default, so the gold amount starts right after its coin image, at
            // 224 versus the coin's end at 175 + 42 = 217.
            _lblNewGold.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblNewGold.LineBreak = LineBreak.Character;
            _lblNewGold.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _imgNewHeart1
            _imgNewHeart1.Image = new ImageAsset("/Application/assets/HeartFull.png");
            // The full heart image is loaded once per box: ten separate ImageAsset objects for the
            // same file across both blocks.
            _imgNewHeart1.ImageScaleType = ImageScaleType.Stretch;

            // _imgNewHeart2
            _imgNewHeart2.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgNewHeart2.ImageScaleType = ImageScaleType.Stretch;

            // _imgNewHeart3
            _imgNewHeart3.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgNewHeart3.ImageScaleType = ImageScaleType.Stretch;

            // _imgNewHeart4
            _imgNewHeart4.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgNewHeart4.ImageScaleType = ImageScaleType.Stretch;

            // _imgNewHeart5
            _imgNewHeart5.Image = new ImageAsset("/Application/assets/HeartFull.png");
            _imgNewHeart5.ImageScaleType = ImageScaleType.Stretch;

            // _imgContinue
            _imgContinue.Image = new ImageAsset("/Application/assets/ContinueGame.png");
            // Stretched to 227 by 80 in the horizontal layout, across the top of the continue
            // block.
            _imgContinue.ImageScaleType = ImageScaleType.Stretch;

            // _btnNew
            _btnNew.IconImage = null;
            // All background images are null, so nothing of the button itself is drawn. It only
            // gives the new-game block its touch area. The margin has no effect without an image.
            _btnNew.Style = ButtonStyle.Custom;
            _btnNew.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = null,
                BackgroundPressedImage = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _btnContinue
            _btnContinue.IconImage = null;
            // Also image-less. When the save holds no gold, the constructor both disables and
            // hides it, so the hidden block cannot take touches.
            _btnContinue.Style = ButtonStyle.Custom;
            _btnContinue.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = null,
                BackgroundPressedImage = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _imgNew
            _imgNew.Image = new ImageAsset("/Application/assets/NewGame.png");
            // Above _btnNew in child order, stretched to 194 by 55 near the top of the new-game
            // block in the horizontal layout.
            _imgNew.ImageScaleType = ImageScaleType.Stretch;

            // _highScorePanel
            _highScorePanel.BackgroundColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 0f / 255f);
            // Alpha 0 color, so the panel adds no fill of its own and the wood images give its
            // look.
            _highScorePanel.Clip = true;
            // The wood images are added first, so every label and the high score button added
            // after them draw on top.
            _highScorePanel.AddChildLast(ImageBox_15);
            _highScorePanel.AddChildLast(ImageBox_14);
            _highScorePanel.AddChildLast(_lblHs1);
            _highScorePanel.AddChildLast(_lblHs2);
            _highScorePanel.AddChildLast(_lblHs3);
            _highScorePanel.AddChildLast(_lblHs4);
            _highScorePanel.AddChildLast(_lblHs5);
            _highScorePanel.AddChildLast(_lblHs6);
            _highScorePanel.AddChildLast(_lblHs7);
            _highScorePanel.AddChildLast(_lblHs8);
            _highScorePanel.AddChildLast(_lblHs9);
            _highScorePanel.AddChildLast(_lblHs10);
            _highScorePanel.AddChildLast(_lblHighScores);
            _highScorePanel.AddChildLast(_btnHighScores);

            // ImageBox_15
            ImageBox_15.Image = new ImageAsset("/Application/assets/wood-texture.jpg");

            // ImageBox_14
            ImageBox_14.Image = new ImageAsset("/Application/assets/wood-texture.jpg");

            // _lblHs1
            _lblHs1.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // Centered, white, size 34 here. The constructor's loop replaces both the font and the
            // text color per rank, so only the alignment and shadow survive from this block.
            _lblHs1.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs1.LineBreak = LineBreak.Character;
            _lblHs1.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs1.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs2
            _lblHs2.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs2.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs2.LineBreak = LineBreak.Character;
            _lblHs2.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs2.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs3
            _lblHs3.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs3.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs3.LineBreak = LineBreak.Character;
            _lblHs3.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs3.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs4
            _lblHs4.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs4.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs4.LineBreak = LineBreak.Character;
            _lblHs4.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs4.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs5
            _lblHs5.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs5.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs5.LineBreak = LineBreak.Character;
            _lblHs5.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs5.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs6
            _lblHs6.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs6.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs6.LineBreak = LineBreak.Character;
            _lblHs6.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs6.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs7
            _lblHs7.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs7.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs7.LineBreak = LineBreak.Character;
            _lblHs7.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs7.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs8
            _lblHs8.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs8.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs8.LineBreak = LineBreak.Character;
            _lblHs8.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs8.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs9
            _lblHs9.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs9.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs9.LineBreak = LineBreak.Character;
            _lblHs9.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs9.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHs10
            _lblHs10.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            _lblHs10.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHs10.LineBreak = LineBreak.Character;
            _lblHs10.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHs10.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _lblHighScores
            _lblHighScores.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // The title keeps its placeholder text from UpdateLanguage, and the constructor gives
            // it the shared custom font.
            _lblHighScores.Font = new UIFont(FontAlias.System, 34, FontStyle.Regular);
            _lblHighScores.LineBreak = LineBreak.Character;
            _lblHighScores.HorizontalAlignment = HorizontalAlignment.Center;
            _lblHighScores.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 127f / 255f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f,
            };

            // _btnHighScores
            _btnHighScores.IconImage = new ImageAsset("/Application/assets/psn.png");
            // Shows only an icon image, with all background images null, so the icon is the only
            // visible part.
            _btnHighScores.Style = ButtonStyle.Custom;
            _btnHighScores.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = null,
                BackgroundPressedImage = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _buttonSettings
            _buttonSettings.IconImage = null;
            // Separate images for the normal, pressed and disabled states. The margin of 0 on
            // every side means each image is stretched as a whole to the 53 by 53 button in the
            // horizontal layout.
            _buttonSettings.Style = ButtonStyle.Custom;
            _buttonSettings.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/tools.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/toolshighlight.png"),
                BackgroundDisabledImage = new ImageAsset("/Application/assets/toolsdisabled.png"),
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // _loadingImage
            _loadingImage.Image = new ImageAsset("/Application/assets/loading.png");
            // Stretched to cover whatever size the layout gives it, which is the full screen in
            // the horizontal layout.
            _loadingImage.ImageScaleType = ImageScaleType.Stretch;

            // _buttonBack
            _buttonBack.IconImage = null;
            // Uses normal and pressed images only. With no disabled image, a disabled back button
            // has no image of its own.
            _buttonBack.Style = ButtonStyle.Custom;
            _buttonBack.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/back.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/backhighlight.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };

            // _pnlConfirmation
            _pnlConfirmation.BackgroundColor = new UIColor(128f / 255f, 64f / 255f, 32f / 255f, 255f / 255f);
            // Solid, fully opaque fill. In the horizontal layout the inner panel is inset by 5 on
            // every side of the 960 by 150 strip (5 + 950 + 5 = 960, 5 + 140 + 5 = 150), so this
            // color shows as a 5-unit border.
            _pnlConfirmation.Clip = true;
            _pnlConfirmation.AddChildLast(_pnlConfirmInside);

            // _pnlConfirmInside
            _pnlConfirmInside.BackgroundColor = new UIColor(0f / 255f, 0f / 255f, 0f / 255f, 0f / 255f);
            // Transparent fill; its wood image provides the look. Clip cuts children to the inner
            // panel's 950 by 140 area.
            _pnlConfirmInside.Clip = true;
            // The wood image comes first so that the question and both buttons draw over it.
            _pnlConfirmInside.AddChildLast(ImageBox_6);
            _pnlConfirmInside.AddChildLast(_lblReset);
            _pnlConfirmInside.AddChildLast(_btnNo);
            _pnlConfirmInside.AddChildLast(_btnYes);

            // ImageBox_6
            ImageBox_6.Image = new ImageAsset("/Application/assets/wood-texture.jpg");

            // _lblReset
            _lblReset.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            // The size 25 here is replaced by the constructor's shared 42-point custom font.
            _lblReset.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            _lblReset.LineBreak = LineBreak.Character;
            _lblReset.HorizontalAlignment = HorizontalAlignment.Center;

            // _btnNo
            _btnNo.IconImage = new ImageAsset("/Application/assets/No.png");
            // The yes and no buttons show icon images only. Their Enabled state is switched
            // together with the panel's visibility by the constructor's show and hide methods.
            _btnNo.Style = ButtonStyle.Custom;
            _btnNo.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = null,
                BackgroundPressedImage = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // _btnYes
            _btnYes.IconImage = new ImageAsset("/Application/assets/Yes.png");
            _btnYes.Style = ButtonStyle.Custom;
            _btnYes.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = null,
                BackgroundPressedImage = null,
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
            };

            // Runs after every widget has been created, attached and styled, since it calls
            // SetPosition and SetSize on each field.
            SetWidgetLayout(orientation);

            // Runs last and writes placeholder text. The constructor then overwrites the gold,
            // level and rank labels with saved values.
            UpdateLanguage();
        }

        /// <summary>
        /// Sets the design size and every widget's position, size, anchors and visibility for one
        /// orientation. Positions are relative to each widget's parent panel. Calling it again
        /// resets visibility and position that the constructor changed, such as the hidden
        /// confirmation panel, the hidden continue block and the game panel's 250-unit upward
        /// shift.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            // Only Vertical has its own case. Any other value, including Horizontal, takes the
            // default branch.
            switch (orientation)
            {
                // Portrait branch with a 544 by 960 design area. Every widget here is made
                // visible, including the loading image, and every panel is 100 by 100.
                case LayoutOrientation.Vertical:
                    this.DesignWidth = 544;
                    this.DesignHeight = 960;

                    _backgroundPanel.SetPosition(369, 161);
                    _backgroundPanel.SetSize(100, 100);
                    // Anchors.None gives the widget no anchoring to its parent's edges, so it
                    // keeps its set position and size.
                    _backgroundPanel.Anchors = Anchors.None;
                    _backgroundPanel.Visible = true;

                    _imageBackground.SetPosition(332, 172);
                    _imageBackground.SetSize(200, 200);
                    _imageBackground.Anchors = Anchors.None;
                    _imageBackground.Visible = true;

                    _buttonMale.SetPosition(-36, 324);
                    _buttonMale.SetSize(214, 56);
                    _buttonMale.Anchors = Anchors.None;
                    _buttonMale.Visible = true;

                    _buttonFemale.SetPosition(746, 220);
                    _buttonFemale.SetSize(214, 56);
                    _buttonFemale.Anchors = Anchors.None;
                    _buttonFemale.Visible = true;

                    _gamePanel.SetPosition(320, 322);
                    _gamePanel.SetSize(100, 100);
                    _gamePanel.Anchors = Anchors.None;
                    _gamePanel.Visible = true;

                    _imgWoodContinue.SetPosition(480, 118);
                    _imgWoodContinue.SetSize(200, 200);
                    _imgWoodContinue.Anchors = Anchors.None;
                    _imgWoodContinue.Visible = true;

                    _imgGoldContinue.SetPosition(460, 45);
                    _imgGoldContinue.SetSize(200, 200);
                    _imgGoldContinue.Anchors = Anchors.None;
                    _imgGoldContinue.Visible = true;

                    _lblGold.SetPosition(63, 213);
                    _lblGold.SetSize(214, 36);
                    _lblGold.Anchors = Anchors.None;
                    _lblGold.Visible = true;

                    _lblLevel.SetPosition(63, 213);
                    _lblLevel.SetSize(214, 36);
                    _lblLevel.Anchors = Anchors.None;
                    _lblLevel.Visible = true;

                    _imgHeart5.SetPosition(599, 356);
                    _imgHeart5.SetSize(200, 200);
                    _imgHeart5.Anchors = Anchors.None;
                    _imgHeart5.Visible = true;

                    _imgHeart4.SetPosition(599, 356);
                    _imgHeart4.SetSize(200, 200);
                    _imgHeart4.Anchors = Anchors.None;
                    _imgHeart4.Visible = true;

                    _imgHeart3.SetPosition(599, 356);
                    _imgHeart3.SetSize(200, 200);
                    _imgHeart3.Anchors = Anchors.None;
                    _imgHeart3.Visible = true;

                    _imgHeart2.SetPosition(599, 356);
                    _imgHeart2.SetSize(200, 200);
                    _imgHeart2.Anchors = Anchors.None;
                    _imgHeart2.Visible = true;

                    _imgHeart1.SetPosition(599, 356);
                    _imgHeart1.SetSize(200, 200);
                    _imgHeart1.Anchors = Anchors.None;
                    _imgHeart1.Visible = true;

                    _imgWoodNew.SetPosition(115, 102);
                    _imgWoodNew.SetSize(200, 200);
                    _imgWoodNew.Anchors = Anchors.None;
                    _imgWoodNew.Visible = true;

                    _lblNewLevel.SetPosition(623, 1055);
                    _lblNewLevel.SetSize(214, 36);
                    _lblNewLevel.Anchors = Anchors.None;
                    _lblNewLevel.Visible = true;

                    _imgGoldNew.SetPosition(1019, 887);
                    _imgGoldNew.SetSize(200, 200);
                    _imgGoldNew.Anchors = Anchors.None;
                    _imgGoldNew.Visible = true;

                    _lblNewGold.SetPosition(622, 1055);
                    _lblNewGold.SetSize(214, 36);
                    _lblNewGold.Anchors = Anchors.None;
                    _lblNewGold.Visible = true;

                    _imgNewHeart1.SetPosition(603, 502);
                    _imgNewHeart1.SetSize(200, 200);
                    _imgNewHeart1.Anchors = Anchors.None;
                    _imgNewHeart1.Visible = true;

                    _imgNewHeart2.SetPosition(603, 502);
                    _imgNewHeart2.SetSize(200, 200);
                    _imgNewHeart2.Anchors = Anchors.None;
                    _imgNewHeart2.Visible = true;

                    _imgNewHeart3.SetPosition(603, 502);
                    _imgNewHeart3.SetSize(200, 200);
                    _imgNewHeart3.Anchors = Anchors.None;
                    _imgNewHeart3.Visible = true;

                    _imgNewHeart4.SetPosition(603, 502);
                    _imgNewHeart4.SetSize(200, 200);
                    _imgNewHeart4.Anchors = Anchors.None;
                    _imgNewHeart4.Visible = true;

                    _imgNewHeart5.SetPosition(603, 502);
                    _imgNewHeart5.SetSize(200, 200);
                    _imgNewHeart5.Anchors = Anchors.None;
                    _imgNewHeart5.Visible = true;

                    _imgContinue.SetPosition(96, 22);
                    _imgContinue.SetSize(200, 200);
                    _imgContinue.Anchors = Anchors.None;
                    _imgContinue.Visible = true;

                    _btnNew.SetPosition(187, 306);
                    _btnNew.SetSize(214, 56);
                    _btnNew.Anchors = Anchors.None;
                    _btnNew.Visible = true;

                    _btnContinue.SetPosition(81, 74);
                    _btnContinue.SetSize(214, 56);
                    _btnContinue.Anchors = Anchors.None;
                    _btnContinue.Visible = true;

                    _imgNew.SetPosition(132, 206);
                    _imgNew.SetSize(200, 200);
                    _imgNew.Anchors = Anchors.None;
                    _imgNew.Visible = true;

                    _highScorePanel.SetPosition(709, 227);
                    _highScorePanel.SetSize(100, 100);
                    _highScorePanel.Anchors = Anchors.None;
                    _highScorePanel.Visible = true;

                    ImageBox_15.SetPosition(115, 102);
                    ImageBox_15.SetSize(200, 200);
                    ImageBox_15.Anchors = Anchors.None;
                    ImageBox_15.Visible = true;

                    ImageBox_14.SetPosition(612, 22);
                    ImageBox_14.SetSize(200, 200);
                    ImageBox_14.Anchors = Anchors.None;
                    ImageBox_14.Visible = true;

                    _lblHs1.SetPosition(63, 213);
                    _lblHs1.SetSize(214, 36);
                    _lblHs1.Anchors = Anchors.None;
                    _lblHs1.Visible = true;

                    _lblHs2.SetPosition(-417, 213);
                    _lblHs2.SetSize(214, 36);
                    _lblHs2.Anchors = Anchors.None;
                    _lblHs2.Visible = true;

                    _lblHs3.SetPosition(-417, 213);
                    _lblHs3.SetSize(214, 36);
                    _lblHs3.Anchors = Anchors.None;
                    _lblHs3.Visible = true;

                    _lblHs4.SetPosition(-417, 213);
                    _lblHs4.SetSize(214, 36);
                    _lblHs4.Anchors = Anchors.None;
                    _lblHs4.Visible = true;

                    _lblHs5.SetPosition(-417, 213);
                    _lblHs5.SetSize(214, 36);
                    _lblHs5.Anchors = Anchors.None;
                    _lblHs5.Visible = true;

                    _lblHs6.SetPosition(-417, 213);
                    _lblHs6.SetSize(214, 36);
                    _lblHs6.Anchors = Anchors.None;
                    _lblHs6.Visible = true;

                    _lblHs7.SetPosition(-417, 213);
                    _lblHs7.SetSize(214, 36);
                    _lblHs7.Anchors = Anchors.None;
                    _lblHs7.Visible = true;

                    _lblHs8.SetPosition(-417, 213);
                    _lblHs8.SetSize(214, 36);
                    _lblHs8.Anchors = Anchors.None;
                    _lblHs8.Visible = true;

                    _lblHs9.SetPosition(-417, 213);
                    _lblHs9.SetSize(214, 36);
                    _lblHs9.Anchors = Anchors.None;
                    _lblHs9.Visible = true;

                    _lblHs10.SetPosition(-417, 213);
                    _lblHs10.SetSize(214, 36);
                    _lblHs10.Anchors = Anchors.None;
                    _lblHs10.Visible = true;

                    _lblHighScores.SetPosition(-417, 213);
                    _lblHighScores.SetSize(214, 36);
                    _lblHighScores.Anchors = Anchors.None;
                    _lblHighScores.Visible = true;

                    _btnHighScores.SetPosition(517, 499);
                    _btnHighScores.SetSize(214, 56);
                    _btnHighScores.Anchors = Anchors.None;
                    _btnHighScores.Visible = true;

                    _buttonSettings.SetPosition(727, 45);
                    _buttonSettings.SetSize(214, 56);
                    _buttonSettings.Anchors = Anchors.None;
                    _buttonSettings.Visible = true;

                    _loadingImage.SetPosition(0, 0);
                    _loadingImage.SetSize(200, 200);
                    _loadingImage.Anchors = Anchors.None;
                    _loadingImage.Visible = true;

                    _buttonBack.SetPosition(-6, 455);
                    _buttonBack.SetSize(214, 56);
                    _buttonBack.Anchors = Anchors.None;
                    _buttonBack.Visible = true;

                    _pnlConfirmation.SetPosition(447, 195);
                    _pnlConfirmation.SetSize(100, 100);
                    _pnlConfirmation.Anchors = Anchors.None;
                    _pnlConfirmation.Visible = true;

                    _pnlConfirmInside.SetPosition(423, 272);
                    _pnlConfirmInside.SetSize(100, 100);
                    _pnlConfirmInside.Anchors = Anchors.None;
                    _pnlConfirmInside.Visible = true;

                    ImageBox_6.SetPosition(480, 118);
                    ImageBox_6.SetSize(200, 200);
                    ImageBox_6.Anchors = Anchors.None;
                    ImageBox_6.Visible = true;

                    _lblReset.SetPosition(352, 237);
                    _lblReset.SetSize(214, 36);
                    _lblReset.Anchors = Anchors.None;
                    _lblReset.Visible = true;

                    _btnNo.SetPosition(504, 267);
                    _btnNo.SetSize(214, 56);
                    _btnNo.Anchors = Anchors.None;
                    _btnNo.Visible = true;

                    _btnYes.SetPosition(273, 273);
                    _btnYes.SetSize(214, 56);
                    _btnYes.Anchors = Anchors.None;
                    _btnYes.Visible = true;

                    break;

                default:
                    // Landscape branch: a 960 by 544 design area, with the coordinates below tuned
                    // to that size.
                    this.DesignWidth = 960;
                    this.DesignHeight = 544;

                    // The background panel and its image both fill the whole design area from the
                    // origin.
                    _backgroundPanel.SetPosition(0, 0);
                    _backgroundPanel.SetSize(960, 544);
                    _backgroundPanel.Anchors = Anchors.None;
                    _backgroundPanel.Visible = true;

                    _imageBackground.SetPosition(0, 0);
                    _imageBackground.SetSize(960, 544);
                    _imageBackground.Anchors = Anchors.None;
                    _imageBackground.Visible = true;

                    // The character buttons sit in the lower corners with their edges on the
                    // screen edges: male 244 + 300 = 544 at the bottom, female 213 + 331 = 544 at
                    // the bottom and 765 + 195 = 960 at the right.
                    _buttonMale.SetPosition(0, 244);
                    _buttonMale.SetSize(220, 300);
                    _buttonMale.Anchors = Anchors.None;
                    _buttonMale.Visible = true;

                    _buttonFemale.SetPosition(765, 213);
                    _buttonFemale.SetSize(195, 331);
                    _buttonFemale.Anchors = Anchors.None;
                    _buttonFemale.Visible = true;

                    // On screen the game panel spans X 35 to 435 and Y 22 to 522. The coordinates
                    // of its children below are inside that area.
                    _gamePanel.SetPosition(35, 22);
                    _gamePanel.SetSize(400, 500);
                    _gamePanel.Anchors = Anchors.None;
                    _gamePanel.Visible = true;

                    // Continue block: the wood image fills panel Y 0 to 227. The level label, coin
                    // image and gold label share one row at Y 96, spanning X 32 to 169, 175 to 217
                    // and 224 to 367.
                    _imgWoodContinue.SetPosition(0, 0);
                    _imgWoodContinue.SetSize(400, 227);
                    _imgWoodContinue.Anchors = Anchors.None;
                    _imgWoodContinue.Visible = true;

                    // The coin sits between the right-aligned level text and the left-aligned gold
                    // text, with 6 units of gap on its left and 7 on its right.
                    _imgGoldContinue.SetPosition(175, 96);
                    _imgGoldContinue.SetSize(42, 42);
                    _imgGoldContinue.Anchors = Anchors.None;
                    _imgGoldContinue.Visible = true;

                    _lblGold.SetPosition(224, 96);
                    _lblGold.SetSize(143, 42);
                    _lblGold.Anchors = Anchors.None;
                    _lblGold.Visible = true;

                    _lblLevel.SetPosition(32, 96);
                    _lblLevel.SetSize(137, 42);
                    _lblLevel.Anchors = Anchors.None;
                    _lblLevel.Visible = true;

                    // One row at Y 168 from heart 5 at X 248 down to heart 1 at X 120 in 32-unit
                    // steps. Each heart is 32 wide, so the five hearts touch edge to edge.
                    _imgHeart5.SetPosition(248, 168);
                    _imgHeart5.SetSize(32, 32);
                    _imgHeart5.Anchors = Anchors.None;
                    _imgHeart5.Visible = true;

                    _imgHeart4.SetPosition(216, 168);
                    _imgHeart4.SetSize(32, 32);
                    _imgHeart4.Anchors = Anchors.None;
                    _imgHeart4.Visible = true;

                    _imgHeart3.SetPosition(184, 168);
                    _imgHeart3.SetSize(32, 32);
                    _imgHeart3.Anchors = Anchors.None;
                    _imgHeart3.Visible = true;

                    _imgHeart2.SetPosition(152, 168);
                    _imgHeart2.SetSize(32, 32);
                    _imgHeart2.Anchors = Anchors.None;
                    _imgHeart2.Visible = true;

                    _imgHeart1.SetPosition(120, 168);
                    _imgHeart1.SetSize(32, 32);
                    _imgHeart1.Anchors = Anchors.None;
                    _imgHeart1.Visible = true;

                    // The new-game block starts 250 units down, 23 units below the 227-unit
                    // continue wood image, and repeats the continue layout: the text row sits at Y
                    // 342 (96 + 246) and the hearts at Y 420.
                    _imgWoodNew.SetPosition(0, 250);
                    _imgWoodNew.SetSize(400, 227);
                    _imgWoodNew.Anchors = Anchors.None;
                    _imgWoodNew.Visible = true;

                    // The same X offsets as the continue block's level label, so both labels line
                    // up vertically.
                    _lblNewLevel.SetPosition(32, 342);
                    _lblNewLevel.SetSize(137, 42);
                    _lblNewLevel.Anchors = Anchors.None;
                    _lblNewLevel.Visible = true;

                    _imgGoldNew.SetPosition(175, 342);
                    _imgGoldNew.SetSize(42, 42);
                    _imgGoldNew.Anchors = Anchors.None;
                    _imgGoldNew.Visible = true;

                    _lblNewGold.SetPosition(224, 342);
                    _lblNewGold.SetSize(143, 42);
                    _lblNewGold.Anchors = Anchors.None;
                    _lblNewGold.Visible = true;

                    // Same 32-unit X step as the continue hearts. Hearts 4 and 5 are placed at Y
                    // 419 rather than 420.
                    _imgNewHeart1.SetPosition(120, 420);
                    _imgNewHeart1.SetSize(32, 32);
                    _imgNewHeart1.Anchors = Anchors.None;
                    _imgNewHeart1.Visible = true;

                    _imgNewHeart2.SetPosition(152, 420);
                    _imgNewHeart2.SetSize(32, 32);
                    _imgNewHeart2.Anchors = Anchors.None;
                    _imgNewHeart2.Visible = true;

                    _imgNewHeart3.SetPosition(184, 420);
                    _imgNewHeart3.SetSize(32, 32);
                    _imgNewHeart3.Anchors = Anchors.None;
                    _imgNewHeart3.Visible = true;

                    _imgNewHeart4.SetPosition(216, 419);
                    _imgNewHeart4.SetSize(32, 32);
                    _imgNewHeart4.Anchors = Anchors.None;
                    _imgNewHeart4.Visible = true;

                    _imgNewHeart5.SetPosition(248, 419);
                    _imgNewHeart5.SetSize(32, 32);
                    _imgNewHeart5.Anchors = Anchors.None;
                    _imgNewHeart5.Visible = true;

                    // A 227-wide image at X 82 in the 400-wide block, centered to within half a
                    // unit: 82 + 113.5 = 195.5 against a midpoint of 200.
                    _imgContinue.SetPosition(82, 5);
                    _imgContinue.SetSize(227, 80);
                    _imgContinue.Anchors = Anchors.None;
                    _imgContinue.Visible = true;

                    // Both buttons cover exactly their block's wood image: new-game at Y 250 and
                    // continue at Y 0, each 400 by 227.
                    _btnNew.SetPosition(0, 250);
                    _btnNew.SetSize(400, 227);
                    _btnNew.Anchors = Anchors.None;
                    _btnNew.Visible = true;

                    _btnContinue.SetPosition(0, 0);
                    _btnContinue.SetSize(400, 227);
                    _btnContinue.Anchors = Anchors.None;
                    _btnContinue.Visible = true;

                    // At X 98 with width 194, so it spans 98 to 292 and is centered to within half
                    // a unit in the 400-wide block.
                    _imgNew.SetPosition(98, 265);
                    _imgNew.SetSize(194, 55);
                    _imgNew.Anchors = Anchors.None;
                    _imgNew.Visible = true;

                    // On screen the high score panel spans X 466 to 946 over the full height. Its
                    // children start 35 units in from its left edge.
                    _highScorePanel.SetPosition(466, 0);
                    _highScorePanel.SetSize(480, 544);
                    _highScorePanel.Anchors = Anchors.None;
                    _highScorePanel.Visible = true;

                    // The lower wood image spans panel Y 260 to 498 and the upper one spans 22 to
                    // 262, so the two overlap by 2 units.
                    ImageBox_15.SetPosition(35, 260);
                    ImageBox_15.SetSize(400, 238);
                    ImageBox_15.Anchors = Anchors.None;
                    ImageBox_15.Visible = true;

                    ImageBox_14.SetPosition(35, 22);
                    ImageBox_14.SetSize(400, 240);
                    ImageBox_14.Anchors = Anchors.None;
                    ImageBox_14.Visible = true;

                    // Rank rows start at Y 74 and step 42 units (74, 116, 158), but row 4 is at
                    // 194, only 36 below row 3. From there the rows step 42 again up to row 10 at
                    // 446, whose bottom is at 488.
                    _lblHs1.SetPosition(35, 74);
                    _lblHs1.SetSize(397, 42);
                    _lblHs1.Anchors = Anchors.None;
                    _lblHs1.Visible = true;

                    _lblHs2.SetPosition(35, 116);
                    _lblHs2.SetSize(397, 42);
                    _lblHs2.Anchors = Anchors.None;
                    _lblHs2.Visible = true;

                    _lblHs3.SetPosition(35, 158);
                    _lblHs3.SetSize(397, 42);
                    _lblHs3.Anchors = Anchors.None;
                    _lblHs3.Visible = true;

                    _lblHs4.SetPosition(35, 194);
                    _lblHs4.SetSize(397, 42);
                    _lblHs4.Anchors = Anchors.None;
                    _lblHs4.Visible = true;

                    _lblHs5.SetPosition(35, 236);
                    _lblHs5.SetSize(397, 42);
                    _lblHs5.Anchors = Anchors.None;
                    _lblHs5.Visible = true;

                    _lblHs6.SetPosition(35, 278);
                    _lblHs6.SetSize(393, 42);
                    _lblHs6.Anchors = Anchors.None;
                    _lblHs6.Visible = true;

                    _lblHs7.SetPosition(35, 320);
                    _lblHs7.SetSize(397, 42);
                    _lblHs7.Anchors = Anchors.None;
                    _lblHs7.Visible = true;

                    _lblHs8.SetPosition(35, 362);
                    _lblHs8.SetSize(397, 42);
                    _lblHs8.Anchors = Anchors.None;
                    _lblHs8.Visible = true;

                    _lblHs9.SetPosition(35, 404);
                    _lblHs9.SetSize(397, 42);
                    _lblHs9.Anchors = Anchors.None;
                    _lblHs9.Visible = true;

                    // The last rank row ends at 446 + 42 = 488, just above the high score button
                    // at 490.
                    _lblHs10.SetPosition(35, 446);
                    _lblHs10.SetSize(397, 42);
                    _lblHs10.Anchors = Anchors.None;
                    _lblHs10.Visible = true;

                    // The title row sits at Y 32, above rank 1 at Y 74, inside the upper wood
                    // image.
                    _lblHighScores.SetPosition(35, 32);
                    _lblHighScores.SetSize(397, 42);
                    _lblHighScores.Anchors = Anchors.None;
                    _lblHighScores.Visible = true;

                    // At panel X 265, Y 490, the button sits on screen at X 731 with its bottom
                    // edge at 490 + 54 = 544.
                    _btnHighScores.SetPosition(265, 490);
                    _btnHighScores.SetSize(214, 54);
                    _btnHighScores.Anchors = Anchors.None;
                    _btnHighScores.Visible = true;

                    // A 53 by 53 square in the top right corner, since 907 + 53 = 960.
                    _buttonSettings.SetPosition(907, 0);
                    _buttonSettings.SetSize(53, 53);
                    _buttonSettings.Anchors = Anchors.None;
                    _buttonSettings.Visible = true;

                    // Covers the full screen but is the only widget this branch hides. The
                    // constructor's continue and confirm handlers make it visible.
                    _loadingImage.SetPosition(0, 0);
                    _loadingImage.SetSize(960, 544);
                    _loadingImage.Anchors = Anchors.None;
                    _loadingImage.Visible = false;

                    // Bottom left corner, since 490 + 54 = 544.
                    _buttonBack.SetPosition(0, 490);
                    _buttonBack.SetSize(89, 54);
                    _buttonBack.Anchors = Anchors.None;
                    _buttonBack.Visible = true;

                    // A full-width strip from Y 207 to 357. The constructor hides it after layout,
                    // so it appears only when new game is chosen.
                    _pnlConfirmation.SetPosition(0, 207);
                    _pnlConfirmation.SetSize(960, 150);
                    _pnlConfirmation.Anchors = Anchors.None;
                    _pnlConfirmation.Visible = true;

                    // Inset by 5 on each side of the strip, leaving the outer panel's color as a
                    // border.
                    _pnlConfirmInside.SetPosition(5, 5);
                    _pnlConfirmInside.SetSize(950, 140);
                    _pnlConfirmInside.Anchors = Anchors.None;
                    _pnlConfirmInside.Visible = true;

                    // The wood image is 145 tall inside the 140-tall inner panel, and the inner
                    // panel's Clip cuts off its last 5 units.
                    ImageBox_6.SetPosition(0, 0);
                    ImageBox_6.SetSize(950, 145);
                    ImageBox_6.Anchors = Anchors.None;
                    ImageBox_6.Visible = true;

                    // The question spans the inner panel's full 950-unit width, and its center
                    // alignment centers the text across the strip.
                    _lblReset.SetPosition(0, 9);
                    _lblReset.SetSize(950, 45);
                    _lblReset.Anchors = Anchors.None;
                    _lblReset.Visible = true;

                    // The yes and no buttons share the row at Y 70 and are each 214 wide. Yes runs
                    // from 202 to 416 and No from 533 to 747, which leaves gaps of 202, 117 and
                    // 203 across the 950-unit width.
                    _btnNo.SetPosition(533, 70);
                    _btnNo.SetSize(214, 56);
                    _btnNo.Anchors = Anchors.None;
                    _btnNo.Visible = true;

                    _btnYes.SetPosition(202, 70);
                    _btnYes.SetSize(214, 56);
                    _btnYes.Anchors = Anchors.None;
                    _btnYes.Visible = true;

                    break;
            }
            // Recorded only after every widget is placed, for onShowing and onShown to read.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Sets fixed placeholder text on every label; no language lookup happens here. The
        /// constructor overwrites the gold, level and ten rank labels right after. The new-game
        /// level and gold labels, the title and the reset question keep these strings.
        /// </summary>
        public void UpdateLanguage()
        {
            // A seven-digit sample value, also used in the rank samples below.
            _lblGold.Text = "9999999";

            _lblLevel.Text = "Level XX";

            _lblNewLevel.Text = "Level 1";

            _lblNewGold.Text = "0";

            // Every rank gets the same sample text. The constructor replaces each one with the
            // real rank number, gold and level.
            _lblHs1.Text = "0) Gold: 9999999, Level: 64";

            _lblHs2.Text = "0) Gold: 9999999, Level: 64";

            _lblHs3.Text = "0) Gold: 9999999, Level: 64";

            _lblHs4.Text = "0) Gold: 9999999, Level: 64";

            _lblHs5.Text = "0) Gold: 9999999, Level: 64";

            _lblHs6.Text = "0) Gold: 9999999, Level: 64";

            _lblHs7.Text = "0) Gold: 9999999, Level: 64";

            _lblHs8.Text = "0) Gold: 9999999, Level: 64";

            _lblHs9.Text = "0) Gold: 9999999, Level: 64";

            _lblHs10.Text = "0) Gold: 9999999, Level: 64";

            _lblHighScores.Text = "Local High Scores";

            // The only text on the confirmation panel. The yes and no buttons show icons rather
            // than text.
            _lblReset.Text = "Start New Game?";
        }

        /// <summary>
        /// Branches on the orientation recorded by SetWidgetLayout, for work tied to the scene
        /// being shown. Both branches return without changing anything.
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
        /// Same shape as onShowing, for the point after the scene is shown. Both branches also
        /// return without changes.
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
    }
}
