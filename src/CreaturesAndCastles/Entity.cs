using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class Entity : Actor
	{
		protected internal Entity (LevelInfo Level, ActorPathInfo ActorInfo) : base(Level, ActorInfo)
		{
		}

		// DBuffer required because of the update order of the actors
		// as the wall is updated afterwards it will reset the direction of the actors
		protected DirectionalBuffer DirectionBuffer
		{
			get;
			set;
		}

		/// <summary>
		/// Without a buffer, the base action is never consulted. Wait actions are still recorded
		/// but keep their own direction; moving actions face the smoothed buffer direction.
		/// </summary>
		protected override ActorAction GetCurrentAction ()
		{
			if(DirectionBuffer == null)
				return DefaultAction;

			var action = base.GetCurrentAction ();

			if(action.Animation == ActorAction.AnimationType.Wait)
			{
				DirectionBuffer.Put (action.Direction);
				return action;
			}
			else
			{
				DirectionBuffer.Put (action.Direction);
				action.Direction = DirectionBuffer.GetDirection ();
				return action;
			}
		}

        protected override void UpdateWayPoint(float gameTime)
        {
            var currentWayPoint = GetWaypointAtIndex(CurrentWaypointIndex);

            var vec = new Vector2(currentWayPoint.X - CurrentPosition.X, currentWayPoint.Y - CurrentPosition.Y);
			bool BreakOut = false;

			if(CurrentVelocity.X > 0 && vec.X > 0)
				BreakOut = true;
			if(CurrentVelocity.X < 0 && vec.X < 0)
				BreakOut = true;
			if(CurrentVelocity.Y > 0 && vec.Y > 0)
				BreakOut = true;
			if(CurrentVelocity.Y < 0 && vec.Y < 0)
				BreakOut = true;
			// Standing exactly on the waypoint forces an advance, which also keeps distance from
			// being zero below.
			if(vec.X == 0 && vec.Y == 0)
				BreakOut = false;

			if(BreakOut)
			{
				var v1 = CurrentVelocity;
				var speed = VectorHelper.DistanceBetweenPointAndVector(0, 0, ref v1);
				var distance = VectorHelper.DistanceBetweenPointAndVector(0, 0, ref vec);
				// This keeps the current speed while re-aiming. For example, speed 2 and distance 5
				// turn vec (3,4) into (1.2,1.6).
				vec.X *= (speed / distance);
				vec.Y *= (speed / distance);
				CurrentVelocity = vec;
			}
			else
            	SetNextWayPoint(gameTime);
        }
	}
}
