/*
 * Shared static state read by the scenes. It holds current and previous touch and button snapshots
 * for detecting presses, the player and game-mode choices, and screen metrics derived from the
 * Director's screen size.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles
{
	public static class Global
	{
		public static List<TouchData> TouchList { get; set; }
		public static List<TouchData> PreviousTouches { get; set; }
		
		public static GamePadButtons ButtonDown { get; set; }
		public static GamePadButtons PrevButtonDown { get; set; }
		
		public static bool MalePlayer { get; set; }
		
		public static bool Medieval { get; set; }
		public static bool TimeTrial { get; set; }
		public static int LevelIndex { get; set; }

		public static float Scale
		{
			get { return Director.Instance.GL.Context.Screen.Height / 640.0f; }
		}
		public static int Height
		{
			get { return Director.Instance.GL.Context.Screen.Height; }
		}
		public static int Width
		{
			get { return Director.Instance.GL.Context.Screen.Width; }
		}
		
		public static float XOffset
		{
			// Centres a row fifteen 64-unit tiles wide at the current scale; for a 960 by 544
			// screen, Scale is 0.85, the row is 816 wide and the offset is 72.
			get { return ((float)Director.Instance.GL.Context.Screen.Width - 64 * Scale * 15) / 2.0f; }
		}
		public static int VirtualScreenWidth = 960;
	}

	/// <summary>
	/// Priority passed to ScheduleUpdate; the other scenes pass 1.
	/// </summary>
	public enum UpdatePriority
	{
		NormalUpdate = 1
	}
}
