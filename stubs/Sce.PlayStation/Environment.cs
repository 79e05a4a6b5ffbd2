// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. System events: each call starts a frame of the input script.
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		/// <summary>
		/// Called once at the top of every frame: advances the input script by one frame, and ends
		/// the program (exit code 0) once the input is used up.
		/// </summary>
		public static void CheckEvents()
		{
			InputScript.Advance();
		}
	}
}
