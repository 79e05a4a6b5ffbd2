/*
 * Makes a pursuer that follows the hero's recorded waypoints but stays invisible, still and
 * harmless until the scene's remaining time reaches zero. A reset hides it off-screen and clears
 * its fade, and the first position update then puts it on the hero. Once time runs out, it fades
 * in, follows the waypoints and reports collisions.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;


namespace CreaturesAndCastles
{
    public class GrimReaper : BaddieBase
    {
        const int ActionTime = 0;
        protected override ActorWayPoint GetWaypointAtIndex(int waypointIndex)
        { return Actor.Hero.HeroWaypointsForGrimReaper[waypointIndex]; }

        protected override void ResetWayPointIndexAtWaypointLimit()
        {
            // When the index runs past the end, it is held on the last waypoint, so the reaper
            // stops at the hero's latest recorded point instead of wrapping.
            if (CurrentWaypointIndex == Actor.Hero.HeroWaypointsForGrimReaper.Count)
                CurrentWaypointIndex = Actor.Hero.HeroWaypointsForGrimReaper.Count - 1;
        }

        protected override int GetWayPointCount()
        { return Actor.Hero.HeroWaypointsForGrimReaper.Count; }

        private float _alpha = 0f;
        private bool _isInited = false;

	    public GrimReaper(LevelInfo Level, ActorPathInfo ActorInfo) : base(Level, ActorInfo)
	    {
		    DirectionBuffer = new DirectionalBuffer(DefaultAction.Direction);
	    }

        public override void ResetActor ()
		{
            base.ResetActor ();

            _alpha = 0f;
            CurrentPosition = new Vector2 (-100f, -100f);
            _isInited = false;
		}

        protected override void UpdateAnimation (float gameTime)
		{
            base.UpdateAnimation (gameTime);

            var color = ActorSprite.Color;
            // Only the alpha is replaced, and the sprite's own colour is kept. The alpha is
            // applied before it is raised, so each update shows the previous step's value.
            var newColor = new Sce.PlayStation.Core.Vector4(color.R, color.G, color.B, _alpha);
			ActorSprite.Color = newColor;
			ActorShadowSprite.Color = newColor;

            if (!IsDeadly) return;

            if (_alpha < 1.0f)
            {
            	// Each update adds 20/600, about 0.033, so a full fade-in takes about 30 updates.
            	// Any overshoot above 1 is clamped on the next call.
            	_alpha += 20.0f / 600.0f;
			}
			else if(_alpha > 1.0f)
			{
				_alpha = 1.0f;
			}

		}

        protected override void UpdatePosition (float gameTime)
		{
            if (!_isInited) {
                _isInited = true;
                CurrentPosition = Actor.Hero.CurrentPosition;
            }

            if (!IsDeadly) return;
            base.UpdatePosition (gameTime);
		}

        public bool IsDeadly
		{
			get 
			{
				return InGameScene.TimeRemaining <= 0.0f;
			}
		}

        public override CollisionResult NotifyCollisionWith( Actor Other, int CollisionCheckSequence)
        {
            if (!IsDeadly) return CollisionResult.None;

            return base.NotifyCollisionWith(Other, CollisionCheckSequence);
        }
    }

    public enum ActionType{
        Collision = 0,
        Death,
        Creation
    }

}
