/*
 * A chest the hero opens only after collecting the key. A keyed hero collision while in the
 * default action starts Opening, and GetCurrentAction moves it to Opened after the last Opening
 * frame. A later keyed collision that the base reports as None turns the chest Empty and returns
 * Target. It also raises a "$$$" overlay and asks the in-game scene to show a gold text beside the
 * chest. _targetReached keeps that payout to once until ResetActor.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class Treasure : Actor
    {
        private bool _targetReached = false;

        public Treasure(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            // initialize as default Locked Action
            LastAction = DefaultAction;
        }

        public override void ResetActor()
        {
            _targetReached = false;
            base.ResetActor();
        }

        public override bool NeedsMessageOverlayObserver { get { return true; } }

        protected override ActorAction GetCurrentAction()
        {
            if (LastAction.Animation == ActorAction.AnimationType.Opening && CurrentFrameIsLastFrame)
            {
                LastAction.Animation = ActorAction.AnimationType.Opened;
            }

            return LastAction;
        }

        public override CollisionResult NotifyCollisionWith(
                                                             Actor other,
                                                             int collisionCheckSequence)
        {
            CollisionResult result = base.NotifyCollisionWith(other, collisionCheckSequence);
            // Every non-hero collision, and a hero without the key, gets the base result
            // unchanged.
            if (other.ActorPathInfo.ActorClass == "hero")
            {
                // Key needed to unlock
                if (!((Hero)other).KeyCollected)
                    return result;

                if(LastAction.Equals(DefaultAction))
                {
                    LastAction.Animation = ActorAction.AnimationType.Opening;
                } else if(!_targetReached && LastAction.Animation == ActorAction.AnimationType.Opened)
                {
                   // Only a collision the base left as None becomes Target; any other base result
                   // passes through without paying out.
                   if (result == CollisionResult.None)
                    {
                        result = CollisionResult.Target;
                        LastAction.Animation = ActorAction.AnimationType.Empty;

                        ImageColor c1 = ConversionHelper.FloatImageColor(1.0f, 1.0f, 0.0f, 1.0f);
                        ImageColor c2 = ConversionHelper.FloatImageColor(1.0f, 0.0f, 0.0f, 0.0f);
                        OnMessageOverlayEvent(this, "$$$", ref c1, ref c2);

                        _targetReached = true;

                        // Ugly - need to use the singleton Director to let this Treasure know how
                        //   to add the (various) resulting texts in the UI Scene
                        InGameScene currentScene = Director.Instance.CurrentScene as InGameScene;
                        // Converts the chest centre to screen space: units times Scale times 64,
                        // shifted by XOffset, with Y flipped against Global.Height. Example: Scale
                        // 1, XOffset 0, Height 500 and centre (3, 2) give (192, 372).
                        currentScene.SpawnGoldText("5000", new Vector2(/*next to it*/Global.XOffset + XCenter * Global.Scale * 64.0f, Global.Height - YCenter * Global.Scale * 64.0f));
                    }
                }
            } 
            return result;
        }

    }
}
