/*
 * Shows the save-selection UI and, once that UI's loading image turns visible, replaces itself
 * with the in-game scene.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	public class SaveSelectScene : Sce.PlayStation.HighLevel.GameEngine2D.Scene
	{
		private CCUI.SaveSelectUIS _UI;
		
		public SaveSelectScene ()
		{
			Camera.SetViewFromViewport();
			ScheduleUpdate(1);
			
			_UI = new CCUI.SaveSelectUIS();
			UISystem.SetScene(_UI, new CrossFadeTransition());
			
			Int32 theSong = (int)AppMain.AssetList.Music.Index.MainTheme;
			// A change is flagged only when another song is current, so the main theme is not
			// restarted.
			if(theSong != AppMain.CurrentSong)
			{
				AppMain.CurrentSong = theSong;
				AppMain.SongChanged = true;
			}
			
			RegisterDisposeOnExitRecursive();
		}
		
		public override void Update (float dt)
		{
			if(_UI.LoadingImage.Visible)
			{
				// Polled every update, because the UI signals the choice only by making its
				// loading image visible.
				Director.Instance.ReplaceScene(new InGameScene());
			}
			
			base.Update(dt);
		}
	}
}
