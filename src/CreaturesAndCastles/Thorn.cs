/*
 * Implements a thorn trap that cycles through Closed, Opening, Opened, Closing and back to Closed.
 * Each GetCurrentAction call moves at most one step, and Opening and Closing wait for their last
 * frame. Touching the hero while closed starts the trap opening, and touching the hero while fully
 * open poisons the hero.
 */
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class Thorn : Actor
	{
		private bool _needsToOpen = false;
		
		public Thorn (LevelInfo Level, ActorPathInfo ActorInfo) : base(Level,ActorInfo)
		{
			LastAction = DefaultAction;
		}
		
		public override void ResetActor ()
		{
			_needsToOpen = false;
			base.ResetActor ();
		}
		
		protected override ActorAction GetCurrentAction ()
		{
			if(_needsToOpen && LastAction.Animation == ActorAction.AnimationType.Closed) {
				LastAction.Animation = ActorAction.AnimationType.Opening;
			}
			else if(LastAction.Animation == ActorAction.AnimationType.Opening && CurrentFrameIsLastFrame) {
				LastAction.Animation = ActorAction.AnimationType.Opened;
				ForceAnimationUpdate = true;
				// Hits while Opened do not set the request again, so the next call always starts
				// Closing.
				_needsToOpen = false;
			}
			else if(!_needsToOpen && LastAction.Animation == ActorAction.AnimationType.Opened) {
				LastAction.Animation = ActorAction.AnimationType.Closing;	
				ForceAnimationUpdate = true;
			}
			else if(LastAction.Animation == ActorAction.AnimationType.Closing && CurrentFrameIsLastFrame) {
				LastAction.Animation = ActorAction.AnimationType.Closed;
				ForceAnimationUpdate = true;
			}
			return LastAction;
		}
		
		public override Actor.CollisionResult NotifyCollisionWith (Actor Other, int CollisionCheckSequence)
		{
			Actor.CollisionResult collResult = base.NotifyCollisionWith (Other, CollisionCheckSequence);
			// Matches the hero by its actor class string, not by type.
			if(Other.ActorPathInfo.ActorClass == "hero") {
				if(LastAction.Animation == ActorAction.AnimationType.Closed) {
					_needsToOpen = true;
				}
				if(LastAction.Animation == ActorAction.AnimationType.Opened) {
					Actor.Hero.SetPoisoned();
				}
			}
			return collResult;
		}
	}
}
