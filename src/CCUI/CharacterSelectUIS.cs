/*
 * Sets up the character select scene: it builds the widgets, picks one of two backgrounds at
 * random, starts the arrows fully opaque and wires a touch handler on every button. Picking a hero
 * records the choice in Global.MalePlayer and replaces the Director's scene with the adventure
 * select scene. The settings button pushes a settings UI scene on top instead. UpdateButtons moves
 * the arrow alpha one step per call, bouncing between 0.2 and 1.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using CreaturesAndCastles;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Input;


namespace CCUI
{

    public partial class CharacterSelectUIS : Sce.PlayStation.HighLevel.UI.Scene
    {
        public CharacterSelectUIS()
        {
            // This must come first, because the statements below use widget fields that are null
            // until it runs.
            InitializeWidget();

            // The property sets both arrows' Alpha. With _increaseAlpha false, they dim from here.
            ArrowAlpha = 1f;

            Random r = new Random();
            // Next(2) returns 0 or 1, so about half the time the background set in
            // InitializeWidget is replaced.
            if (r.Next(2) == 0)
            {
                _imageBackground.Image = new ImageAsset ("/Application/assets/title-back1.jpg", false);
            }


            // Each arrow does the same as the hero button of its side. The flag is set before the
            // next scene is built, so it already holds the choice when that scene is created.
            // The event comes on each frame of a touch; only its first one acts.
            _btnBoyArrow.TouchEventReceived += (object sender, TouchEventArgs e) => 
            {
                if (Global.PreviousTouches.Count > 0) return;
                Global.MalePlayer = true;
                Director.Instance.ReplaceScene(new AdventureSelectScene(   ));
    	    };

            _btnGirlArrow.TouchEventReceived += (object sender, TouchEventArgs e) => 
            {
                if (Global.PreviousTouches.Count > 0) return;
                Global.MalePlayer = false;
                Director.Instance.ReplaceScene(new AdventureSelectScene(   ));
    	    };

            _buttonMale.TouchEventReceived += (object sender, TouchEventArgs e) => 
            {
                if (Global.PreviousTouches.Count > 0) return;
                Global.MalePlayer = true;
                Director.Instance.ReplaceScene(new AdventureSelectScene(   ));
    	    };

            _buttonFemale.TouchEventReceived += (object sender, TouchEventArgs e) => 
            {
                if (Global.PreviousTouches.Count > 0) return;
                Global.MalePlayer = false;
                Director.Instance.ReplaceScene(new AdventureSelectScene(   ));
    	    };
            _buttonSettings.TouchEventReceived +=  (object sender, TouchEventArgs e) =>
    		{
    		    if (Global.PreviousTouches.Count > 0) return;
    		    // The settings scene is pushed on the UI scene stack rather than replacing the
    		    // Director scene, so this screen stays beneath it.
    		    UISystem.PushScene(new SettingsUIS(false));
    		};
        }

        public void UpdateButtons()
        {
            // Each step is 0.006. Falling from 1, it takes 134 calls to reach 1 - 134 × 0.006 =
            // 0.196, which flips the direction, and about as many to climb back. The value can
            // pass either limit slightly before the flip.
            if (_increaseAlpha)
            {
                ArrowAlpha += 0.006f;
                if (ArrowAlpha >= 1.0f)
                    _increaseAlpha = false;
            }
            else
            {
                ArrowAlpha -= 0.006f;
                if (ArrowAlpha <= 0.2f)
                    _increaseAlpha = true;
            }
        }

        /// <summary>
        /// The setter copies the value onto both arrow buttons, so each fade step shows at once.
        /// </summary>
        private float ArrowAlpha
        {
            get { return _arrowAlpha; }
            set
            {
                _arrowAlpha = value;

                _btnBoyArrow.Alpha = _arrowAlpha;
                _btnGirlArrow.Alpha = _arrowAlpha;
            }
        }
    }
}
