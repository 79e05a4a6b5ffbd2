/*
 * Builds a GameEngine2D scene that fits its camera to the viewport, schedules updates and pushes a
 * separate settings UI scene onto UISystem.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;

namespace CreaturesAndCastles
{
	public class SettingsScene : Sce.PlayStation.HighLevel.GameEngine2D.Scene
	{
		public SettingsScene (bool displayButtons)
		{
			// Set the camera
			Camera.SetViewFromViewport ();
			
			// Enable the update function, scheduled with a value of 1
			this.ScheduleUpdate(1);
			
			// The UI lives in its own UISystem scene, and displayButtons is passed through
			// unchanged.
			UISystem.PushScene (new CCUI.SettingsUIS(displayButtons));
			// Marks this node and its children for disposal when the scene exits.
			this.RegisterDisposeOnExitRecursive();
		}
	}
}
