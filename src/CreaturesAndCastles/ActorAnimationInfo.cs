using System;
using System.Collections.Generic;
using System.Text;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Represents an animation (XML) that can be performed by an actor.
	/// </summary>
    public class ActorAnimationInfo
    {
		private List<ActorAnimationFrameInfo> _frameInfo = new List<ActorAnimationFrameInfo>();
		private ActorAction.AnimationType _name;
		private ActorAction.DirectionOfTravel _direction;
		private float _speedMultiplier;
		private float _scaleMultiplier;

		private bool _hideShadow = false;

		/// <summary>
		/// Tags must not be null, since ContainsKey is called on it directly.
		/// </summary>
		internal ActorAnimationInfo(ActorAction.AnimationType AnimationName,
		                           ActorAction.DirectionOfTravel Direction,
		                           Dictionary<string,string>Tags)
		{
			_name = AnimationName;
			_direction = Direction;
			
			// A missing tag gives a multiplier of 1, which leaves speed unchanged.
			_speedMultiplier = Tags.ContainsKey("speedMultiplier") ?
				ConversionHelper.ToSingleSafe(Tags["speedMultiplier"]) : 1f;
			
			_scaleMultiplier = Tags.ContainsKey("scaleMultiplier") ?
				ConversionHelper.ToSingleSafe(Tags["scaleMultiplier"]) : 1f;
			
			// Convert.ToBoolean accepts only "True" or "False" in any case; any other text throws
			// FormatException.
			_hideShadow = Tags.ContainsKey("noShadow") ? Convert.ToBoolean(Tags["noShadow"]) : false;
		}

		/// <summary>
		/// This is the live, mutable list; frames are added to it after construction, in playback
		/// order.
		/// </summary>
		public List<ActorAnimationFrameInfo> FrameInfo 
		{
			get { return _frameInfo; }
		}

		/// <summary>
		/// Gets the name of an animation from the XML file.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public ActorAction.AnimationType Name
		{
			get { return _name; }
		}
		
		/// <summary>
		/// Gets the direction of an animation from the XML file.
		/// </summary>
		/// <value>
		/// The direction.
		/// </value>
		public ActorAction.DirectionOfTravel Direction
		{
			get { return _direction; }
		}
		
		/// <summary>
		/// Gets the speed multiplier, which is the speed that an animation typically performs at.
		/// </summary>
		/// <value>
		/// The speed multiplier.
		/// </value>
		public float SpeedMultiplier
		{
			get { return _speedMultiplier; }
		}
		
		/// <summary>
		/// Gets the scale multiplier.
		/// </summary>
		/// <value>
		/// The scale multiplier.
		/// </value>
		public float ScaleMultiplier
		{
			get { return _scaleMultiplier; }
		}

		public bool HideShadow
		{
			get { return _hideShadow; }
		}

		/// <summary>
		/// Return a <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorAnimationInfo"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorAnimationInfo"/>.
		/// </returns>
		public override string ToString ()
		{
			StringBuilder Sb = new StringBuilder();
			Sb.AppendFormat("\t[Name={0} Direction={1}", this.Name, this.Direction);
			Sb.AppendLine();
			
			foreach(ActorAnimationFrameInfo FrameInfo in this.FrameInfo)
			{
				Sb.Append("\t\t");
				Sb.Append(FrameInfo);
				Sb.AppendLine();
			}
			
			Sb.Append("\t]");
			Sb.AppendLine();
			
			return Sb.ToString();
		}
    }
}
