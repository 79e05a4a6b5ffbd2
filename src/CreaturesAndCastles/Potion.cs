/*
 * A collectable that, when its Active animation reaches its last frame, asks observers to spawn a
 * transient cloud actor at its position and then reports itself dead. The cloud is the super
 * variant only when the potion itself was created as a superpotion. The _isDead flag stops a
 * second spawn until ResetActor clears it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class Potion : CollectableObject
    {
        private bool _isDead;
        private bool _isSuper;

        public bool IsSuper { get { return _isSuper; } }

        public Potion(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            _isDead = false;
            _isSuper = ActorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.superpotion;
        }

        public override bool NeedsDeathObserver { get { return true; } }
        public override bool NeedsSpawnObserver { get { return true; } }

        public override void ResetActor()
        {
            _isDead = false;
            base.ResetActor();
        }

        protected override void UpdateAnimation(float gameTime)
        {
            base.UpdateAnimation(gameTime);

            // once the active animation completes, the potion releases its cloud and goes away
            if (!_isDead && LastAction.Animation == ActorAction.AnimationType.Active && CurrentFrameIsLastFrame)
            {
                // Example: a superpotion actor yields superpotioncloud, while a potion, or any
                // other type, yields potioncloud.
                ActorDefinitionInfo.ActorTypeEnum cloudType = _isSuper ?
                    ActorDefinitionInfo.ActorTypeEnum.superpotioncloud : ActorDefinitionInfo.ActorTypeEnum.potioncloud;
                ActorDefinitionInfo defInfo = Level.OwningLevelSet.ActorDefinitions[cloudType];
                ActorPathInfo cloudPath = ActorPathInfo.MakeActorPathInfo(defInfo);
                cloudPath.IsTransient = true;
                cloudPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(CurrentPosition.X, CurrentPosition.Y, 0, ActorAction.DirectionOfTravel.NONE, null));

                _isDead = true;
                // Here the spawn event is raised before the death notice, the reverse of the
                // bomb's order.
                OnSpawnEvent(this, cloudPath);
                OnIsDead(this);
            }
        }
    }
}
