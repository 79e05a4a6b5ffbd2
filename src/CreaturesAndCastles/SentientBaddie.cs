/*
 * A baddie that, on touching a potion cloud, is held in place and plays a three-stage dazzle
 * animation (start, looping dazzled, finish) before going back to its earlier action.
 * NotifyCollisionWith sets the dazzled flag, and the death of the cloud clears it. UpdateAnimation
 * moves the stage held in _currentDazzledAction forward each tick. UpdatePosition pins the baddie
 * while any stage is active. GetCurrentAction returns that stage, or the saved pre-dazzle action
 * for a single call.
 */
using System;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
    /// <summary>
    /// The is the baddie base with a specific focus and specific movement and especially reaction
    /// to being dazzled.
    /// </summary>
    public class SentientBaddie : BaddieBase
    {
        public SentientBaddie(LevelInfo Level, ActorPathInfo PathInfo) : base (Level, PathInfo) 
        {
            // A capacity of zero means every direction Put is reported at once, with no smoothing.
            DirectionBuffer = new DirectionalBuffer(0, DefaultAction.Direction);
            LastAction.CopyFrom(DefaultAction);
        }

        protected bool IsDazzled
        {
            get
            {
                return _isDazzled;
            }
        }

        #region Actor Implementation

        /// <summary>
        /// Resets the actor and clears the dazzled state.
        /// </summary>
        public override void ResetActor()
        {
            base.ResetActor();

            _isDazzled = false;
            _currentDazzledAction = null;
            _preDazzledAction = null;

            if (!(null == DirectionBuffer)) 
            {
                DirectionBuffer.Clear();
            }
        }

        /// <summary>
        /// A dazzle stage always wins. When no stage is active, the saved pre-dazzle action is
        /// returned for one call only and then cleared, so later calls fall through to the base
        /// action.
        /// </summary>
        protected override ActorAction GetCurrentAction()
        {
            ActorAction actionToReturn = null;
            if (_currentDazzledAction != null)
            {
                actionToReturn = _currentDazzledAction;
            }
            else if (_preDazzledAction != null)
            {
                actionToReturn = _preDazzledAction;
                _preDazzledAction = null;
            }
            return actionToReturn != null ? actionToReturn : base.GetCurrentAction();
        }

        /// <summary>
        /// While any dazzle stage is active, velocity is zeroed and the position is reset to where
        /// the first contact happened. This runs before base.UpdatePosition on every tick.
        /// </summary>
        protected override void UpdatePosition(float gameTime)
        {
            if(_currentDazzledAction != null)
            {
                CurrentVelocity = Vector2.Zero;
                CurrentPosition = _dazzledPosition;
            }
            base.UpdatePosition(gameTime);
        }

        /// <summary>
        /// Dazzle stage machine. The flag is set with no stage yet, so the start stage begins. When
        /// the start stage reaches its last frame, the looping dazzled stage follows. If the flag
        /// is cleared during any stage except finish, the finish stage takes over, even partway
        /// through the start stage. When the finish stage reaches its last frame, the stage becomes
        /// null and GetCurrentAction hands back the saved action once.
        /// </summary>
        protected override void UpdateAnimation(float gameTime)
        {
            if (_isDazzled && _currentDazzledAction == null)
            {
                _currentDazzledAction = _startDazzledAction;
            }
            else if (_startDazzledAction.Equals(_currentDazzledAction) && CurrentFrameIsLastFrame)
            {
                _currentDazzledAction = _dazzledAction;
            }
            else if(_currentDazzledAction != null && !_isDazzled && !_endDazzledAction.Equals(_currentDazzledAction))
            {
                _currentDazzledAction = _endDazzledAction;
            }
            else if (_endDazzledAction.Equals(_currentDazzledAction) && CurrentFrameIsLastFrame)
            {
                _currentDazzledAction = null;
            }
            
            base.UpdateAnimation(gameTime);
        }

        public override CollisionResult NotifyCollisionWith(Actor Other, int CollisionCheckSequence)
        {
            if (!_isDazzled && Other.ActorPathInfo.ActorClass == "potioncloud")
            {
                // The action and place from before the dazzle are kept from its first contact
                // only. The handler goes on the cloud that starts each dazzle (while dazzled no
                // touch gets here), and the dazzle ends when that cloud dies.
                if (_preDazzledAction == null)
                {
                    _preDazzledAction = new ActorAction(LastAction);
                    _dazzledPosition = CurrentPosition;
                }
                Other.IsDeadEvent += (actor) =>
                {
                    _isDazzled = false;
                };
                _isDazzled = true;
            }

            return base.NotifyCollisionWith(Other, CollisionCheckSequence);
        }

        #endregion

        #region Fields

        ActorAction _currentDazzledAction;
        ActorAction _preDazzledAction;

        Vector2 _dazzledPosition;
        bool _isDazzled = false;
        /// <summary>
        /// These three fixed actions are compared with Equals in UpdateAnimation to tell which
        /// stage is current.
        /// </summary>
        ActorAction _startDazzledAction = new ActorAction(ActorAction.AnimationType.StartDazzled,
            ActorAction.DirectionOfTravel.NONE);
        ActorAction _endDazzledAction = new ActorAction(ActorAction.AnimationType.FinishDazzled,
            ActorAction.DirectionOfTravel.NONE);
        ActorAction _dazzledAction = new ActorAction(ActorAction.AnimationType.Dazzled,
            ActorAction.DirectionOfTravel.NONE);
        #endregion
    }
}
