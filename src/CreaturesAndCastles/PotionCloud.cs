/*
 * A transient cloud that drops, stays active for a configured number of seconds, then dissipates
 * and fades out before reporting itself dead. UpdateAnimation drives every stage. The last
 * Dropping frame starts the active timer, and the timer's expiry switches to Dissipate. The last
 * Dissipate frame starts the fade, and a fully faded cloud is reported dead on the next update.
 */
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class PotionCloud : Actor
    {
        private bool _isDead;
        private bool _isDying;
        private float _secondsActive;
        /// <summary>
        /// Null while the timer is off; holds the elapsed active seconds only during the Active
        /// stage.
        /// </summary>
        private float? _timeActive;
        private float _alpha = 1.0f;
        private List<float> _initialSpriteAlphas = new List<float>();

        public PotionCloud(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            LastAction = DefaultAction;
            // Comes from the definition's secondsActive tag and defaults to 15 seconds; unparsable
            // text throws.
            _secondsActive = ConversionHelper.ToSingleSafe(ActorInfo.ActorDefinition.GetTagValue("secondsActive", "15"));
        }

        public override void ResetActor()
        {
            _isDead = false;
            _isDying = false;
            _alpha = 1.0f;
            _timeActive = null;
            _initialSpriteAlphas.Clear();
            base.ResetActor();
        }

        protected override ActorAction GetCurrentAction()
        {
            return LastAction;
        }

        public override bool NeedsDeathObserver { get { return true; } }

        protected override void UpdateAnimation(float gameTime)
        {
            base.UpdateAnimation(gameTime);

            // fade out while dying, then die
            if (_isDead)
            {
                OnIsDead(this);
            }
            else if (_isDying)
            {
                // The fade steps once per update, not per second: starting from 1.0 it takes
                // roughly ten updates to reach zero, and one more update before the death notice.
                _alpha -= 0.1f;
                if (_alpha <= 0.0f)
                {
                    _alpha = 0.0f;
                    _isDead = true;
                }
                ActorSprite.Color = new Vector4(ActorSprite.Color.R, ActorSprite.Color.G, ActorSprite.Color.B, _alpha);
            }

            if (CurrentFrameIsLastFrame)
            {
                if (LastAction.Animation == ActorAction.AnimationType.Dropping)
                {
                    LastAction.Animation = ActorAction.AnimationType.Active;
                    _timeActive = 0.0f;
                }
                else if (LastAction.Animation == ActorAction.AnimationType.Dissipate)
                {
                    _isDying = true;
                }
            }

            // once active long enough, the cloud dissipates
            if (_timeActive.HasValue)
            {
                // Example: with the default of 15, Dissipate starts on the first update where the
                // summed gameTime exceeds 15, and the timer is switched off so this happens only
                // once.
                _timeActive += gameTime;
                if (_timeActive > _secondsActive)
                {
                    _timeActive = null;
                    LastAction.Animation = ActorAction.AnimationType.Dissipate;
                }
            }
        }
    }
}
