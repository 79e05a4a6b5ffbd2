/*
 * Opening scene that draws a logo centred on screen, clears any UI, selects the main theme and
 * sets cross-fade transitions for later UI pushes and pops. Its Update counts elapsed time and,
 * after ten seconds or on a fresh touch, cross-fades once into character selection. OnExit
 * releases the logo texture it loaded.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	public class SplashScene : Scene
	{
		Texture2D _logoTexture;
		TextureInfo _logoTI;
		SpriteTile _logoSprite;
		
		private float _elapsedGametime = 0.0f;
		
		private bool _charSceneStarted = false;
		
		public SplashScene()
		{
			Camera.SetViewFromViewport();
			
			this.ScheduleUpdate((int)UpdatePriority.NormalUpdate);
			
			// set current UI to nothing so it doesn't fade in in the next scene
			Sce.PlayStation.HighLevel.UI.UISystem.SetScene(null);
			
			this.RegisterDisposeOnExitRecursive();
			
			_logoTexture = new Texture2D("/Application/Content/Textures/Common/logo.png", false);
			_logoTI = new TextureInfo(_logoTexture);
			_logoSprite = new SpriteTile(_logoTI);
			_logoSprite.Position = new Vector2(Director.Instance.GL.Context.Screen.Width / 2.0f, Director.Instance.GL.Context.Screen.Height / 2.0f);
			
			// The quad is sized to the texture's pixel dimensions before CenterSprite, so the
			// centring uses that size.
			_logoSprite.Quad.S = _logoTI.TextureSizef;
			_logoSprite.CenterSprite();
			
			this.AddChild(_logoSprite);
			_logoSprite.RegisterDisposeOnExitRecursive();
			
			int newSongIndex = (int)AppMain.AssetList.Music.Index.MainTheme;
			if (AppMain.CurrentSong != newSongIndex)
			{
				AppMain.CurrentSong = newSongIndex;
				AppMain.SongChanged = true;
			}
			
			Sce.PlayStation.HighLevel.UI.UISystem.ScenePopTransition = new Sce.PlayStation.HighLevel.UI.CrossFadeTransition();
			Sce.PlayStation.HighLevel.UI.UISystem.ScenePushTransition = new Sce.PlayStation.HighLevel.UI.CrossFadeTransition();
		}
		
		public override void OnEnter ()
		{					
			base.OnEnter ();
		}

		public override void OnExit ()
		{
			_logoTexture.Dispose();
			_logoTI.Dispose();
			
			base.OnExit ();
		}
		
		public override void Update (float dt)
		{
			_elapsedGametime += dt;
			// Until the touch history exists, no transition is considered and base.Update is
			// skipped, though time still accrues.
			if(Global.PreviousTouches == null) return;
			if (_elapsedGametime >= 10.0f || (Global.TouchList.Count > 0 && Global.PreviousTouches.Count == 0)) {
				// _charSceneStarted stops later frames, while the one-second transition runs, from
				// starting a second replacement.
				if (Director.Instance.CurrentScene.IsRunning && !_charSceneStarted)
				{
					_charSceneStarted = true;
					
					TransitionCrossFade transition = new TransitionCrossFade(new CharacterSelectScene());
					transition.Duration = 1.0f;
					// Cubic ease-out: the fade moves quickly at first and slows toward the end.
					transition.Tween = new DTween((x) => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.PowEaseOut(x, 3));
					Director.Instance.ReplaceScene(transition);
				}
			}
			base.Update(dt);
		}
	}
}
