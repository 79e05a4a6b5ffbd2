using System;
using System.Text;
using System.Collections.Generic;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Represents a class in the factory that is used when creating
	/// actor objects.
	/// The ActorDefinitionInfo is actually all the information
	/// necessary to be able to instantiate an Actor object.
	/// </summary>
    public class ActorDefinitionInfo
    {
		private float _height;
		private float _width;
		private float _xCenter;
		private float _yCenter;
		private ActorTypeEnum _actorType;
		private string _actorClass;
		
		public IEnumerable<string> TagNames
		{
			get
			{
				// Returns null rather than an empty sequence when the definition has no tags, so
				// callers must check for null before enumerating.
				if(_tags != null)
					return _tags.Keys;
				return null;
			}
		}

		/// <summary>
		/// Returns tag-based values.(XML)
		/// </summary>
		/// <param name="TagKey">The Value to search for.</param>
		/// <param name="DefaultValue">A default value of the property not specified (null)</param>
		/// <returns></returns>
		public string GetTagValue(string TagKey, string DefaultValue)
		{
			// A tag that is present but set to null still wins over DefaultValue, since only
			// presence is tested.
			if(_tags != null && _tags.ContainsKey(TagKey))
				return _tags[TagKey];
			return DefaultValue;
		}
	
		/// <summary>
		/// Overload for the same method.
		/// </summary>
		/// <param name="TagKey"></param>
		/// <returns></returns>
		public string GetTagValue(string TagKey)
		{
			return GetTagValue(TagKey, null);
		}
		
		private Dictionary<string, string> _tags = null;
		
		/// <summary>
		/// Gets the height of the actor definition.
		/// </summary>
		/// <value>
		/// The height of the actor.
		/// </value>
		public float Height
		{
			get { return _height; }
		}
		
		/// <summary>
		/// Gets the width of the actor definition.
		/// </summary>
		/// <value>
		/// The width of the actor.
		/// </value>
		public float Width
		{
			get { return _width; }
		}
		
		/// <summary>
		/// Gets the X position relative to the center of the object, or the center when not defined.
		/// </summary>
		/// <value>
		/// The X global center this ActorDefinitionInfo.
		/// </value>
		public float XCenter 
		{ 
			get { return _xCenter; }
		}
		
		/// <summary>
		/// Gets the y position of the global center of this ActorDefinitionInfo.
		/// </summary>
		/// <value>
		/// The Y global center this ActorDefinitionInfo.
		/// </value>
		public float YCenter
		{
			get { return _yCenter; }
		}	
		
		/// <summary>
		/// Gets the type of the actor, an enum.
		/// </summary>
		/// <value>
		/// The type of the actor.
		/// </value>
		public ActorTypeEnum ActorType
		{
			get { return _actorType; }
		}
		
		/// <summary>
		/// Gets or sets the name of the actor Type, i.e. "Actor", "Item", "Resource".
		/// </summary>
		/// <value>
		/// The name of the type.
		/// </value>
		public string ActorClass
		{
			get { return _actorClass; }
			set { _actorClass = value; }
		}
		
		/// <summary>
		/// Gets the animation info, that contains all of the possible animations to use for an actor type
		/// from the XML file. All animations for this actor type go here.
		/// </summary>
		/// <value>
		/// The animation info.
		/// </value>
		public Dictionary<ActorAction, ActorAnimationInfo> AnimationInfo
		{
			get { return _animationInfo; }
		}
		
		/// <summary>
		/// Keyed by ActorAction, whose Equals treats UP and NONE loosely; adding both directions of
		/// one animation can collide as the same key.
		/// </summary>
		private Dictionary<ActorAction, ActorAnimationInfo> _animationInfo = new Dictionary<ActorAction, ActorAnimationInfo>();
		
		public ActorDefinitionInfo (
			ActorTypeEnum ActorType,
			string ActorClass,
			Dictionary<string, string> Tags,
			float Width,
			float Height
		)
		{
			_actorType = ActorType;
			_actorClass = ActorClass;
			// The tags dictionary is kept by reference; it must be assigned before the centre
			// lookups below, which read through GetTagValue.
			_tags = Tags;
			_width = Width;
			_height = Height;
			
			string ActorXCenter = GetTagValue("XCenter");
			// With no XCenter tag, the centre is half the width, e.g. a width of 32 gives 16.
			_xCenter = ActorXCenter != null ? ConversionHelper.ToSingleSafe(ActorXCenter) : Width/2;
				
			string ActorYCenter = GetTagValue("YCenter");
			// Same rule for height: a height of 48 with no YCenter tag gives 24.
			_yCenter = ActorYCenter != null ? ConversionHelper.ToSingleSafe(ActorYCenter) : Height/2;
		}
		
		/// <summary>
		/// Return a <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorDefinitionInfo"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorDefinitionInfo"/>.
		/// </returns>
		public override string ToString ()
		{
			StringBuilder Sb = new StringBuilder();
			Sb.AppendFormat("[ActorType={0}", this.ActorType);
			Sb.AppendLine();
			
			foreach(ActorAnimationInfo AnimInfo in this.AnimationInfo.Values)
			{
				Sb.Append("\t");
				Sb.Append(AnimInfo);
				Sb.AppendLine();
			}
			
			Sb.Append("]");
			Sb.AppendLine();
			
			return Sb.ToString();
		}

		/// <summary>
		/// Members have no explicit values, so their numbers follow declaration order; inserting a
		/// member renumbers everything after it.
		/// </summary>
		public enum ActorTypeEnum
		{
			// Generic hero
			hero_male,
			hero_female,

			// Characters
			knight,
			monk,
			wizard,

			// Items and spells
			potion,
			bomb,
			superpotion,
			superbomb,
			potioncloud,
			superpotioncloud,
			axe,
			fireball,
			treasure,

			// Obstacles
			portcullis,
			explosion,
			pit,
			pit_switch,
			spike,
			spike_switch,

			// Scenery
			torch,
			candle,
			rug,
			barrel,
			clock,
			bookshelf,
			chained_skeleton,
			animal_skin,
			table,
			empty_bed,
			monk_in_bed,
			signpost,
			crackedwall_horizontal,
			crackedwall_vertical,
			crackedwall_horizontal_overlay,
			footprint,
			puck,
			puckcenter,
			glowpath,
			left_arrow,
			right_arrow,
			up_arrow,
			down_arrow,
			treasure_hint,
			exit_hint,
			x_hint,
			bomb_hint,
			potion_hint,
			key_hint,
			trinket_hint,
			obelisk,
			dead_adventurer,
			footswitch,
			new_zombie,
			old_zombie,
			thorn,
			dark_knight,
			shade,
			ball,
			bucket,
			cage,
			chair_down,
			chair_left,
			chair_up,
			iron_maiden1,
			iron_maiden2,
			shelf1,
			shelf2,
			stool,
			straw1,
			straw2,
			table1,
			table2,
			coin,
			key,
			gold_trinket,
			silver_trinket,
			bronze_trinket,
			grim_reaper
		}
    }
}
