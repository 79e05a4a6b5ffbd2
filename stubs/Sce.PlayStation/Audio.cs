// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. Audio: music and sounds play silently and print one line per Play.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Audio
{
	public enum BgmStatus
	{
		Stopped,
		Playing
	}

	public enum SoundStatus
	{
		Stopped,
		Playing
	}

	/// <summary>A music file (mp3); throws FileNotFoundException if it is missing.</summary>
	public class Bgm
	{
		private string _path;

		public Bgm(string path)
		{
			Device.RequireFile(path);
			_path = path;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(_path);
		}
	}

	/// <summary>
	/// Plays a track until it is disposed or the input script says <c>musicend</c> (the track
	/// reaches its end). Each Play prints <c>music: &lt;file&gt; volume=&lt;v&gt;</c>.
	/// </summary>
	public class BgmPlayer : IDisposable
	{
		private static readonly List<BgmPlayer> _live = new List<BgmPlayer>();

		private string _path;
		private BgmStatus _status = BgmStatus.Stopped;

		internal BgmPlayer(string path)
		{
			_path = path;
			Volume = 1.0f;
			lock (_live)
			{
				_live.Add(this);
			}
		}

		public float Volume { get; set; }

		public bool Loop { get; set; }

		public BgmStatus Status
		{
			get { return _status; }
		}

		public void Play()
		{
			_status = BgmStatus.Playing;
			Console.Out.WriteLine("music: " + _path + " volume=" + Device.Number(Volume));
			Console.Out.Flush();
		}

		public void Dispose()
		{
			_status = BgmStatus.Stopped;
			lock (_live)
			{
				_live.Remove(this);
			}
		}

		/// <summary>The input script's <c>musicend</c>: every playing track reaches its end.</summary>
		internal static void EndAll()
		{
			lock (_live)
			{
				foreach (BgmPlayer player in _live)
				{
					player._status = BgmStatus.Stopped;
				}
			}
		}
	}

	/// <summary>A sound file (wav); throws FileNotFoundException if it is missing.</summary>
	public class Sound
	{
		private string _path;

		public Sound(string path)
		{
			Device.RequireFile(path);
			_path = path;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(_path);
		}
	}

	/// <summary>
	/// Each Play prints <c>sound: &lt;file&gt; volume=&lt;v&gt; pan=&lt;p&gt;</c>. A sound counts as
	/// playing from Play until the next frame starts. Play may be called from another thread.
	/// </summary>
	public class SoundPlayer
	{
		private readonly object _lock = new object();
		private string _path;
		private float _volume = 1.0f;
		private float _pan;
		private int _playedFrame = -1;

		internal SoundPlayer(string path)
		{
			_path = path;
		}

		public float Volume
		{
			get { lock (_lock) { return _volume; } }
			set { lock (_lock) { _volume = value; } }
		}

		public float Pan
		{
			get { lock (_lock) { return _pan; } }
			set { lock (_lock) { _pan = value; } }
		}

		public SoundStatus Status
		{
			get
			{
				lock (_lock)
				{
					return _playedFrame == InputScript.Frame ? SoundStatus.Playing : SoundStatus.Stopped;
				}
			}
		}

		public void Play()
		{
			string line;
			lock (_lock)
			{
				_playedFrame = InputScript.Frame;
				line = "sound: " + _path + " volume=" + Device.Number(_volume) + " pan=" + Device.Number(_pan);
			}
			Console.Out.WriteLine(line);
			Console.Out.Flush();
		}
	}
}
