/*
 * Runs the game: it sets the volume levels, loads three background tracks, starts the first one
 * and initializes the 2D director and UI system. It then starts a pool thread for sound effects,
 * opens a SplashScene and loops forever. Each pass updates and renders the director and UI, stores
 * the last frame's touch and gamepad data and reads new input. When the current track ends, it
 * chooses the next track from the scene that is showing. Sound effects are queued as actions under
 * a lock, and SoundThread plays them in order.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.JsonHelper;
using Sce.PlayStation.Core.Input;
using System.Collections.Generic;
using System.Threading;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class AppMain
    {
		/// <summary>
		/// Holds one cached player for each sound name. GetSoundPlayer creates it on first use and
		/// returns the same player on every later call.
		/// </summary>
		private static Dictionary<string, SoundPlayer> _soundDictionary = new Dictionary<string, SoundPlayer>();
		/// <summary>
		/// Shared between the calling threads and SoundThread. Every Enqueue and Dequeue is done
		/// while holding a lock on this queue.
		/// </summary>
		private static Queue<Action> _soundQueue = new Queue<Action>();
		private static float _masterVolume, _musicVolume, _soundVolume;
		public static BgmPlayer SongPlayer;
		public static Bgm[] Songs;
		public static bool SongChanged { get; set; }
		public static int CurrentSong { get; set; }
		/// <summary>
		/// Names the indices of Songs; the menu song is the main theme at index 0.
		/// </summary>
		public static class AssetList
		{
			public static class Music
			{
				public enum Index { MainTheme = 0 }
			}
		}
		public static float MasterVolume
		{
			get { return _masterVolume; }
			set
			{
				_masterVolume = FMath.Clamp(value, 0.0f, 1.0f);

				// Music volume is the product of the two levels. For example, master 1 and music
				// 0.5 give a player volume of 0.5.
				if (SongPlayer != null) SongPlayer.Volume = MasterVolume * MusicVolume;
			}
		}
		public static float MusicVolume
		{
			get { return _musicVolume; }
			set
			{
				_musicVolume = FMath.Clamp(value, 0.0f, 1.0f);

				if (SongPlayer != null) SongPlayer.Volume = MasterVolume * MusicVolume;
			}
		}
		public static float SoundVolume
		{
			get { return _soundVolume; }
			set
			{
				// No player is changed here. Sound effects read this value only when their queued
				// action runs, so the next play uses the new level.
				_soundVolume = FMath.Clamp(value, 0.0f, 1.0f);
			}
		}
        public static void Main (string[] args)
        {
			MasterVolume = 1f;
			SoundVolume = 1f;
			MusicVolume = 0.5f;
			Songs = new Bgm[3];
			Songs[0] = new Bgm("/Application/Content/Audio/Music/maintheme.mp3");
			Songs[1] = new Bgm("/Application/Content/Audio/Music/medieval.mp3");
			Songs[2] = new Bgm("/Application/Content/Audio/Music/darkcastle.mp3");
			SongPlayer = Songs[0].CreatePlayer();
			CurrentSong = (int)AssetList.Music.Index.MainTheme;
			SongPlayer.Volume = MasterVolume * MusicVolume;
			SongPlayer.Play();
			// With looping off, the track ends and its Status becomes Stopped, which lets the main
			// loop below choose the next track.
			SongPlayer.Loop = false;
            Director.Initialize(500,400);
            UISystem.ScenePopTransition = new CrossFadeTransition();
            UISystem.ScenePushTransition = new CrossFadeTransition();

            JsonHelper.Initialize("YOUR_APP_ID");
            Sce.PlayStation.Core.Services.Network.AuthGetTicket();
            UISystem.Initialize(Director.Instance.GL.Context);
			ThreadPool.QueueUserWorkItem(SoundThread);
            Director.Instance.RunWithScene(new SplashScene(),true);
            while(true)
            {
                SystemEvents.CheckEvents();
                Director.Instance.Update();
                Director.Instance.Render();
				// The last frame's values are saved before new data is read, so other code can
				// compare the two frames to find new presses.
				Global.PreviousTouches = Global.TouchList;
				Global.TouchList = Touch.GetData(0);
				Global.PrevButtonDown = Global.ButtonDown;
				Global.ButtonDown = GamePad.GetData(0).Buttons;
				UISystem.Update(Global.TouchList);
                UISystem.Render();
                Director.Instance.GL.Context.SwapBuffers();
                Director.Instance.PostSwap();

				// In InGameScene, Global.Medieval picks medieval.mp3 at index 1, otherwise
				// darkcastle.mp3 at index 2. Any other scene goes back to the main theme.
				if (SongPlayer.Status == BgmStatus.Stopped)
				{
					if (Director.Instance.CurrentScene.GetType() == typeof(InGameScene))
					{
						CurrentSong = Global.Medieval ? 1 : 2;
					}
					else
					{
						CurrentSong = (int)AssetList.Music.Index.MainTheme;
					}
					SongChanged = true;
				}

				// Other code can set SongChanged to switch tracks at once. The old player is
				// disposed before its replacement is created.
				if (SongChanged)
				{
					SongPlayer.Dispose();
					SongPlayer = Songs[CurrentSong].CreatePlayer();
					SongPlayer.Volume = MusicVolume * MasterVolume;
					SongPlayer.Play();
					SongChanged = false;
				}
            }
        }

		public static void PlaySound(string soundName)
		{
			var soundPlayer = GetSoundPlayer(soundName);
			// Allows only one instance of a sound at a time. The volume is read when the action
			// runs, not when it is queued.
			if (soundPlayer.Status == SoundStatus.Playing) return;
			var action = new System.Action(() =>
			{
				soundPlayer.Volume = SoundVolume * MasterVolume;
				soundPlayer.Play();
			});
			
			lock (_soundQueue)
			{
				_soundQueue.Enqueue(action);
			}
		}
		public static void PlayStereoSound(string soundName, Vector2 relativePosition, bool withPath = false, bool multiPlay = false)
		{
			var soundPlayer = GetSoundPlayer(soundName, withPath);
			// With multiPlay set, this check is skipped and the same cached player is queued
			// again.
			if (!multiPlay && soundPlayer.Status == SoundStatus.Playing) return;
			var action = new System.Action(() =>
			{
				// The volume falls with the square of distance. For a position of (0.5, 0), d is
				// 0.5, the volume factor is 0.25 and the pan is 0.5.
				var d = 1f - relativePosition.Length();
				soundPlayer.Volume = SoundVolume * MasterVolume * (d * d);
				soundPlayer.Pan = relativePosition.X;
				soundPlayer.Play();
			});

			lock (_soundQueue)
			{
				_soundQueue.Enqueue(action);
			}

		}

		private static SoundPlayer GetSoundPlayer(string soundName, bool withPath = false)
		{
			SoundPlayer soundPlayer = null;
			if (!_soundDictionary.ContainsKey(soundName))
			{
				// Without withPath the name becomes a file name, so "click" loads
				// /Application/Content/Audio/Sounds/click.wav.
				soundPlayer = new Sound(withPath ? soundName : String.Format("/Application/Content/Audio/Sounds/{0}.wav", soundName)).CreatePlayer();
				_soundDictionary[soundName] = soundPlayer;
			}
			else
			{
				soundPlayer = _soundDictionary[soundName];
			}
			return soundPlayer;
		}

		private static void SoundThread(object obj)
		{
			while(true)
			{
				// Count is read without the lock and then checked again inside it. The action runs
				// while the lock is held, so callers wait to enqueue until it returns.
				if (_soundQueue.Count > 0)
				{
					lock (_soundQueue)
					{
						if (_soundQueue.Count > 0)
						{
							var action = _soundQueue.Dequeue();
							action();
						}
					}
				}
			}
		}
    }
}
