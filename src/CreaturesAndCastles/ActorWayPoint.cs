using System;
using System.Collections.Generic;

using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Represents the location coordinates for an <see cref="Actor"/>.
	/// </summary>
	public class ActorWayPoint
	{
		/// <summary>
		/// This limit is declared but nothing in the pool checks it, so the stack can grow without
		/// bound.
		/// </summary>
		private const int MAXWAYPOINTS = 256;

		private bool _instant = false;
		private bool _oneTime = false;
		private bool _oneTimeHit = false;
		private bool _burrowToNext = false;

		private float _burrowTime = 0.0f;
		private int _waitTicks;
		private Vector2 _position;
		private float _angle;
		private ActorAction.DirectionOfTravel _direction;
		/// <summary>
		/// This is a shared recycle pool. Waypoints are popped from it on creation, so a recycled
		/// object must be fully reset by Initialize.
		/// </summary>
		private static Stack<ActorWayPoint> _deadWaypoints = new Stack<ActorWayPoint> ();
		private static object _lock = new object ();

		public static ActorWayPoint MakeActorWayPoint (
			float X, 
			float Y, 
			int WaitTicks, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags = null
		) {
			ActorWayPoint waypoint = null;
			// The lock covers both the count check and the pop, so two threads cannot take the
			// same recycled waypoint.
			lock (_lock) {
				if (_deadWaypoints.Count == 0) {
					waypoint = new ActorWayPoint (X, Y, WaitTicks, Direction, Tags);
				} else {
					waypoint = _deadWaypoints.Pop ();				
					waypoint.Initialize (X, Y, WaitTicks, Direction, Tags);
				}
			}	
			return waypoint;
		}
		
		private ActorWayPoint (
			float X, 
			float Y, 
			int WaitTicks, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags
		)
		{
			Initialize (X, Y, WaitTicks, Direction, Tags);
		}
		
		public static ActorWayPoint MakeActorWayPoint (
			float X, 
			float Y, 
			int WaitTicks, 
			float Angle, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags
		)
		{
			ActorWayPoint waypoint = null;
			lock (_lock) {
				if (_deadWaypoints.Count == 0) {
					waypoint = new ActorWayPoint (X, Y, WaitTicks, Angle, Direction, Tags);
				} else {
					waypoint = _deadWaypoints.Pop ();				
					waypoint.Initialize (X, Y, WaitTicks, Angle, Direction, Tags);
				}
			}
			return waypoint;
		}
				
		/// <summary>
		/// This constructor is public and bypasses the pool; MakeActorWayPoint is the path that
		/// reuses dead waypoints.
		/// </summary>
		public ActorWayPoint (
			float X, 
			float Y, 
			int WaitTicks, 
			float Angle, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags
		)
		{	
			Initialize (X, Y, WaitTicks, Angle, Direction, Tags);
		}

		void  SetDefaults ()
		{
			// _burrowToNext and _burrowTime are not reset here, so a recycled waypoint keeps them
			// unless its tags set them again.
			_instant = false;
			_oneTime = false;
			_oneTimeHit = false;
			_angle = 0.0f;
			_waitTicks = 0;
			_direction = ActorAction.DirectionOfTravel.NONE;
		}

		private void Initialize (
			float X, 
			float Y, 
			int WaitTicks, 
			float Angle, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags
		) {
			// The base Initialize calls SetDefaults, which zeroes the angle, so the angle has to
			// be assigned after that call.
			Initialize (X, Y, WaitTicks, Direction, Tags);
			_angle = Angle;
		}

		private void Initialize (
			float X, 
			float Y, 
			int WaitTicks, 
			ActorAction.DirectionOfTravel Direction,
			Dictionary<string, string> Tags
		)
		{
			SetDefaults ();
			
			_waitTicks = WaitTicks;
			_position.X = X;
			_position.Y = Y;
			_direction = Direction;
			
			if (Tags != null) {
				string temp = null; 
				
				// TryGetValue sets temp to null when the key is missing, so a value from an
				// earlier key never carries over.
				Tags.TryGetValue ("instant", out temp);				
				if (temp != null)
					_instant = Convert.ToBoolean (temp);
				
				Tags.TryGetValue ("oneTime", out temp);				
				if (temp != null)
					_oneTime = Convert.ToBoolean (temp);
					
				Tags.TryGetValue ("burrowToNext", out temp);				
				if (temp != null)
					_burrowToNext = Convert.ToBoolean (temp);
					
				Tags.TryGetValue ("burrowTime", out temp);
				if (temp != null) {
					// Read like every other number in the level data, whatever the device's culture.
					_burrowTime = ConversionHelper.ToSingleSafe (temp);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the duration of our wait at this <see cref="ActorWayPoint"/>.
		/// </summary>
		/// <value>
		/// The duration of our wait at this <see cref="ActorWayPoint"/>.
		/// </value>
		public int WaitTicks {
			get { return _waitTicks; }
			set { _waitTicks = value; }
		}
		
		/// <summary>
		/// Gets the x(horizontal) position of this <see cref="ActorWayPoint"/>.
		/// </summary>
		/// <value>
		/// The x(horizontal) position of this <see cref="ActorWayPoint"/>.
		/// </value>
		public float X {
			get { return _position.X; }
		}
		
		/// <summary>
		/// Gets the y(vertical) position of this <see cref="ActorWayPoint"/>.
		/// </summary>
		/// <value>
		/// The y(vertical) position of this <see cref="ActorWayPoint"/>.
		/// </value>
		public float Y {
			get { return _position.Y; }
		}
		
		/// <summary>
		/// Gets the angle we need to face based on our direction.
		/// </summary>
		/// <value>
		/// The angle.
		/// </value>
		public float Angle {
			get { return _angle; }
		}
		
		/// <summary>
		/// Gets the direction we are trying to move in.
		/// </summary>
		/// <value>
		/// The direction.
		/// </value>
		public ActorAction.DirectionOfTravel Direction {
			get { return _direction; }
		}

		/// <summary>
		/// Whether we should just instantly pop to this location
		/// </summary>
		public bool Instant {
			get { return _instant; } 
		}
		
		public bool BurrowToNext {
			get { return _burrowToNext; }
		}
	
		public float BurrowTime {
			get { return _burrowTime; } //< Set CONSTANT value for burrowing from this point to next point.
		}

		/// <summary>
		/// Get whether this way point serves as a dummy point that does a single job the first time we get there but
		/// does nothing thereafter.
		/// </summary>
		public bool OneTime {
			get { return _oneTime; }
		}

		/// <summary>
		/// Gets or sets whether this one time way point has performed its job already.
		/// </summary>
		/// <value>
		/// <c>true</c> if one time hit; otherwise, <c>false</c>.
		/// </value>
		public bool OneTimeHit {
			get { return _oneTimeHit; }
			// This is set from outside once a one-time point has done its job; SetDefaults clears
			// it again when the waypoint is reused.
			set { _oneTimeHit = value; }
		}
		
		/// <summary>
		/// Return a <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorWayPoint"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorWayPoint"/>.
		/// </returns>
		public override string ToString ()
		{
			return string.Format ("[ActorWayPoint: WaitTicks={0}, X={1}, Y={2}, Angle={3}, Direction={4}, Instant={5}, OneTime={6}]", 
				WaitTicks, X, Y, Angle, Direction, Instant, OneTime);
		}
	}
}
