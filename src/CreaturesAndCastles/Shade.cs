/*
 * Implements a baddie that, at waypoints marked BurrowToNext, sinks into the ground, waits out the
 * waypoint's burrow time, reappears on the waypoint and fades back in. UpdatePosition counts the
 * timer down and moves the shade. UpdateAnimation plays burrow-down, then burrow-up, pins the
 * shade in place throughout and raises its alpha. UpdateWayPoint holds off until burrow-up ends,
 * and every collision is ignored.
 */
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class Shade : ProjectileThrowingBaddie
	{
		/// <summary>
		/// Copy of the range read at construction, put back when the shade surfaces after
		/// VisualRange was set to 0.
		/// </summary>
		private int _visualRange;
		private float _burrowTimer;
    	private bool _isBurrowing;
    	private bool _burrowFinishing;
    	private ActorAction _burrowDown = new ActorAction(ActorAction.AnimationType.BurrowDown,ActorAction.DirectionOfTravel.NONE);
    	private ActorAction _burrowUp = new ActorAction(ActorAction.AnimationType.BurrowUp,ActorAction.DirectionOfTravel.NONE);
		private float _alpha = 1f;
		private Vector2 _burrowPosition = new Vector2(-100,-100);
		
		protected internal Shade (LevelInfo Level, ActorPathInfo ActorInfo) : base (Level, ActorInfo)
		{
			_visualRange = VisualRange;
		}
		
		protected override void UpdateAnimation (float gameTime)
		{
			if(_isBurrowing) {
				LastAction = _burrowDown;
				CurrentPosition = _burrowPosition;
				CurrentVelocity = Vector2.Zero;
				if(_burrowTimer <= 0) {
					_isBurrowing = false;
					_burrowFinishing = true;
				}
			} else if(_burrowFinishing) {
				LastAction = _burrowUp;
				CurrentPosition = _burrowPosition;
				CurrentVelocity = Vector2.Zero;
				if(CurrentFrameIsLastFrame) {
					_burrowFinishing = false;
				}
			}
			Vector4 color = ActorSprite.Color;
			// Alpha climbs by 1/30 per update, so a fade from 0 takes about 30 updates; the else
			// branch clamps any overshoot to 1.
			if(_alpha < 1f) {		
				ActorSprite.Color = new Vector4(color.R,color.G,color.B,_alpha);
				_alpha += 1f / 30f;
			} else if(_alpha > 1f) {
				_alpha = 1f;
				ActorSprite.Color = new Vector4(color.R,color.G,color.B,_alpha);
			}
			// The overrides above run first so that the base update uses the burrow action and the
			// pinned position.
			base.UpdateAnimation (gameTime);
		}
		
		public override void ResetActor ()
		{
			_isBurrowing = false;
			_burrowTimer = 0;
			_burrowFinishing = false;
			_burrowPosition = new Vector2(-100,-100);
			// Starting above 1 makes the next update take the clamp branch and apply full opacity.
			_alpha = 1.1f;
			base.ResetActor ();
		}
		
		protected override void UpdatePosition (float gameTime)
		{
			ActorWayPoint wp = this.ActorPathInfo.WayPoints[CurrentWaypointIndex];
			if(_isBurrowing && _burrowTimer > 0) {
				_burrowTimer -= gameTime;
				CurrentVelocity = Vector2.Zero;
				if(_burrowTimer <= 0) {
					CurrentPosition = new Vector2(wp.X, wp.Y);
					_burrowPosition = CurrentPosition;
					VisualRange = _visualRange;
					_alpha = 0;
				}
			} else {
				// A shade that surfaced on the waypoint only waits there to move on.
				if(wp.BurrowToNext && !_isBurrowing && (CurrentPosition.X != wp.X || CurrentPosition.Y != wp.Y)) {
					_isBurrowing = true;
					_burrowTimer = wp.BurrowTime;
					_burrowPosition = CurrentPosition;
					VisualRange = 0;
				}
			}
			base.UpdatePosition (gameTime);
		}
		
		protected override void UpdateWayPoint (float gameTime)
		{
			// Waypoint advance waits until the burrow-up animation has played out.
			if(_burrowFinishing) return;

			base.UpdateWayPoint (gameTime);
		}
		
		public override Actor.CollisionResult NotifyCollisionWith (Actor Other, int CollisionCheckSequence)
		{
			// The base handler is not run, so no collision has any effect.
			return CollisionResult.None;
		}
	}
}
