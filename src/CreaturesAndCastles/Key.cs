/*
 * A pickup actor: SetCollected only raises a flag, and the next animation update kills the actor
 * and plays a sound, while ResetActor clears the flag.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles
{
	public class Key : Actor
	{
		public Key(LevelInfo level, ActorPathInfo actorInfo) : base(level, actorInfo)
		{
		}

		public override void ResetActor ()
		{
			_collected = false;
			base.ResetActor ();
		}

		bool _collected = false;
		public void SetCollected()
		{
			_collected = true;
		}
		
		public override bool NeedsDeathObserver {
			get {return true;}
		}

		protected override void UpdateAnimation(float gameTime)
		{
			base.UpdateAnimation(gameTime);
			
			// Checked after the base update, so the kill and sound come on the update after
			// SetCollected.
			if(_collected)
			{
				KillMe();
				AppMain.PlayStereoSound("Ching2", Vector2.Zero, false, true);
			}
		}
	}
}
