// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. Input: touch and pad, played from an input script on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Sce.PlayStation.Core.Input
{
	/// <summary>One finger on the screen, in screen pixels (origin top left, 960 x 544).</summary>
	public struct TouchData
	{
		internal float X;
		internal float Y;
	}

	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0,
		Up = 1 << 1,
		Right = 1 << 2,
		Down = 1 << 3,
		L = 1 << 4,
		R = 1 << 5,
		Select = 1 << 6,
		Start = 1 << 7,
		Enter = 1 << 8,
		Back = 1 << 9
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public float AnalogLeftX;
		public float AnalogLeftY;
		public float AnalogRightX;
		public float AnalogRightY;
	}

	public static class Touch
	{
		/// <summary>The fingers down in the current frame (a new list on each call).</summary>
		public static List<TouchData> GetData(int deviceIndex)
		{
			List<TouchData> touches = new List<TouchData>();
			FrameState state = InputScript.Current;
			if (state.FingerDown)
			{
				touches.Add(new TouchData { X = state.TouchX, Y = state.TouchY });
			}
			return touches;
		}
	}

	public static class GamePad
	{
		/// <summary>The pad in the current frame.</summary>
		public static GamePadData GetData(int deviceIndex)
		{
			FrameState state = InputScript.Current;
			return new GamePadData { Buttons = state.Buttons, AnalogLeftX = state.StickX, AnalogLeftY = state.StickY };
		}
	}

	/// <summary>What the input holds during one frame.</summary>
	internal struct FrameState
	{
		internal bool FingerDown;
		internal float TouchX;
		internal float TouchY;
		internal GamePadButtons Buttons;
		internal float StickX;
		internal float StickY;
	}

	/// <summary>
	/// The input script: standard input, one command per line, consumed frame by frame (see
	/// Advance). Commands: wait N; touch X Y [N]; press BUTTON[+BUTTON...] [N]; stick X Y [N];
	/// screen; musicend. Blank lines and lines starting with # are skipped.
	/// </summary>
	internal static class InputScript
	{
		private static int _frame;
		private static FrameState _current;
		// The frames still to come of the command being played, in order.
		private static readonly Queue<Segment> _pending = new Queue<Segment>();

		/// <summary>A state held for a number of frames.</summary>
		private class Segment
		{
			internal FrameState State;
			internal int Frames;
		}

		/// <summary>The number of the current frame (0 before the first CheckEvents).</summary>
		internal static int Frame
		{
			get { return Volatile.Read(ref _frame); }
		}

		internal static FrameState Current
		{
			get { return _current; }
		}

		/// <summary>
		/// Starts the next frame: takes one frame of the current command, or reads lines until a
		/// command that takes frames (screen and musicend run at once). Ends the program (exit code
		/// 0) when the input is used up.
		/// </summary>
		internal static void Advance()
		{
			Interlocked.Increment(ref _frame);
			while (_pending.Count == 0)
			{
				string line = Console.In.ReadLine();
				if (line == null)
				{
					Console.Out.Flush();
					Console.Error.Flush();
					System.Environment.Exit(0);
					return;
				}
				Execute(line.Trim());
			}
			Segment segment = _pending.Peek();
			_current = segment.State;
			segment.Frames--;
			if (segment.Frames == 0)
			{
				_pending.Dequeue();
			}
		}

		private static void Execute(string line)
		{
			if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
			{
				return;
			}
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string command = words[0].ToLowerInvariant();
			bool ok;
			switch (command)
			{
				case "wait":
					ok = Wait(words);
					break;
				case "touch":
					ok = TouchCommand(words);
					break;
				case "press":
					ok = Press(words);
					break;
				case "stick":
					ok = Stick(words);
					break;
				case "screen":
					ok = words.Length == 1;
					if (ok) WriteScreen(Console.Out);
					break;
				case "musicend":
					ok = words.Length == 1;
					if (ok) BgmPlayer.EndAll();
					break;
				default:
					ok = false;
					break;
			}
			if (!ok)
			{
				Console.Error.WriteLine("input: unknown command " + line);
			}
		}

		private static bool Wait(string[] words)
		{
			int frames;
			if (words.Length != 2 || !TryInt(words[1], out frames)) return false;
			Add(new FrameState(), frames);
			return true;
		}

		private static bool TouchCommand(string[] words)
		{
			float x, y;
			int frames = 1;
			if (words.Length < 3 || words.Length > 4) return false;
			if (!TryFloat(words[1], out x) || !TryFloat(words[2], out y)) return false;
			if (words.Length == 4 && !TryInt(words[3], out frames)) return false;
			Add(new FrameState { FingerDown = true, TouchX = x, TouchY = y }, frames);
			Add(new FrameState(), 1);
			return true;
		}

		private static bool Press(string[] words)
		{
			int frames = 1;
			if (words.Length < 2 || words.Length > 3) return false;
			if (words.Length == 3 && !TryInt(words[2], out frames)) return false;
			GamePadButtons buttons = 0;
			foreach (string name in words[1].Split('+'))
			{
				GamePadButtons button;
				if (!TryButton(name, out button)) return false;
				buttons |= button;
			}
			Add(new FrameState { Buttons = buttons }, frames);
			Add(new FrameState(), 1);
			return true;
		}

		private static bool Stick(string[] words)
		{
			float x, y;
			int frames = 1;
			if (words.Length < 3 || words.Length > 4) return false;
			if (!TryFloat(words[1], out x) || !TryFloat(words[2], out y)) return false;
			if (words.Length == 4 && !TryInt(words[3], out frames)) return false;
			Add(new FrameState { StickX = x, StickY = y }, frames);
			return true;
		}

		private static void Add(FrameState state, int frames)
		{
			if (frames > 0)
			{
				_pending.Enqueue(new Segment { State = state, Frames = frames });
			}
		}

		private static bool TryInt(string text, out int value)
		{
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value >= 0;
		}

		private static bool TryFloat(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		private static bool TryButton(string name, out GamePadButtons button)
		{
			foreach (GamePadButtons value in Enum.GetValues(typeof(GamePadButtons)))
			{
				if (string.Equals(value.ToString(), name, StringComparison.OrdinalIgnoreCase))
				{
					button = value;
					return true;
				}
			}
			button = 0;
			return false;
		}

		/// <summary>
		/// Prints what the display shows: the 2D scene's class, the UI (written by UISystem.WriteScreen),
		/// and the sprites placed directly in the 2D scene.
		/// </summary>
		internal static void WriteScreen(TextWriter writer)
		{
			writer.WriteLine("screen:");
			Director director = Director.Instance;
			Scene scene = director == null ? null : director.CurrentScene;
			writer.WriteLine("scene: " + (scene == null ? "none" : scene.GetType().Name));
			Sce.PlayStation.HighLevel.UI.UISystem.WriteScreen(writer);
			if (scene != null)
			{
				Director.WriteSprites(scene, writer);
			}
			writer.WriteLine("end screen");
			writer.Flush();
		}
	}
}
