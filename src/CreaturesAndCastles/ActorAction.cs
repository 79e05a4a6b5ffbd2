using System;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Represents an action pertaining to an <see cref="Actor"/>.
	/// Examples of some valid actions:
	/// Move Up
	/// Move Left
	/// Move Down
	/// Move Right, etc. etc.
	/// </summary>
	public class ActorAction
	{
		/// <summary>
		/// An enumeration of the basic Animation Types.
		/// These get interpreted from strings via this class. What I thought about doing here was to make the object hierarchy more complex so that all of these animations types were instances of the class 'X', and then a level designer would simply have an unlimited amount of available things instead of me hard-coding all
		/// of the results.  The problem with that is it's harder to work with in other ways
		/// </summary>
		public enum AnimationType
		{
			/// <summary>
			/// Members take implicit values, and GetHashCode in ActorAction hashes Animation, so
			/// reordering this list changes the hash values.
			/// </summary>
			Default,
			Shadow,
			Wait,
			Move,
			Destroyed,
			Dazzled, // For an aggro actor.
			StartDazzled,
			FinishDazzled,
			Opening,
			Opened,
			Closed,
			Closing,
			Empty,
			Cracked,
			Active,
			Spawn,
			Dropping,
			Dissipate,
			Throw,
			Collected,
			BurrowDown,
			BurrowUp
		}

		/// <summary>
		/// Represents the direction of travel each <see cref="Actor"/> is doing.
		/// NONE - An animation with no direction of travel.
		/// UP - Moving abovewards, or "North"
		/// DOWN - Moving downwards, or "South"
		/// RIGHT - Moving to the right "East"
		/// LEFT - Moving to the left "West"
		/// </summary>
		public enum DirectionOfTravel
		{
			NONE, UP, DOWN, RIGHT, LEFT
		}

		private AnimationType _animationName;
		private DirectionOfTravel _direction;

		/// <summary>
		/// Initializes a new instance of the <see cref="CreaturesAndCastles.ActorAction"/> class.
		/// </summary>
		/// <param name='Other'>
		/// The other.
		/// </param>
		public ActorAction (ActorAction Other)
		{	
			// A null source throws here rather than leaving a half-copied action.
			if(Other == null) throw new ArgumentNullException("Other");
				
			this.Animation = Other.Animation;	
			this.Direction = Other.Direction;
		}
		
		public ActorAction (AnimationType AnimationName, DirectionOfTravel Direction)
		{
			this.Animation = AnimationName;
			this.Direction = Direction;
		}
		
		/// <summary>
		/// The empty constructor leaves Animation as Default and Direction as NONE, the first
		/// member of each enum.
		/// </summary>
		public ActorAction () { }
		public AnimationType Animation 
		{
			get { return _animationName; }
			set { _animationName = value; }
		}
		
		public DirectionOfTravel Direction
		{
			get { return _direction; }
			set { _direction = value; }
		}
		
		public override bool Equals (object obj)
		{
			ActorAction other = obj as ActorAction;
			
			//
			// "UP" is the default direction of an animation, so if our Other animation has NO direction, we always
			// default to thinking it's UP.
			//
			
			return other != null && DegenerateDirectionCompare(other.Direction) && Animation == other.Animation; 
		}

		public bool ExactlyEquals (ActorAction Other)
		{
			// Use this where UP and NONE must be told apart; Equals treats them as matching.
			return Other != null && Direction == Other.Direction && Animation == Other.Animation; 
		}

		private bool DegenerateDirectionCompare(DirectionOfTravel Other)
		{
			// UP and NONE match each other, in either order; any other direction matches only
			// itself. For example, LEFT against UP does not match.
			if((Direction == DirectionOfTravel.NONE || Direction == DirectionOfTravel.UP) && 
				(Other == DirectionOfTravel.NONE || Other == DirectionOfTravel.UP))
			{
				return true;
			}
			return Direction == Other;
		}
		
		public override int  GetHashCode ()
		{
			// UP is folded into NONE so that UP and NONE actions hash the same, because Equals can
			// treat them as equal.
			DirectionOfTravel ourDir = Direction == DirectionOfTravel.UP ? DirectionOfTravel.NONE : Direction;
			return (0xBEEF + (int)ourDir) ^ Animation.GetHashCode ();
		}

		public override string ToString ()
		{
			return string.Format ("[ActorAction: AnimationName={0}, Direction={1}]", Animation, Direction);
		}
	}

	public static class ActorActionExtension
	{
		public static void CopyFrom(this ActorAction This, ActorAction Other) 
		{
			// Both arguments are checked before anything is written, so a failure leaves This
			// unchanged.
			if(This == null)  throw new ArgumentNullException("This");
			if(Other == null)  throw new ArgumentNullException("Other");
			
			This.Animation = Other.Animation;
			This.Direction = Other.Direction;
		}
	}
}
