/*
 * Defines the base type for every level entity: characters, traps, pickups, doors and effects.
 * MakeActor picks a subclass from the path info's type and class, and the constructor reads the
 * definition's tags into offsets, speed, a default action and a collision shape before building
 * sprites from a shared texture cache. Each Update call adds elapsed time to a running clock, then
 * moves along the waypoint loop through UpdatePosition, UpdateWayPoint and SetNextWayPoint, then
 * picks and advances an animation in UpdateAnimation. Static state is shared by every instance:
 * the hero, the level's traversable-tile map, the animation-name map and the texture cache.
 * MakeActor must run before any constructor, because the constructor reads the animation-name map
 * it builds.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;


namespace CreaturesAndCastles
{
	/// <summary>
	/// The constructor is protected, so instances come from MakeActor or from subclass
	/// constructors.
	/// </summary>
	public class Actor : IDisposable
	{
		/// <summary>
		/// Pre-incremented in the constructor, so the first actor gets ID 1. It is shared by all
		/// actors and is never reset here.
		/// </summary>
		private static int _idCounter = 0;
		/// <summary>
		/// Converts tick-based definition values to seconds. At 30 ticks per second, a WaitTicks of
		/// 60 is a 2-second wait and a frame of 6 ticks lasts 0.2 seconds at speed multiplier 1.
		/// </summary>
		protected static float _actorTicksPerSecond = 30;
		/// <summary>
		/// Maps lower-cased AnimationType names to their values. It is null until the first
		/// MakeActor call, and the constructor indexes it, so building an actor before any
		/// MakeActor call throws.
		/// </summary>
		private static Dictionary<string, ActorAction.AnimationType> _animationTypeEnumMap = null;
		/// <summary>
		/// Texture cache keyed by image source path and shared by all actors, so each file is
		/// loaded into a Texture2D once. Nothing here removes entries.
		/// </summary>
		public static Dictionary<string,TextureInfo> InfoDictionary = new Dictionary<string,TextureInfo>();
		/// <summary>
		/// Replaced on every MakeActor call, so it always holds the map of the level passed most
		/// recently.
		/// </summary>
		static bool[,] _tileCollisionMap = null;
		
		/// <summary>
		/// Standard dispose pattern: explicit disposal runs the managed cleanup and then suppresses
		/// the finalizer.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// The _disposed guard makes repeat calls do nothing. Sprites are released only when
		/// disposing is true, because the finalizer path must not touch other managed objects.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing) {
				// Free any other managed objects here
				UnloadSprites();
			}
			// Free any unmanaged objects here, whether disposing or not
			UnloadSounds();
			_disposed = true;
		}
		
		/// <summary>
		/// Passes false, so only the unmanaged branch of Dispose runs from the finalizer.
		/// </summary>
		~Actor()
		{
			Dispose(false);
		}
		
		public SpriteUV ActorSprite { get; set; }
		public SpriteUV ActorShadowSprite { get; set; }
		
		private void UnloadSounds()
		{
			
		}
		
		/// <summary>
		/// Public so sprites can be released without disposing the actor. The _spritesUnloaded flag
		/// means both this call and Dispose(true) register each sprite at most once.
		/// </summary>
		public void UnloadSprites() 
        {
            if(_spritesUnloaded)
                return;
            _spritesUnloaded = true;

            if(ActorSprite != null)
			{
				ActorSprite.RegisterDisposeOnExitRecursive();
			}
			
			if(ActorShadowSprite != null)
			{
				ActorShadowSprite.RegisterDisposeOnExitRecursive();
			}

        }
		
		public int ID { get; set; }
		public bool Hidden { get; set; }
		
		/// <summary>
		/// Set only when MakeActor builds a "hero"-class actor, and replaced by each later one.
		/// UpdateAnimation reads it to pan sounds, so a frame with a sound played before any hero
		/// exists would fail.
		/// </summary>
		protected static Hero Hero { get; private set;}
		protected static bool[,] TileCollisionMap { get { return _tileCollisionMap; } }

		public string HeroDeathMessage { get; protected set; }
		public string HeroDeathImage { get; protected set; }

		/// <summary>
		/// Tests run in a fixed order and the first match wins. The type checks for knight through
		/// zombie come first and ignore ActorClass. Inside "collectable", only potion and bomb
		/// types get subclasses. Outside it, type and class tests are interleaved. Anything
		/// unmatched becomes a plain Actor.
		/// </summary>
		public static Actor MakeActor(LevelInfo level, ActorPathInfo actorInfo)
		{
			if (_animationTypeEnumMap == null) {
				// Lazy load of the anim type map
				_animationTypeEnumMap = new Dictionary<string, ActorAction.AnimationType>();
				foreach (var animTypeName in Enum.GetNames(typeof(ActorAction.AnimationType))) {
					_animationTypeEnumMap[animTypeName.ToLower()] = (ActorAction.AnimationType)Enum.Parse(typeof(ActorAction.AnimationType), animTypeName);
				}
			}
			// Refreshed before the subclass is constructed, so subclass constructors already see
			// this level's traversable tiles.
			_tileCollisionMap = level.GetTagMapForCondition("traversable", "true");
			
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.knight)
			{
				return new Knight(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.shade)
			{
				return new Shade(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.dark_knight)
			{
				return new DarkKnight(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.monk)
			{
				return new Monk(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.wizard)
			{
				return new Wizard(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.treasure)
			{
				return new Treasure(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.portcullis)
			{
				return new Portcullis(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.explosion)
			{
				return new Explosion(level, actorInfo);
			}
			if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.new_zombie || actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.old_zombie)
			{
				// Both zombie types share one class. The flag is true only for new_zombie.
				return new Zombie(level, actorInfo, actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.new_zombie);
			}
			if(actorInfo.ActorClass == "collectable")
			{
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.potion || actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.superpotion)
				{
					return new Potion(level, actorInfo);
				} 	
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.bomb  || actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.superbomb)
				{
					return new Bomb(level, actorInfo);
				} 
			} else 
			{
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.pit)
				{
					return new PitTrap(level, actorInfo);
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.spike)
				{
					return new SpikeTrap(level, actorInfo);
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.thorn)
				{
					return new Thorn(level, actorInfo);
				}
				if(actorInfo.ActorClass == "potioncloud")
				{
					return new PotionCloud(level, actorInfo);
				}
				if(actorInfo.ActorClass == "projectile")
				{
					return new Projectile(level, actorInfo);
				}
				if(actorInfo.ActorClass == "crackedwall")
				{
					return new CrackedWall(level, actorInfo);
				}
				if(actorInfo.ActorClass == "hero")
				{
					Hero = new Hero(level, actorInfo);
					return Hero;
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.obelisk)
				{
					return new Obelisk(level, actorInfo);
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.footswitch)
				{
					return new FootSwitch(level, actorInfo);
				}
				if(actorInfo.ActorClass == "trinket")
				{
					return new Trinket(level, actorInfo);
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.key)
				{
					return new Key(level, actorInfo);
				}
				if(actorInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.grim_reaper)
				{
					return new GrimReaper(level, actorInfo);
				}
			}
			// Fallback for every unmatched type, including collectables that are neither potions
			// nor bombs.
			return new Actor(level, actorInfo);
		}
		
		//
		// Definition Info
		//
		public ActorPathInfo ActorPathInfo { get { return _actorPathInfo; } }

		
		//
		// Global Instance values from the Definition
		//
		protected float _maxSpeed = 1.5f;
		/// <summary>
		/// Offsets from the position to the actor's centre. XCenter and YCenter scale them by the
		/// current animation's ScaleMultiplier.
		/// </summary>
		private float _xCenter;
		private float _yCenter;
		/// <summary>
		/// When the touchRadius tag is absent, this defaults to the definition's diagonal: width 3
		/// and height 4 give 5.
		/// </summary>
		private float _touchRadius;
		private float _collisionRadius;
		private float _collisionWidth;
		/// <summary>
		/// Running sum of the values passed to Update. It is the clock used for waits and animation
		/// timing, and ResetActor does not reset it.
		/// </summary>
		private float _totalGameTime;
		private float _collisionHeight;
		private string _layer;
		private float _defaultXOffset = 0;
		private float _defaultYOffset = 0;
		private float _defaultYShadowOffset = 0;
		private float _defaultXShadowOffset = 0;
		/// <summary>
		/// Set when the collisionWidth tag ends with '*'.
		/// </summary>
		private bool _collisionWidthCentered = false;
		/// <summary>
		/// Set when the collisionHeight tag ends with '*'.
		/// </summary>
		private bool _collisionHeightCentered = false;
		private CollisionTypes _collisionType = CollisionTypes.None;
		private bool _acceptsTint = false;
		private LevelInfo _level;
		private bool _disposed = false;
		private bool _spritesUnloaded = false;
		
		//
		// Instance values
		//
		private ActorPathInfo _actorPathInfo;
		/// <summary>
		/// Mutated one component at a time by the movement code. Subclasses should use ResetActor
		/// or CurrentPosition rather than editing it directly.
		/// </summary>
		private Vector2 _currentPosition = new Vector2();
		private Vector2 _currentVelocity = new Vector2();
		/// <summary>
		/// Index of the waypoint the actor is heading to. ResetWayPointIndexAtWaypointLimit wraps
		/// it back to 0 at the count.
		/// </summary>
		private int _currentWaypointIndex = 0;
		/// <summary>
		/// Can exceed the frame count after an action change. CurrentFrame and UpdateAnimation wrap
		/// it back to 0 before indexing.
		/// </summary>
		private int _currentAnimationFrameIndex = 0;
		
		private int _currentTick = 0;
		/// <summary>
		/// Absolute game time, in seconds, at which a timed wait ends. Null means no timed wait.
		/// </summary>
		private float? _waitUntilTickInSeconds = null;
		/// <summary>
		/// Set by a waypoint with WaitTicks of -1. Only ResetWait clears it, so the actor stays put
		/// until something calls ResetWait or ResetActor.
		/// </summary>
		private bool _waitUntilInterrupted = false;
		
		// Allow Z to be overriden in derived classes
		public float? Z { get; protected set; }
		/// <summary>
		/// A value of 0 means "never updated": UpdatePosition then only records the time and does
		/// not move.
		/// </summary>
		private float _lastUpdateInSeconds = 0;
		
		private ActorAnimationInfo _shadowInfo = null;
		/// <summary>
		/// Lets a missing shadow animation (null) be remembered, so the lookup runs only once.
		/// </summary>
		private bool _shadowInfoCheckedFor = false;
		
		//
		// Animation related
		//
		private ActorAction _lastAction;
		/// <summary>
		/// Together with _lastActionkeyUsed, forms a one-entry cache for
		/// GetAnimationFrameInfoForAction. A null result is cached too.
		/// </summary>
		private ActorAnimationInfo _lastAnimationInfoUsed = null;
		ActorAction _lastActionkeyUsed = new ActorAction();
		ActorAction _nextAction;
		/// <summary>
		/// Reusable scratch key for the enum-based lookup overloads, so lookups do not allocate.
		/// </summary>
		ActorAction _tempActorAction = new ActorAction();
		private ActorAction _defaultAction;
		/// <summary>
		/// Makes the next UpdateAnimation apply a frame even if the current one is not due yet.
		/// ResetActor and SetNextWayPoint set it.
		/// </summary>
		protected bool ForceAnimationUpdate { get; set; }
		
		private Vector4 _sourceShadowColor; // Only used to store the current value, not change it
		/// <summary>
		/// Colours the shadow fades through in order. SetShadowTargetColor skips a colour equal to
		/// the head of the queue.
		/// </summary>
		private Queue<Vector4> _targetShadowColor = new Queue<Vector4>();
		/// <summary>
		/// Fade progress from 0 to 1, advanced 0.05 per GetCurrentShadowColor call, so one fade
		/// takes 20 calls.
		/// </summary>
		private float _shadowColorTransition = 0f;
		
		/// <summary>
		/// Picks the shadow frame at the actor's frame index modulo the shadow frame count, so the
		/// shadow cycles with the actor even when the counts differ. Index 5 with 2 shadow frames
		/// gives frame 1.
		/// </summary>
		protected ActorAnimationFrameInfo ShadowFrame {
			get {
				if (!_shadowInfoCheckedFor) {
					_shadowInfoCheckedFor = true;
					_shadowInfo = GetAnimationFrameInfoForAction(ActorAction.AnimationType.Shadow); // Default direction
				}
				return _shadowInfo != null ? _shadowInfo.FrameInfo[_currentAnimationFrameIndex % _shadowInfo.FrameInfo.Count] : null;
			}
		}
		private float _lastAnimationTickInSeconds = 0;
		
		//
		// Game Event Triggers
		//
		public enum CollisionResult { 
			None, 
			Stop, 
			Fail, 
			FailedDeferUntilAnimationEnds, 
			Won, 
			Target,
			Collect
		}
		public enum CollisionTypes {
			None,
			/// <summary>
			/// Chosen in the constructor from the collision tags; see the rule there.
			/// </summary>
			Circular,
			Rectangular
		}
		public delegate void IsDeadEventHandler(Actor actor);
		public delegate void SpawnEventHandler(Actor actor, ActorPathInfo spawn);
		/// <summary>
		/// Colours are passed by ref, so a handler's changes to them reach the code that raised the
		/// event.
		/// </summary>
		public delegate void MessageOverlayEventHandler(Actor actor, string Text, ref ImageColor Color1, ref ImageColor Color2);
		public event IsDeadEventHandler IsDeadEvent;
		/// <summary>
		/// Makes IsDeadEvent fire at most once. ResetActor clears it.
		/// </summary>
		bool _deathEventOccurred = false;
		public event SpawnEventHandler SpawnEvent;
		public event MessageOverlayEventHandler MessageOverlayEvent;
		
		// Actor Constructor
		protected Actor (LevelInfo level, ActorPathInfo actorInfo)
		{
			Hidden = false;
			
			// Shared static counter, so IDs are unique across every actor created in the process.
			this.ID = ++_idCounter;
			
			_actorPathInfo = actorInfo;
			_level = level;
			
			//
			// Apply Definition Values
			//
			_xCenter = _actorPathInfo.ActorDefinition.XCenter;
			_yCenter = _actorPathInfo.ActorDefinition.YCenter;
			
			//
			// To successfully deserialize, this optional value must be set, even if the derived class does not use it.
			// This is because this constructor is creating a generic Actor object to test the properties.
			//
			var strXOffset = _actorPathInfo.ActorDefinition.GetTagValue("XOffset");
			// An absent offset tag leaves the offset at 0.
			_defaultXOffset = strXOffset != null? ConversionHelper.ToSingleSafe(strXOffset) : 0;
			var strYOffset = _actorPathInfo.ActorDefinition.GetTagValue("YOffset");
			_defaultYOffset = strYOffset != null? ConversionHelper.ToSingleSafe(strYOffset) : 0;
			var strYShadowOffset = _actorPathInfo.ActorDefinition.GetTagValue("YShadowOffset");
			_defaultYShadowOffset = strYShadowOffset != null? ConversionHelper.ToSingleSafe(strYShadowOffset) : 0;
			var strXShadowOffset = _actorPathInfo.ActorDefinition.GetTagValue("XShadowOffset");
			_defaultXShadowOffset = strXShadowOffset != null? ConversionHelper.ToSingleSafe(strXShadowOffset) : 0;
			
			// Default Action
			var actionType = _animationTypeEnumMap[_actorPathInfo.ActorDefinition.GetTagValue("defaultAction", "default")];
			// The defaultAction tag, or "default" when absent, is looked up in the lower-cased
			// name map, so an unknown or upper-case name throws. The direction is passed to
			// Enum.Parse without ignoring case and must name a DirectionOfTravel member exactly;
			// it defaults to UP.
			var defaultDirString = _actorPathInfo.ActorDefinition.GetTagValue("defaultDirection", ActorAction.DirectionOfTravel.UP.ToString());
			_defaultAction = new ActorAction(actionType, (ActorAction.DirectionOfTravel)Enum.Parse(typeof(ActorAction.DirectionOfTravel),defaultDirString));
			// The setter copies the value, so later changes to LastAction never change
			// _defaultAction.
			LastAction = _defaultAction;
			
			var speed = _actorPathInfo.ActorDefinition.GetTagValue("speed");
			// The speed tag is in world units per second at speed multiplier 1; when absent, the
			// 1.5 field default stays.
			_maxSpeed = speed != null? ConversionHelper.ToSingleSafe(speed) : _maxSpeed;
			var touch = _actorPathInfo.ActorDefinition.GetTagValue("touchRadius");
			_touchRadius = touch != null? ConversionHelper.ToSingleSafe(touch) : (float)System.Math.Sqrt(System.Math.Pow(actorInfo.ActorDefinition.Height, 2) + System.Math.Pow(actorInfo.ActorDefinition.Width, 2));
			_layer = _actorPathInfo.ActorDefinition.GetTagValue("layer", "actor");
			
			_collisionRadius = ConversionHelper.ToSingleSafe(_actorPathInfo.ActorDefinition.GetTagValue("collisionRadius", "0"));
			
			{
				// A trailing '*' marks the width as centred and is stripped before parsing: "2*"
				// gives width 2, centred. Height below follows the same rule.
				var tempString = _actorPathInfo.ActorDefinition.GetTagValue("collisionWidth", "0");
				
				if(tempString.EndsWith("*", StringComparison.CurrentCulture))
				{
					_collisionWidthCentered = true;
					tempString = tempString.TrimEnd('*');
				}
				_collisionWidth = ConversionHelper.ToSingleSafe(tempString);
			}
			
			{
				var tempString = _actorPathInfo.ActorDefinition.GetTagValue("collisionHeight", "0");
				
				if(tempString.EndsWith("*", StringComparison.CurrentCulture))
				{
					_collisionHeightCentered = true;
					tempString = tempString.TrimEnd('*');
				}
				_collisionHeight = ConversionHelper.ToSingleSafe(tempString);
			}
			
			// Rectangular needs radius 0 and both width and height above 0. Circular needs a
			// non-zero radius and both width and height at 0. Any mix, such as radius 0.5 with
			// width 1, or all zeros, gives None.
			if(_collisionRadius == 0 && _collisionWidth > 0 && _collisionHeight > 0)
			{
				_collisionType = CollisionTypes.Rectangular;
			} 
			else if(_collisionRadius != 0 && _collisionWidth == 0 && _collisionHeight == 0)
			{
				_collisionType = CollisionTypes.Circular;
			}
			else
			{
				_collisionType = CollisionTypes.None;
			}
			
			// Convert.ToBoolean accepts only "true" or "false", ignoring case, and throws
			// FormatException on any other text.
			_acceptsTint = Convert.ToBoolean(_actorPathInfo.ActorDefinition.GetTagValue("acceptsTint", "false"));
			// Null when the definition has no such tag.
			HeroDeathMessage = _actorPathInfo.ActorDefinition.GetTagValue("deathMessage");
			HeroDeathImage = _actorPathInfo.ActorDefinition.GetTagValue("deathImage");
			
			//
			// Setup Sprites
			//
			SetupSprite(level, actorInfo);
			// Must follow SetupSprite: ResetActor calls UpdateAnimation, which sets the shadow
			// sprite's colour whenever a shadow animation exists.
			ResetActor();
		}
		
		/// <summary>
		/// The shadow sprite is created only when a Shadow animation with a source exists. Textures
		/// come from the shared cache. Sizes are computed from texture coordinates after
		/// UnadjustTextureCoordinates, but the sprites' UVs use the frame's coordinates as stored.
		/// </summary>
		private void SetupSprite(LevelInfo level, ActorPathInfo actorInfo)
		{
			if(ShadowFrame != null && !String.IsNullOrEmpty(ShadowFrame.Source))
			{
				if(!InfoDictionary.ContainsKey(ShadowFrame.Source))
				{
					var tex = new Texture2D(ShadowFrame.Source, false);
					InfoDictionary[ShadowFrame.Source] = new TextureInfo(tex);
				}
				var shadowInfo = InfoDictionary[ShadowFrame.Source];
				
				ActorShadowSprite = new SpriteUV(shadowInfo);
				ActorShadowSprite.Color = ShadowFrame.Tint;
				
				float shadowU1,shadowU2,shadowV1,shadowV2; // original params
				shadowU1 = ShadowFrame.U1;
				shadowU2 = ShadowFrame.U2;
				shadowV1 = ShadowFrame.V1;
				shadowV2 = ShadowFrame.V2;
				
				// These go early since they need the full texture space for scaling
				TextureLoadHelper.UnadjustTextureCoordinates(ref shadowU1, ref shadowV1, ref shadowU2, ref shadowV2, shadowInfo.TextureSizef.X, shadowInfo.TextureSizef.Y);
				
				float ScaleMultiplier = ShadowFrame.Owner.ScaleMultiplier;
				Vector2 shadowFrameSize = new Vector2(shadowU2 - shadowU1, shadowV2 - shadowV1);
				// The shadow's size includes its animation's ScaleMultiplier. The actor sprite's
				// size below uses only Global.Scale.
				ActorShadowSprite.Quad.S = shadowFrameSize * shadowInfo.TextureSizef * ScaleMultiplier * Global.Scale;
				
				ActorShadowSprite.UV = new TRS(new Bounds2(new Vector2(ShadowFrame.U1, ShadowFrame.V1), new Vector2(ShadowFrame.U2, ShadowFrame.V2)));
			} 
			
			// The default action must have an exact animation entry with at least one frame, or
			// these indexers throw.
			var actorTex = actorInfo.ActorDefinition.AnimationInfo[DefaultAction].FrameInfo[0].Source;

			if(!InfoDictionary.ContainsKey(actorTex))
			{
				InfoDictionary[actorTex] = new TextureInfo(new Texture2D(actorTex, false));
			}
			var info = InfoDictionary[actorTex];
			
			var defaultAnimationFrame = actorInfo.ActorDefinition.AnimationInfo[DefaultAction];
			var defaultActionFrame = defaultAnimationFrame.FrameInfo[0];
			
			// Actor Sprite
			ActorSprite = new SpriteUV(info);
			
			// These go early since they need the full texture space for scaling
			float u1,u2,v1,v2;
			
			u1 = defaultActionFrame.U1;
			u2 = defaultActionFrame.U2;
			v1 = defaultActionFrame.V1;
			v2 = defaultActionFrame.V2;
			
			TextureLoadHelper.UnadjustTextureCoordinates(ref u1, ref v1, ref u2, ref v2, info.TextureSizef.X, info.TextureSizef.Y);
			
			// Size in pixels is the UV span times the texture size: a span of 0.25 on a 256-pixel
			// texture gives 64.
			var frameSize = new Vector2(System.Math.Abs(u2 - u1) * info.TextureSizef.X, System.Math.Abs(v2 - v1) * info.TextureSizef.Y);
			
			ActorSprite.Quad.S = frameSize * Global.Scale;
			
			ActorSprite.UV = new TRS(new Bounds2(new Vector2(defaultActionFrame.U1, defaultActionFrame.V1), new Vector2(defaultActionFrame.U2, defaultActionFrame.V2)));
			
			// Recomputes screen position from the logical position on every scheduled run. One
			// world unit is 64 pixels times Global.Scale. Y is flipped from Global.Height and
			// lowered by the frame height. For example, Y 2 at scale 1 on a 544-high screen with a
			// 64-pixel frame gives 544 - 128 - 64 = 352.
			ActorSprite.Schedule(dt =>
			{
				ActorSprite.Position = new Vector2(
					(XPlusDisplayOffset) * Global.Scale * 64 + Global.XOffset,
					Global.Height - (YPlusDisplayOffset) * Global.Scale * 64 - frameSize.Y * Global.Scale
				);
				if(ActorShadowSprite != null) 
				{
					// Shadow offsets are in world units; the X offset is added and the Y offset is
					// subtracted relative to the actor sprite.
					ActorShadowSprite.Position = new Vector2(
						ActorSprite.Position.X + _defaultXShadowOffset * 64 * Global.Scale,
						ActorSprite.Position.Y - _defaultYShadowOffset * 64 * Global.Scale
					);
				}
			});
			
			// Priority: the path's specific tint, then the level tint if the actor accepts tint,
			// otherwise opaque white.
			ActorSprite.Color = actorInfo.HasSpecificTint ? actorInfo.SpecificTint : AcceptsTint ? Level.Tint : new Vector4(1.0f,1.0f,1.0f,1.0f);
		}
		
		//
		// Hair Pulling to get around dumb constructor rules
		//
		protected virtual int GetWayPointCount()
		{
			return _actorPathInfo.WayPoints.Count;
		}
		
		/// <summary>
		/// Returns to the first waypoint and clears velocity, waits, the death flag and one-time
		/// waypoint hits. With no waypoints, the position is kept. The game clocks are not reset.
		/// The final UpdateAnimation(0) runs with ForceAnimationUpdate set, so the first frame's UV
		/// is applied at once.
		/// </summary>
		public virtual void ResetActor()
		{
			// Do important stuff to behave like a newly-spawned fresh actor.
			ForceAnimationUpdate = true;
			_currentWaypointIndex = 0;
			
			if(_actorPathInfo.WayPoints.Count > 0) 
			{
				_currentPosition.X = _actorPathInfo.WayPoints[0].X;
				_currentPosition.Y = _actorPathInfo.WayPoints[0].Y;
				
			}
			
			_currentVelocity.X = 0;
			_currentVelocity.Y = 0;
			
			_nextAction = null;
			
			_currentAnimationFrameIndex = 0;
			_currentTick = 0;
			_deathEventOccurred = false;
			
			// Copy construction! Otherwise the defaults will be damaged.
			LastAction = new ActorAction(DefaultAction);
			
			// This will be annoying clearing out properly. 
			// Be sure to call ResetActor instead of manually fiddling with the above coordinates.
			ResetWait();
			foreach(var wp in _actorPathInfo.WayPoints)
			{
				wp.OneTimeHit = false;
			}
			
			UpdateAnimation(0);
			
		}
		
		/// <summary>
		/// Virtual so subclasses can clear their own wait state along with both base wait kinds.
		/// </summary>
		protected virtual void ResetWait()
		{
			_waitUntilInterrupted = false;
			_waitUntilTickInSeconds = null;
		}
		
		//
		// Update Logic
		//
		
		// Set XPos Builtin
		public virtual float X 
		{
			get { return _currentPosition.X; }
		}
		
		// Set YPos Build-in
		public virtual float Y 
		{ 
			get { return _currentPosition.Y; }
		}
		
		// Get XPos for drawing.
		public virtual float XPlusDisplayOffset {
			// The display offset is scaled by the current animation's ScaleMultiplier, so it grows
			// with animations drawn larger.
			get { return _currentPosition.X + (_defaultXOffset * CurrentAnimation.ScaleMultiplier);}
		}
		
		// Get YPos for drawing.
		public virtual float YPlusDisplayOffset {
			get { return _currentPosition.Y + (_defaultYOffset * CurrentAnimation.ScaleMultiplier);}
		}
		
		// Get X Center
		public virtual float XCenter
		{
			get { return _currentPosition.X + (_xCenter * CurrentAnimation.ScaleMultiplier); }
		}
		
		// Get Y Center
		public virtual float YCenter
		{
			get { return _currentPosition.Y + (_yCenter * CurrentAnimation.ScaleMultiplier); }
		}
		
		public float TouchRadius
		{
			// Scaled like CollisionRadius. CollisionWidth and CollisionHeight below are returned
			// unscaled.
			get { return _touchRadius * CurrentAnimation.ScaleMultiplier; }
		}
		
		public float CollisionRadius
		{
			get { return _collisionRadius * CurrentAnimation.ScaleMultiplier; }
		}
		
		public float CollisionHeight
		{
			get { return _collisionHeight; }
		}
		
		public CollisionTypes CollisionType
		{
			get { return _collisionType; }
		}
		
		public float CollisionWidth
		{
			get { return _collisionWidth; }
		}
		
		public bool CollisionHeightCentered
		{
			get { return _collisionHeightCentered; }
		}
		
		public bool CollisionWidthCentered
		{
			get { return _collisionWidthCentered; }
		}
		
		public bool AcceptsTint
		{
			get { return _acceptsTint; }
		}
		
		public string Layer
		{
			get { return _layer; }
		}
		
		protected LevelInfo Level 
		{
			get { return _level; }
		}
		
		
		/// <summary>
		/// Moves only when there is more than one waypoint. The first call with a zero last-update
		/// time just records the time. After that, an active wait returns early. Otherwise the
		/// actor snaps to an instant waypoint or steps toward it, and UpdateWayPoint decides
		/// whether to advance.
		/// </summary>
		protected virtual void UpdatePosition(float gameTime)
		{
			if(GetWayPointCount() > 1)
			{
				// Elapsed time since the previous call, computed before the stored time is
				// overwritten below.
				var deltaDT = _totalGameTime - _lastUpdateInSeconds;
				
				//
				// HACK: Last time the game was updated was 0 seconds, this is the first time it
				// has been updated. Not sure why this is the case, but this hack allows the actor
				// to start movin. Before, the player wuidl not move unless you pressed a button first
				//
				if(_lastUpdateInSeconds == 0)
				{
					_lastUpdateInSeconds = _totalGameTime;
				} else {
				
					_lastUpdateInSeconds = _totalGameTime;
					
					//
					// Do wait logic
					//
					if(_waitUntilTickInSeconds != null) 
					{					
						// While the end time is still ahead, the actor does not move. Once it
						// passes, the wait is cleared and movement resumes in the same call.
						if(_waitUntilTickInSeconds.Value > _totalGameTime) 
						{
							return;
						}
						
						_waitUntilTickInSeconds = null;
					} 
					
					if(_waitUntilInterrupted) 
					{
						return;
					}
					
					//
					// Do position logic
					//
	
					var wp = GetWaypointAtIndex(_currentWaypointIndex);
					if(wp.Instant) 
					{
						_currentPosition.X = wp.X;
						_currentPosition.Y = wp.Y;
					} else {
						
						// Each axis gets the same speed on its own, so a waypoint off both axes is
						// approached diagonally. scalar times deltaTicks equals multiplier ×
						// maxSpeed × deltaDT. With speed 1.5, multiplier 1 and 1/30 s elapsed:
						// deltaTicks 1, scalar 0.05, step 0.05 units.
						var thisUpdateSpeedMultiplier = CurrentFrame.Owner.SpeedMultiplier;
						var deltaTicks = deltaDT * _actorTicksPerSecond;
						// Compensate to normalize speed
						var scalar = thisUpdateSpeedMultiplier * _maxSpeed / _actorTicksPerSecond;
						
						// Figure out velocity vectors from the pos towards the target
						if(_currentPosition.X < wp.X) 
						{
							_currentVelocity.X = scalar;
						} else if(_currentPosition.X > wp.X) 
						{
							_currentVelocity.X = -scalar;
						} 
						
						if(_currentPosition.Y < wp.Y) 
						{
							_currentVelocity.Y = scalar;
						} else if(_currentPosition.Y > wp.Y) 
						{
							_currentVelocity.Y = -scalar;
						}
						
						_currentPosition.X += _currentVelocity.X * deltaTicks;
						_currentPosition.Y += _currentVelocity.Y * deltaTicks;
					}
					
					UpdateWayPoint(gameTime);
				}
			}  
			else if(GetWayPointCount() == 1)
			{
				// With a single waypoint the actor never moves; it only turns to that waypoint's
				// direction while in its Wait animation.
				if(LastAction.Animation == ActorAction.AnimationType.Wait)
				{
					LastAction.Direction = _actorPathInfo.WayPoints[0].Direction;
				}
			}
		}
		
		/// <summary>
		/// While velocity and the remaining distance share a sign on any axis, the actor is still
		/// travelling and nothing happens. Otherwise it has reached or passed the target, and
		/// SetNextWayPoint snaps it back. Example: velocity X +0.05, at 3.02 with target 3 gives
		/// diff -0.02, so it advances.
		/// </summary>
		protected virtual void UpdateWayPoint(float gameTime)
		{				
			// Check to see if we overshot the mark!
			var diffWp = new Vector2(_actorPathInfo.WayPoints[_currentWaypointIndex].X - _currentPosition.X, _actorPathInfo.WayPoints[_currentWaypointIndex].Y - _currentPosition.Y);
			var waypointUpdateRequired = false;
			
			// If we're still moving in progress, don't do anything
			if(_currentVelocity.X > 0 && diffWp.X > 0) 
			{
				waypointUpdateRequired = true;
			}
			if(_currentVelocity.X < 0 && diffWp.X < 0)
			{
				waypointUpdateRequired = true;
			}
			if(_currentVelocity.Y > 0 && diffWp.Y > 0)
			{
				waypointUpdateRequired = true;
			}
			if(_currentVelocity.Y < 0 && diffWp.Y < 0)
			{
				waypointUpdateRequired = true;
			}

			if(diffWp.X == 0 && diffWp.Y == 0)
			{
				waypointUpdateRequired = false;
			}
			
			if(waypointUpdateRequired)
			{
				return;
			}
			
			SetNextWayPoint(gameTime);
		}
		
		protected virtual void ResetWayPointIndexAtWaypointLimit()
		{
			// Wrapping to 0 makes every path loop back to its first waypoint.
			if(_currentWaypointIndex == _actorPathInfo.WayPoints.Count)
			{
				_currentWaypointIndex = 0;
			}
		}
		
		protected virtual ActorWayPoint GetWaypointAtIndex(int waypointIndex)
		{
			return ActorPathInfo.WayPoints[waypointIndex];
		}
		
		/// <summary>
		/// Snaps to the waypoint just reached and advances the index with wraparound. A one-time
		/// waypoint is marked on its first pass and skipped by one extra index on later passes.
		/// Velocity on any axis that is not heading toward the next waypoint is zeroed. The reached
		/// waypoint's WaitTicks then starts a wait.
		/// </summary>
		protected void SetNextWayPoint(float gameTime)
		{
			var currentWp = GetWaypointAtIndex(_currentWaypointIndex);
				
			// Modify destination, then set the current position to what it would have been if it didn't overshoot its desired waypoint
			_currentWaypointIndex ++;
			ResetWayPointIndexAtWaypointLimit();
			
			_currentPosition.X = currentWp.X;
			_currentPosition.Y = currentWp.Y;
			
			// Look up movement info about upcoming waypoint
			var nextWp = GetWaypointAtIndex(_currentWaypointIndex);
			
			// Handle special logic for one time waypoints
			if(nextWp.OneTime)
			{
				if(!nextWp.OneTimeHit) 
				{
					nextWp.OneTimeHit = true;
				} else 
				{
					_currentWaypointIndex ++;
					ResetWayPointIndexAtWaypointLimit();
					nextWp = GetWaypointAtIndex(_currentWaypointIndex);
				}
			}
			
			var diffNextToCurrentX = nextWp.X - _currentPosition.X;
			var diffNextToCurrentY = nextWp.Y - _currentPosition.Y;
				
			// Fix velocity if we're crossing the threshold.
			if(diffNextToCurrentX == 0) 
			{
				_currentVelocity.X = 0;
			}
			if(diffNextToCurrentY == 0)
			{
				_currentVelocity.Y = 0;
			}
			
			if(diffNextToCurrentX > 0 && _currentVelocity.X < 0)
			{
				_currentVelocity.X = 0;
			}
			
			if(diffNextToCurrentY > 0 && _currentVelocity.Y < 0)
			{
				_currentVelocity.Y = 0;
			}
			
			if(diffNextToCurrentX < 0 && _currentVelocity.X > 0)
			{
				_currentVelocity.X = 0;
			}
			
			if(diffNextToCurrentY < 0 && _currentVelocity.Y > 0)
			{
				_currentVelocity.Y = 0;
			}
			
			// Setup waits to the next waypoin
			if(currentWp.WaitTicks != 0)
			{
				if(currentWp.WaitTicks == -1)
				{
					_waitUntilInterrupted = true;
				} else
				{
					// The wait ends a number of seconds after the last update: WaitTicks 45 at
					// 10.0 s gives 11.5 s.
					_waitUntilTickInSeconds = _lastUpdateInSeconds + currentWp.WaitTicks / _actorTicksPerSecond;
				}
				// This will kill my velocity.
				_currentVelocity.X = 0;
				// Zero velocity makes IsMoving false while waiting, and GetCurrentAction shows
				// Wait rather than Move.
				_currentVelocity.Y = 0;
			}
			
			// Ensures the frame for the new leg or wait is applied on the next animation update.
			ForceAnimationUpdate = true;
		}
		
		
		/// <summary>
		/// The argument is added to the running total, so callers pass elapsed time per call.
		/// Position is updated before animation so the chosen action reflects this call's velocity.
		/// </summary>
		public void Update(float gameTime) { // dt is the current gametime
			// Increase our global counter
			_totalGameTime += gameTime;
			UpdatePosition(gameTime);
			
			UpdateAnimation(gameTime);
			_currentTick ++;
			
		}
		
		internal ActorAnimationInfo CurrentAnimation 
		{
			get {
				// Goes through the one-entry cache, so repeated reads for the same action do not
				// search the dictionary.
				return GetAnimationFrameInfoForAction(LastAction);
			}
		}
		
		internal ActorAnimationFrameInfo CurrentFrame 
		{
			get
			{
				// Reading this can reset _currentAnimationFrameIndex to 0 when it is past the end
				// of the current animation.
				var frame = GetAnimationFrameInfoForAction(LastAction);
				if(_currentAnimationFrameIndex >= frame.FrameInfo.Count)
				{
					_currentAnimationFrameIndex = 0;
				}
				return frame.FrameInfo[_currentAnimationFrameIndex];
			}
		}
			
		// Returns true if the current frame is step-able
		internal bool CurrentFrameIsLastFrame
		{
			get {
				// A frame of Int32.MaxValue ticks gives a huge transition time, so it is never
				// left by timing alone.
				return CurrentFrame.Ticks == Int32.MaxValue;
			}
		}
		
		/// <summary>
		/// Returns the cached result when the key exactly equals the previous one. Otherwise it
		/// tries the exact key; if that fails and the direction is not NONE, it sets the passed
		/// object's Direction to NONE and retries. The result, which may be null, is cached under
		/// the key as it is after that change.
		/// </summary>
		private ActorAnimationInfo GetAnimationFrameInfoForAction(ActorAction ActionKey)
		{
			if(ActionKey.ExactlyEquals(_lastActionkeyUsed))
			{
				return _lastAnimationInfoUsed;
			}
			
			ActorAnimationInfo actionFrames = null;
			
			// Try a lookup
			if(!_actorPathInfo.ActorDefinition.AnimationInfo.TryGetValue(ActionKey, out actionFrames)) {
				// If none found, try failover
				// First case: Lookup for ActionType+Direction wasn't found, try a general ActionType directionless lookup
				if(ActionKey.Direction != ActorAction.DirectionOfTravel.NONE)
				{
					ActionKey.Direction = ActorAction.DirectionOfTravel.NONE;
					_actorPathInfo.ActorDefinition.AnimationInfo.TryGetValue(ActionKey, out actionFrames);
				}
			}
			
			// At the end of it all, Null is a valid response
			
			// Cache this value, only if we're going to be returning it.
			ActorActionExtension.CopyFrom(_lastActionkeyUsed, ActionKey);
			_lastAnimationInfoUsed = actionFrames;
			
			return actionFrames;
		}
		
		private ActorAnimationInfo GetAnimationFrameInfoForAction(ActorAction.AnimationType ActionKey)
		{
			// Special case, directionless convenience lookup! assigns NONE to the Animation lookup's direction
			return GetAnimationFrameInfoForAction(ActionKey, ActorAction.DirectionOfTravel.NONE);
		}
		
		private ActorAnimationInfo GetAnimationFrameInfoForAction(ActorAction.AnimationType ActionKey, ActorAction.DirectionOfTravel Direction)
		{
			// Reuses the scratch instance; the cache copies the key rather than keeping it, so
			// overwriting the scratch is harmless.
			_tempActorAction.Animation = ActionKey;
			_tempActorAction.Direction = Direction;
			return GetAnimationFrameInfoForAction(_tempActorAction);
		}
		
		public ActorAction LastAction 
		{
			get { return _lastAction; }
			// Copies into the existing instance rather than keeping the caller's reference, so
			// objects such as _defaultAction are never shared. Null clears it.
			set {
				
				if(value == null)
				{
					_lastAction = null;
				} else if(_lastAction == null)
				{
					_lastAction = new ActorAction(value);
				}
				else {
					_lastAction.CopyFrom(value);
				}
			}
		}
		
		// Function for derived classes to be able to override with more complicated logic.
		protected virtual ActorAction GetCurrentAction () 
		{
			if(null == _nextAction)
			{
				_nextAction = new ActorAction(_lastAction);
			} 
			else
			{
				_nextAction.Animation = _lastAction.Animation;
				_nextAction.Direction = _lastAction.Direction;
			}

			// Determine Animation State based on position preference
			if(_waitUntilInterrupted || _waitUntilTickInSeconds != null) 
			{
				// Animation may get overwritten by actor below.
				_nextAction.Animation = ActorAction.AnimationType.Wait;
				
				// Set direction based on last waypoint, preventing setting it to none
				var waypoint = _actorPathInfo.WayPoints[PreviousWayPointIndex];
			
				if(waypoint.Direction != ActorAction.DirectionOfTravel.NONE)
				{
					_nextAction.Direction = waypoint.Direction;
				}
			}
			else
			{
				var velocityX = System.Math.Abs(_currentVelocity.X);
				var velocityY = System.Math.Abs(_currentVelocity.Y);
				
				// Different logic if we have a direction, return the most likely animation direction
				if(velocityX > velocityY) {
					_nextAction.Animation = ActorAction.AnimationType.Move;
					// Set the direction based on velocity
					if(_currentVelocity.X > 0) _nextAction.Direction = ActorAction.DirectionOfTravel.RIGHT;
					if(_currentVelocity.X < 0) _nextAction.Direction = ActorAction.DirectionOfTravel.LEFT;
				} else if(velocityX < velocityY) {
					_nextAction.Animation = ActorAction.AnimationType.Move;
					// Set the direction based on velocity
					if(_currentVelocity.Y < 0) _nextAction.Direction = ActorAction.DirectionOfTravel.DOWN;
					if(_currentVelocity.Y > 0) _nextAction.Direction = ActorAction.DirectionOfTravel.UP;
				}
			}
			
			// If we are not transitioning, return the current Action
			if(LastAction.ExactlyEquals(_nextAction)) 
			{
				// The same instance is returned whether or not the action changed.
				return LastAction;
			}
			
			// When action changes, reset frame index for smooth animation
			_currentAnimationFrameIndex = 0;
			
			_lastAction.Animation = _nextAction.Animation;
			_lastAction.Direction = _nextAction.Direction;
			
			return LastAction;
		}
		
		
		private void SetSourceShadowColor(Vector4 color) {
			_sourceShadowColor = color;
		}
		/// <summary>
		/// Called on every animation update, so the head check keeps the queue from growing by one
		/// entry per call for an unchanged colour.
		/// </summary>
		private void SetShadowTargetColor(Vector4 color) 
		{
			if(_targetShadowColor.Count == 0) 
			{
				_targetShadowColor.Enqueue(color);
			} else 
			{
				var target = _targetShadowColor.Peek();
				if(!color.Equals(target)) 
				{
					_targetShadowColor.Enqueue(color);
				}
			}
		}
		
		/// <summary>
		/// Blends linearly from the source colour to the head of the queue, clamping each channel
		/// at 1. After 4 calls the blend is 0.2 target and 0.8 source. At 1, the head becomes the
		/// new source and is dequeued. An empty queue returns the source unchanged.
		/// </summary>
		private Vector4 GetCurrentShadowColor() 
		{
			if(_targetShadowColor.Count == 0)
			{
				return _sourceShadowColor;
			}
			
			
			_shadowColorTransition += 0.05f;
			var target = _targetShadowColor.Peek();
			if(_shadowColorTransition >= 1f)
			{
				_shadowColorTransition = 0f;
				_sourceShadowColor = target;
				return _targetShadowColor.Dequeue();
			}
			
			float oneMinusTrans = 1f - _shadowColorTransition;
			// Compute the new color.
			var r = target.R * _shadowColorTransition + _sourceShadowColor.R * oneMinusTrans;
			var g = target.G * _shadowColorTransition + _sourceShadowColor.G * oneMinusTrans;
			var b = target.B * _shadowColorTransition + _sourceShadowColor.B * oneMinusTrans;
			var a = target.A * _shadowColorTransition + _sourceShadowColor.A * oneMinusTrans;
			return new Vector4(r > 1f ? 1f : r, g > 1f ? 1f : g, b > 1f ? 1f : b, a > 1f ? 1f : a);
		}
		
		// Performs all Animation and Sound actions
		protected virtual void UpdateAnimation(float gameTime)
		{
			var frame = CurrentFrame;
			
			if(frame.Sound != null)
			{
				// Ok passes, we have a sound!
				// Compute Velocity Vector.
				Vector2 relativePosition = new Vector2(_currentPosition.X - Hero.X, _currentPosition.Y - Hero.Y);
				relativePosition = relativePosition / _level.OwningLevelSet.LevelWidth;
				AppMain.PlayStereoSound(frame.Sound, relativePosition);
			}
			
			if(ShadowFrame != null)
			{
				if(frame.Owner.HideShadow) {
					SetShadowTargetColor(Vector4.Zero);
				} else {
					SetShadowTargetColor(ShadowFrame.Tint);
				}
				// The shadow sprite exists whenever ShadowFrame is non-null, because SetupSprite
				// created it under the same condition.
				ActorShadowSprite.Color = GetCurrentShadowColor();
			}
			
			// Advance Animation
			// If this frame is due for a new frame (Based on Ticks and Velocity)
			var frameTransitionTime = (frame.Ticks / (_actorTicksPerSecond * frame.Owner.SpeedMultiplier));
			
			var diff = _totalGameTime - _lastAnimationTickInSeconds;
			 // If SpeedMultiplier is low, frameTransitionTimes goes up
			
			// Get the new action state and decide on whether or not we should update
			var nextAction = GetCurrentAction();
			bool actionStateChanged = !LastAction.Equals(nextAction);
			if(diff >= frameTransitionTime || actionStateChanged || ForceAnimationUpdate)
			// Transition if the action state has changed, or the animation frame is due to update
			{
				ForceAnimationUpdate = false;
				
				ActorActionExtension.CopyFrom(LastAction, nextAction);
				
				// This would be the transition animation state.
				var animation = _actorPathInfo.ActorDefinition.AnimationInfo[nextAction];
				
				if(_currentAnimationFrameIndex >= animation.FrameInfo.Count)
				{
					_currentAnimationFrameIndex = 0;
				}
				var currentFrame = animation.FrameInfo[_currentAnimationFrameIndex];
				
				if(ActorSprite != null) // Only do this on spawn from level def and the like, animation state changes may occur during a message overlay
				{
					ActorSprite.UV = new TRS(new Bounds2(new Vector2(currentFrame.U1, currentFrame.V1), new Vector2(currentFrame.U2, currentFrame.V2)));
				}
				// Click ahead to the next frame
				_currentAnimationFrameIndex ++;
				
				// Wrap back to 0 if we're at the end of the frames and need to loop
				if(_currentAnimationFrameIndex >= animation.FrameInfo.Count)
				{
					_currentAnimationFrameIndex = 0;
				}
				
				// Timing restarts from now, so a late update does not speed up later frames.
				_lastAnimationTickInSeconds = _totalGameTime;
			}
		}
		
		public Vector2 CurrentPosition
		{
			get {
				return _currentPosition; 
			}
			
			set
			{
				// Setting this bypasses the waypoint logic; velocity and the current waypoint
				// index stay as they were.
				_currentPosition = value;
			}
		}
		
		public virtual bool NeedsDeathObserver
		{
			get { return false;	}
		}
		
		public virtual bool NeedsSpawnObserver
		{
			get { return false;	}
		}
		
		public virtual bool NeedsMessageOverlayObserver
		{
			get { return false;	}
		}
		
		public bool IsMoving
		{
			get { 
				// False during waits, because SetNextWayPoint zeroes velocity when a wait starts.
				return _currentVelocity.X != 0 || _currentVelocity.Y != 0;
			}
		}
		
		public Vector2 CurrentVelocity
		{
			get { 
				return _currentVelocity; 
			} 
			protected set
			{
				_currentVelocity = value;
			}
		}

		protected int CurrentWaypointIndex {
			get { return _currentWaypointIndex; }
			set { _currentWaypointIndex = value; }
		}
		protected int PreviousWayPointIndex {
			get {
				int previousIndex = CurrentWaypointIndex - 1;
				// Index 0 wraps to the last waypoint: with 4 waypoints it gives 3. With no
				// waypoints it gives -1.
				return previousIndex < 0 ? _actorPathInfo.WayPoints.Count - 1 : previousIndex;
			}
		}
		
		protected ActorAction DefaultAction
		{
			get { return _defaultAction; }
		}
		
		public virtual CollisionResult NotifyCollisionWith(Actor Other, int CollisionCheckSequence)
		{
			// Derived classes will override this function to take action when a collision occurs
			return CollisionResult.None;
		}

		protected virtual void OnIsDead(Actor actor)
		{
			// With no subscribers, nothing is recorded, so a later subscriber still receives the
			// first death.
			if (IsDeadEvent != null) {
				if(_deathEventOccurred) return; //one time event
				IsDeadEvent(actor);
				_deathEventOccurred = true;
			}
		}
		
		public void KillMe()
		{
			// Goes through OnIsDead, so a second call after the event has fired does nothing.
			OnIsDead(this);
		}

		protected virtual void OnSpawnEvent(Actor actor, ActorPathInfo spawn)
		{
			// Unlike the death event, spawns are not deduplicated; each call raises the event
			// again.
			if (SpawnEvent != null) {
				SpawnEvent(actor, spawn);
			}
		}
		
		protected virtual void OnMessageOverlayEvent(Actor actor, string Text, ref ImageColor Color1, ref ImageColor Color2)
		{
			if(MessageOverlayEvent != null)
			{
				MessageOverlayEvent(actor, Text, ref Color1, ref Color2);
			}
		}
		
		public override string ToString()
		{
			// Shows the ID, the type name and the class, for example "[Actor: 7:knight (...)]".
			return string.Format("[Actor: {0}:{1} ({2})]", ID, ActorPathInfo.ActorType, ActorPathInfo.ActorClass);
		}
	}
}
