/*
 * Plays a transient explosion animation once and then removes itself. UpdateAnimation sets a flag
 * when the last frame shows, and the death notice goes out on the following update, so the final
 * frame stays on screen for at least one update.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class Explosion : Actor
    {
        private bool _isDead;

        public Explosion(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            LastAction = DefaultAction;
        }

        public override void ResetActor()
        {
            _isDead = false;
            base.ResetActor();
        }

        protected override ActorAction GetCurrentAction()
        {
            // Returns the stored action unchanged, so the explosion never switches animation by
            // itself.
            return LastAction;
        }

        public override bool NeedsDeathObserver { get { return true; } }

        protected override void UpdateAnimation(float gameTime)
        {
            base.UpdateAnimation(gameTime);

            // the explosion dies one update after its animation has completed
            if (_isDead)
            {
                OnIsDead(this);
            }

            if (CurrentFrameIsLastFrame)
            {
                _isDead = true;
            }
        }
    }
}
