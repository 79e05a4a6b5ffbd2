using System;
using System.Text;
using System.Collections.Generic;

using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	/// <summary>
	/// An actor that is put (along with others) onto a  <see cref="ActorPath"/>.
	/// </summary>
    public class ActorPathInfo
    {
		private ActorDefinitionInfo _actorDefinition;

		/// <summary>
		/// Create and return a new <see cref="ActorPathInfo"/> object.
		/// </summary>
		/// <param name="actorDefinition">
		/// The actor definition information object.
		/// </param>
		public static ActorPathInfo MakeActorPathInfo(ActorDefinitionInfo actorDefinition)
		{
			// Passing null means the path carries no tags of its own, so GetTagValue falls back to
			// its default for every key.
			return MakeActorPathInfo(actorDefinition, null);
		}

		/// <summary>
		/// Create and return a new <see cref="ActorPathInfo"/> object.
		/// </summary>
		/// <param name="actorDefinition">
		/// The actor definition information object.
		/// </param>
		/// <param name="tags">
		/// Tags read from XML that describe object properties.
		/// </param>
		public static ActorPathInfo MakeActorPathInfo(ActorDefinitionInfo actorDefinition, Dictionary<string,string> tags)
		{
			// The tags dictionary is stored as given, not copied, so later edits by the caller
			// show up here.
			return new ActorPathInfo(actorDefinition, tags);
		}

		/// <summary>
		/// Gets the tags, which are combined via both our <see cref="ActorDefinitionInfo"/> tags in XML and the ones that map level is specifying via XML.
		/// </summary>
		/// <value>
		/// The tags.
		/// </value>
		public Dictionary<string, string> Tags { get; private set; }

		private List<ActorWayPoint> _wayPoints = new List<ActorWayPoint>();

		private ActorPathInfo(
			ActorDefinitionInfo actorDefinition,			
			Dictionary<string,string> tags)
		{
			// The definition is shared by every path that uses it, and ActorType and ActorClass
			// read through to it, so a null definition makes those properties throw.
			InitializeWithStateParameters(actorDefinition);
			// Paths start out non-transient; a caller has to set IsTransient itself to get the
			// other behaviour.
			IsTransient = false; // FALSE = Will persist between objectives. 
			Tags = tags;
		}

		public string GetTagValue(string tagKey, string defaultValue)
		{
			// Tags may be null, so the null check must come before the key lookup; a missing key
			// or null Tags both give the default.
			if(Tags != null && Tags.ContainsKey(tagKey))
				return Tags[tagKey];
			return defaultValue;
		}
	
		public string GetTagValue(string tagKey)
		{
			// Returns null for an absent key, so callers must check the result before parsing it.
			return GetTagValue(tagKey, null);
		}
	
		public bool IsTransient { get; set; }		
		public bool HasSpecificTint { get; set; }
		public Vector4 SpecificTint { get; set; }
		
		private void InitializeWithStateParameters(ActorDefinitionInfo ActorDefinition)
		{
			_actorDefinition = ActorDefinition;
		}
		
		/// <summary>
		/// Gets the name of the actor definition, used to set the actor.
		/// </summary>
		/// <value>
		/// The name of the actor.
		/// </value>
		public ActorDefinitionInfo ActorDefinition
		{
			get { return _actorDefinition; }
		}
		
		/// <summary>
		/// Gets the type of the actor.
		/// </summary>
		/// <value>
		/// The type of the actor.
		/// </value>
		public ActorDefinitionInfo.ActorTypeEnum ActorType
		{
			get { return _actorDefinition.ActorType; }
		}
		
		/// <summary>
		/// Gets the class of the actor we get from the actor definition Type.
		/// </summary>
		/// <value>
		/// The class of the actor.
		/// </value>
		public string ActorClass
		{
			get { return _actorDefinition.ActorClass; }
		}
		
		/// <summary>
		/// Gets the way points.
		/// </summary>
		/// <value>
		/// Way points.
		/// </value>
		public List<ActorWayPoint> WayPoints
		{
			// This returns the live list, so adding or removing waypoints through this property
			// changes the path itself.
			get { return _wayPoints; }
		}
		
		/// <summary>
		/// Return a <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorPathInfo"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorPathInfo"/>.
		/// </returns>
		public override string ToString ()
		{
			StringBuilder wayPointsText = new StringBuilder ();
			
			foreach(ActorWayPoint Waypoint in this.WayPoints)
			{
				wayPointsText.AppendFormat("{0}, ", Waypoint);
			}
			
			// remove trailing comma and space:
			if (wayPointsText.Length > 2) wayPointsText.Length = wayPointsText.Length - 2;
			
			return string.Format ("[ActorPathInfo: ActorType={0}, WayPoints={1}]", this.ActorType, wayPointsText);
		}
    }
}
