/*
 * Implements a floor switch that, when the hero or a zombie steps onto it, raises
 * FootSwitchTriggerEvent once for each linked id and plays a positioned sound. A collision also
 * sets a closed flag, which GetCurrentAction shows as the Closed animation. UpdateAnimation clears
 * the flag after each update, so the pressed look lasts only while contact keeps being reported.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class FootSwitch : Actor
	{
		/// <summary>
		/// Distinct ids from the comma-separated linkId tag. An empty tag leaves the list empty,
		/// and a non-numeric entry makes Convert.ToInt32 throw.
		/// </summary>
		private List<int> _linkIds = new List<int>();
		private int? _lastCollision;
		private bool _isClosed = false;
		
		public delegate void FootSwitchTriggerEventHandler(int linkId);
    	public event FootSwitchTriggerEventHandler FootSwitchTriggerEvent;
        public void OnFootSwitchTrigger(int linkId) {
            // The null check lets the switch fire with no subscribers.
            if(FootSwitchTriggerEvent != null) {
                FootSwitchTriggerEvent(linkId);
            }
        }
		
		public FootSwitch(LevelInfo level, ActorPathInfo actorInfo) : base (level, actorInfo)
		{
			string[] linkIdString = actorInfo.GetTagValue("linkId", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach (string linkId in linkIdString) {
				int id = Convert.ToInt32(linkId);
				if(_linkIds.Contains(id)) continue;
				_linkIds.Add(id);
			}
		}
		
		protected override ActorAction GetCurrentAction ()
		{
			LastAction.Animation = _isClosed ? ActorAction.AnimationType.Closed : ActorAction.AnimationType.Default;
			return LastAction;
		}
		
		protected override void UpdateAnimation (float gameTime)
		{			
			base.UpdateAnimation (gameTime);
			
			_isClosed = false;
			ForceAnimationUpdate = true;
		}
		
		public override Actor.CollisionResult NotifyCollisionWith (Actor other, int collisionCheckSequence)
		{
      	  	// The `is Hero` test also accepts subclasses, while the zombie test matches only the
      	  	// exact Zombie type.
      	  	if (other is Hero || other.GetType() == typeof(Zombie)) {
    	        // Contact in back-to-back checks does not retrigger. Hits at sequences 5, 6 and 7
    	        // fire only at 5, while a next hit at 9 (9 - 7 = 2) fires again.
    	        if(_lastCollision == null || collisionCheckSequence - _lastCollision.Value >= 2) {
	                foreach (int linkId in _linkIds) {
	                    OnFootSwitchTrigger(linkId);
	                }
                    Vector2 relativePosition = new Vector2(X - Actor.Hero.X, Y - Actor.Hero.Y);
                    relativePosition /= Level.OwningLevelSet.LevelWidth;
                    AppMain.PlayStereoSound ("footswitch", relativePosition, false, true);
                }
                // Updated on every qualifying hit, so standing on the switch keeps pushing the
                // next trigger further away.
                _lastCollision = collisionCheckSequence;
				_isClosed = true;
            }
			return base.NotifyCollisionWith (other, collisionCheckSequence);
		}
	}
}
