/*
 * Ends a run: it shows EndGameUIS, requests the main theme, resets the current level set's save,
 * then fades the text in and returns to SplashScene on a touch.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles
{
	public class EndGameScene : Scene
	{
        public EndGameScene()
		{
            Camera.SetViewFromViewport();

            this.ScheduleUpdate(1);

            _UI = new CCUI.EndGameUIS();
			int newSongIndex = (int)AppMain.AssetList.Music.Index.MainTheme;
			if (AppMain.CurrentSong != newSongIndex)
			{
				AppMain.CurrentSong = newSongIndex;
				AppMain.SongChanged = true;
			}
            Sce.PlayStation.HighLevel.UI.UISystem.SetScene(_UI, new Sce.PlayStation.HighLevel.UI.CrossFadeTransition());
			// Index 0 is the medieval set and 1 the other, the order NewSave builds them in.
			CreaturesAndCastlesGameSettings.RestartGame((Global.Medieval ? 0 : 1));
		}

		private float _timeFromStart = 0f;
		public override void Update(float dt)
		{
			_timeFromStart += dt;
			// At 0.01 per update the text needs about 100 updates after the two-second mark to
			// become opaque; touches before that mark are ignored.
			if (_timeFromStart >= 2)
			{
				if (_UI.ImgText.Alpha<1)
					_UI.ImgText.Alpha+=0.01f;
			}
			
			if (_timeFromStart >= 2 && Global.TouchList.Count > 0)
				Director.Instance.ReplaceScene(new SplashScene());
			
			base.Update(dt);
		}
		
		private CCUI.EndGameUIS _UI;
	}
}
