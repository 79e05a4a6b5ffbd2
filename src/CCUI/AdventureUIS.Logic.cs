/*
 * Sets up the adventure-choice screen. It builds the widgets and shows only one of the two gender
 * buttons, chosen by Global.MalePlayer. It sometimes swaps the background image. It then wires the
 * touch handlers: Back returns to CharacterSelectScene, and the two castle buttons record
 * Global.Medieval before moving on to SaveSelectScene. Settings opens SettingsUIS on top of this
 * scene.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace CCUI
{
	public partial class AdventureUIS : Sce.PlayStation.HighLevel.UI.Scene
	{
		public AdventureUIS ()
		{
			// Must run first, because it creates every widget field that the lines below read and
			// assign.
			InitializeWidget();

			_buttonMale.Visible = CreaturesAndCastles.Global.MalePlayer;
			_buttonFemale.Visible = !CreaturesAndCastles.Global.MalePlayer;

			Random rand = new Random();
			// rand.Next(2) yields 0 or 1, so about half the time the title-back.jpg background set
			// by InitializeWidget is replaced with title-back1.jpg.
			if(rand.Next(2) == 0)
			{
				_imageBackground.Image = new ImageAsset("/Application/assets/title-back1.jpg", false);
			}



			// to register an event for the touch of a widget
			// (it comes on each frame of a touch, so each handler acts on the first one only)

			_buttonBack.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				Director.Instance.ReplaceScene(new CreaturesAndCastles.CharacterSelectScene());
			};

			_buttonDarkCastle.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// The flag is written before SaveSelectScene is constructed, so any code reading
				// Global.Medieval from then on sees this choice.
				CreaturesAndCastles.Global.Medieval = false;
				Director.Instance.ReplaceScene(new CreaturesAndCastles.SaveSelectScene());
			};
			_buttonMedieval.TouchEventReceived += (sender, e) => {
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				CreaturesAndCastles.Global.Medieval = true;
				Director.Instance.ReplaceScene(new CreaturesAndCastles.SaveSelectScene());
			};

			_buttonSettings.TouchEventReceived += (sender, e) => 
			{
				if(CreaturesAndCastles.Global.PreviousTouches.Count > 0) return;
				// PushScene places the settings scene on top and keeps this scene beneath it,
				// unlike the other buttons, which replace the scene.
				UISystem.PushScene(new SettingsUIS(false));
			};
		}
	}
}
