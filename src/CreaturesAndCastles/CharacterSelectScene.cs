/*
 * Scene for character selection. It shows the CharacterSelectUIS panel, loads the saved settings
 * and keeps the main theme selected. Each frame it refreshes the panel's buttons before reading
 * the gamepad: Back returns to the splash scene and Select pushes the settings panel.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	public class CharacterSelectScene : Scene
	{
		private CCUI.CharacterSelectUIS _UI;
		
		public CharacterSelectScene ()
		{
			Camera.SetViewFromViewport ();

			this.ScheduleUpdate ((int)UpdatePriority.NormalUpdate);
			
			_UI = new CCUI.CharacterSelectUIS ();
			Sce.PlayStation.HighLevel.UI.UISystem.SetScene (_UI, new Sce.PlayStation.HighLevel.UI.CrossFadeTransition ());
			CreaturesAndCastlesGameSettings.LoadSave ();
			
			int newSongIndex = (int)AppMain.AssetList.Music.Index.MainTheme;
			
			if (AppMain.CurrentSong != newSongIndex)
			{
				AppMain.CurrentSong = newSongIndex;
				AppMain.SongChanged = true;
			}
			
			this.RegisterDisposeOnExitRecursive ();
		}

		public override void Update (float dt)
		{
			this._UI.UpdateButtons ();
			
			// A button counts only on the frame it goes from up to down, so holding Back replaces
			// the scene once rather than every frame.
			if ((Global.ButtonDown & GamePadButtons.Back) != 0
			    && (Global.PrevButtonDown & GamePadButtons.Back) == 0)
			{
				Director.Instance.ReplaceScene(new SplashScene());
			}
			
			if ((Global.ButtonDown & GamePadButtons.Select) != 0
				&& (Global.PrevButtonDown & GamePadButtons.Select) == 0)
			{
				Sce.PlayStation.HighLevel.UI.UISystem.PushScene(new CCUI.SettingsUIS(false));				
			}
			
			base.Update (dt);
		}
	}
}
