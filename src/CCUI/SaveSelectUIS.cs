/*
 * Sets up the save-select scene from saved progress and wires its touch handlers. The constructor
 * builds the widgets, swaps in a custom font and hides the confirmation panel. It fills the ranks,
 * hearts and continue block from the level set at index 0 when Global.Medieval is set and index 1
 * otherwise, then attaches handlers. Starting a new game goes through the confirmation panel:
 * _btnNew shows it, _btnNo hides it, and _btnYes restarts the save and shows the loading image.
 * While the panel is visible, the back, continue, new-game and high score buttons ignore touches.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.UI;
using Director = Sce.PlayStation.HighLevel.GameEngine2D.Director;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;
using CreaturesAndCastles;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;

namespace CCUI
{
    public partial class SaveSelectUIS : Sce.PlayStation.HighLevel.UI.Scene
    {
        /// <summary>
        /// Rank labels in rank order, so list index i holds rank i + 1.
        /// </summary>
        private readonly List<Label> _hsLabels = new List<Label>();

        private ImageAsset _emptyHeartImage;
        private ImageAsset _fullHeartImage;

        /// <summary>
        /// Gives code outside this class access to the loading image widget.
        /// </summary>
        public ImageBox LoadingImage
        {
            get { return _loadingImage; }
        }




        public SaveSelectUIS()
        {
            InitializeWidget();

            // One 42-point font instance, shared by every text widget assigned below.
            var font = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 42, FontStyle.Regular);


            _lblGold.Font = font;
            _lblHighScores.Font = font;
            _lblLevel.Font = font;
            _lblNewGold.Font = font;
            _lblNewLevel.Font = font;

            _btnNew.TextFont = font;
            _btnContinue.TextFont = font;
            _btnYes.TextFont = font;
            _btnNo.TextFont = font;
            _lblReset.Font = font;

            // Hides the confirmation panel that the layout left visible and disables its yes and
            // no buttons.
            HideConfirmationPanel();

            _hsLabels.Add(_lblHs1);
            _hsLabels.Add(_lblHs2);
            _hsLabels.Add(_lblHs3);
            _hsLabels.Add(_lblHs4);
            _hsLabels.Add(_lblHs5);
            _hsLabels.Add(_lblHs6);
            _hsLabels.Add(_lblHs7);
            _hsLabels.Add(_lblHs8);
            _hsLabels.Add(_lblHs9);
            _hsLabels.Add(_lblHs10);

            var i = 0;
            foreach (var lbl in _hsLabels)
            {
                lbl.Font = font;
                // The high score list needs at least ten entries, since entry i fills label i. For
                // example, entry 0 with Gold 1200 and BestLevel 7 gives "1) Gold: 1200  Level: 7".
                var hsList = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].HighScoreList;
                lbl.Text = string.Format("{0}) Gold: {1}  Level: {2}", i + 1, hsList[i].Gold, hsList[i].BestLevel);

                // Ranks one, two and three each get their own color; ranks four to ten share a
                // fourth color.
                if (i == 0)
                    lbl.TextColor = new UIColor(253f / 255f, 208f / 255f, 23f / 255f, 1f);
                else if (i == 1)
                    lbl.TextColor = new UIColor(188f / 255f, 192f / 255f, 204f / 255f, 1f);
                else if (i == 2)
                    lbl.TextColor = new UIColor(205f / 255f, 127f / 255f, 50f / 255f, 1f);
                else
                    lbl.TextColor = new UIColor(195f / 255f, 253f / 255f, 184f / 255f, 1f);

                i++;
            }

            // Exactly one character button shows, chosen by Global.MalePlayer.
            _buttonMale.Visible = Global.MalePlayer;
            _buttonFemale.Visible = !Global.MalePlayer;

            _emptyHeartImage = new ImageAsset("/Application/assets/HeartEmpty.png");
            _fullHeartImage = new ImageAsset("/Application/assets/HeartFull.png");
            var currentHearts = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].CurrentNumberHearts;

            // Heart N becomes empty when the count is below N and full otherwise. Hearts 5 and 4
            // test heart 3's current image path, so they must run before heart 3 changes. For
            // example, a count of 3 empties hearts 5 and 4 and leaves hearts 1 to 3 full.
            if (currentHearts < 5 && _imgHeart3.Image.FilePath != _emptyHeartImage.FilePath)
                _imgHeart5.Image = new ImageAsset(_emptyHeartImage.FilePath);
            else if (currentHearts > 4 && _imgHeart3.Image.FilePath != _fullHeartImage.FilePath)
                _imgHeart5.Image = _fullHeartImage;

            if (currentHearts < 4 && _imgHeart3.Image.FilePath != _emptyHeartImage.FilePath)
                _imgHeart4.Image = new ImageAsset(_emptyHeartImage.FilePath);
            else if (currentHearts > 3 && _imgHeart3.Image.FilePath != _fullHeartImage.FilePath)
                _imgHeart4.Image = _fullHeartImage;

            if (currentHearts < 3 && _imgHeart3.Image.FilePath != _emptyHeartImage.FilePath)
                _imgHeart3.Image = new ImageAsset(_emptyHeartImage.FilePath);
            else if (currentHearts > 2 && _imgHeart3.Image.FilePath != _fullHeartImage.FilePath)
                _imgHeart3.Image = _fullHeartImage;

            if (currentHearts < 2 && _imgHeart2.Image.FilePath != _emptyHeartImage.FilePath)
                _imgHeart2.Image = _emptyHeartImage;
            else if (currentHearts > 1 && _imgHeart2.Image.FilePath != _fullHeartImage.FilePath)
                _imgHeart2.Image = _fullHeartImage;

            if (currentHearts < 1 && _imgHeart1.Image.FilePath != _emptyHeartImage.FilePath)
                _imgHeart1.Image = _emptyHeartImage;
            else if (currentHearts > 0 && _imgHeart1.Image.FilePath != _fullHeartImage.FilePath)
                _imgHeart1.Image = _fullHeartImage;

            // The background follows the same level-set choice as the save lookups; the layout's
            // default image stays only when Global.Medieval is true.
            if (!Global.Medieval)
            {
                _imageBackground.Image = new ImageAsset("/Application/assets/title-back1.jpg");
            }

            // Settings is pushed on top of this screen, so it stays in place underneath. The
            // confirmation panel does not block this button. Each button acts on the first frame
            // of a touch only, as the event comes on each frame that the touch lasts.
            _buttonSettings.TouchEventReceived += (sender, e) =>
            {
                if (Global.PreviousTouches.Count > 0)
                    return;
                UISystem.PushScene(new SettingsUIS(false));
            };
            _buttonBack.TouchEventReceived += (sender, e) =>
            {
                if (Global.PreviousTouches.Count > 0)
                    return;
                // While the confirmation panel is visible, leaving the scene is blocked.
                if(_pnlConfirmation.Visible)
                    return;

                Director.Instance.ReplaceScene(new AdventureSelectScene());
            };


            _btnContinue.TouchEventReceived += (sender, e) =>
                {
                    if (Global.PreviousTouches.Count > 0)
                        return;
                    if (_pnlConfirmation.Visible)
                        return;

                    // Resumes at the saved level index, then shows the loading image.
                    Global.LevelIndex = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].CurrentLevelIndex;
                    _loadingImage.Visible = true;
                };

            _btnNew.TouchEventReceived += (sender, e) =>
                {
                    if (Global.PreviousTouches.Count > 0)
                        return;
                    if (_pnlConfirmation.Visible)
                        return;

                    DisplayConfirmationPanel();
                };

            _btnNo.TouchEventReceived += (sender, e) =>
            {
                if (Global.PreviousTouches.Count > 0)
                    return;
                HideConfirmationPanel();
            };

            _btnYes.TouchEventReceived += (sender, e) =>
                {
                    if (Global.PreviousTouches.Count > 0)
                        return;
                    HideConfirmationPanel();
                    // Resets the save for the current level set and starts again from level 1.
                    Global.LevelIndex = 1;
                    CreaturesAndCastlesGameSettings.RestartGame(Global.Medieval ? 0 : 1);
                    _loadingImage.Visible = true;
                };

            _btnHighScores.TouchEventReceived += (sender, e) =>
            {
                if (Global.PreviousTouches.Count > 0)
                    return;
                if (_pnlConfirmation.Visible)
                    return;

                UISystem.PushScene(new ScoreBoardUI());
            };

				// For example, a CurrentLevelIndex of 4 shows "Level 4".
				_lblLevel.Text = string.Format("Level {0}", CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].CurrentLevelIndex);
				_lblGold.Text = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].TotalGoldCount.ToString();

            // With no gold saved, the continue block is hidden and its button disabled. The game
            // panel then moves up 250 units: in the horizontal layout panel Y 22 becomes -228,
            // which puts the new-game block on screen at 22.
            if (CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].TotalGoldCount == 0)
            {
                _imgWoodContinue.Visible = false;
                _imgGoldContinue.Visible = false;

                _btnContinue.Enabled = false;
                _btnContinue.Visible = false;

                _lblGold.Visible = false;
                _lblLevel.Visible = false;
                _imgHeart1.Visible = false;
                _imgHeart2.Visible = false;
                _imgHeart3.Visible = false;
                _imgHeart4.Visible = false;
                _imgHeart5.Visible = false;

                _gamePanel.Y -= 250;
            }
        }

        /// <summary>
        /// Shows the panel and its direct children, of which _pnlConfirmInside is the only one. The
        /// widgets inside it keep the visibility the layout gave them.
        /// </summary>
        private void DisplayConfirmationPanel()
        {
            _pnlConfirmation.Visible = true;


            foreach (var child in _pnlConfirmation.Children)
            {
                child.Visible = true;
            }

            _btnYes.Enabled = true;
            _btnNo.Enabled = true;
        }

        /// <summary>
        /// Hides the panel and its child, and disables yes and no so they take no touches while
        /// hidden.
        /// </summary>
        private void HideConfirmationPanel()
        {
            _pnlConfirmation.Visible = false;


            foreach (var child in _pnlConfirmation.Children)
            {
                child.Visible = false;
            }

            _btnYes.Enabled = false;
            _btnNo.Enabled = false;
        }
    }
}
