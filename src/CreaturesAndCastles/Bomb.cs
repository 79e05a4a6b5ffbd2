/*
 * A collectable that, when its Active animation reaches its last frame, marks itself dead and asks
 * observers to spawn a transient explosion actor where it stands. The death notice goes out before
 * the spawn event. The _isDead flag stops this from firing again on later frames until ResetActor
 * clears it for a restarted level.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class Bomb : CollectableObject
    {
        private bool _isDead;
        private bool _isSuper;

        public bool IsSuper { get { return _isSuper; } }

        public Bomb(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            _isDead = false;
            // Only the superbomb actor type sets this flag; every other type passed in counts as a
            // plain bomb.
            _isSuper = ActorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.superbomb;
        }

        public override bool NeedsDeathObserver { get { return true; } }
        public override bool NeedsSpawnObserver { get { return true; } }

        public override void ResetActor()
        {
            base.ResetActor();
            _isDead = false;
        }

        protected override void UpdateAnimation(float gameTime)
        {
            base.UpdateAnimation(gameTime);

            // once the active animation completes, the bomb goes away and spawns an explosion
            if (!_isDead && LastAction.Animation == ActorAction.AnimationType.Active && CurrentFrameIsLastFrame)
            {
                ActorDefinitionInfo defInfo = Level.OwningLevelSet.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.explosion];
                ActorPathInfo explosionPath = ActorPathInfo.MakeActorPathInfo(defInfo);
                explosionPath.IsTransient = true;
                // A single waypoint with no direction of travel pins the explosion to the bomb's
                // current position.
                explosionPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(CurrentPosition.X, CurrentPosition.Y, 0, ActorAction.DirectionOfTravel.NONE, null));

                _isDead = true;
                OnIsDead(this);
                OnSpawnEvent(this, explosionPath);
            }
        }
    }
}
