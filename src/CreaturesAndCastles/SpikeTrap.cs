/*
 * A floor trap whose spikes go from Closed to Opening to Opened. A hero collision only sets a
 * request flag, and GetCurrentAction acts on it at its next call. It switches to Opened when the
 * last Opening frame shows. ResetActor clears the request so a restarted level starts with the
 * spikes down.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class SpikeTrap : Actor
    {
        private bool _needsToOpen = false;

        public SpikeTrap(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            LastAction = DefaultAction;
        }

        public override void ResetActor()
        {
            _needsToOpen = false;
            base.ResetActor();
        }

        protected override ActorAction GetCurrentAction()
        {
            // The request only matters from Closed; later hero collisions leave the flag set
            // without effect.
            if (_needsToOpen && LastAction.Animation == ActorAction.AnimationType.Closed)
            {
                LastAction.Animation = ActorAction.AnimationType.Opening;
            }
            else if (LastAction.Animation == ActorAction.AnimationType.Opening && CurrentFrameIsLastFrame)
            {
                LastAction.Animation = ActorAction.AnimationType.Opened;
                // Opened follows only the final Opening frame; the base's forced animation update
                // is requested just for this switch, with LastAction changed in place.
                ForceAnimationUpdate = true;
            }

            return LastAction;
        }

        public override CollisionResult NotifyCollisionWith(
                                                             Actor Other,
                                                             int CollisionCheckSequence)
        {
            CollisionResult result = base.NotifyCollisionWith(Other, CollisionCheckSequence);

            // the spikes spring up when the hero steps on the trap
            if (Other.ActorPathInfo.ActorClass == "hero")
            {
                if (LastAction.Animation == ActorAction.AnimationType.Closed)
                {
                    _needsToOpen = true;
                }
            }
            return result;
        }
    }
}
