/*
 * Scene behind the adventure menu. It shows the AdventureUIS panel and keeps the main theme
 * selected. Each frame it reads the gamepad: Back returns to character selection, and Select opens
 * the settings panel over the menu.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Graphics;

namespace CreaturesAndCastles
{
	public class AdventureSelectScene : Scene
	{		
		public AdventureSelectScene ()
		{
			Camera.SetViewFromViewport ();

			this.ScheduleUpdate ((int)UpdatePriority.NormalUpdate);
			
			Sce.PlayStation.HighLevel.UI.UISystem.SetScene(new CCUI.AdventureUIS(), new Sce.PlayStation.HighLevel.UI.CrossFadeTransition ());

			int newSongIndex = (int)AppMain.AssetList.Music.Index.MainTheme;
			// SongChanged is raised only when the index differs, so arriving from another
			// main-theme scene leaves the flag alone.
			if (AppMain.CurrentSong != newSongIndex)
			{
				AppMain.CurrentSong = newSongIndex;
				AppMain.SongChanged = true;
			}
			this.RegisterDisposeOnExitRecursive ();
		}

		public override void Update (float dt)
		{
			if ((Global.ButtonDown & GamePadButtons.Back) != 0
				&& (Global.PrevButtonDown & GamePadButtons.Back) == 0)
			{
				Director.Instance.ReplaceScene(new CharacterSelectScene());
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
