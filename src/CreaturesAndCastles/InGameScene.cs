/*
 * Runs one playable level as a GameEngine2D scene. The constructor calls Initialize, which loads a
 * level set from XML (kept in static fields across scene instances), builds tile sprite lists and
 * actors from the level's tag maps, and attaches a GameUIS overlay. Each frame, Update drives a
 * LevelState machine. In Running it drops any requested held object, applies queued actor removals
 * and spawns, asks ActorCollisionManager for one collision result, then updates actors and
 * re-sorts their sprites by Y. Death and spawn events only queue actors, and RemoveDeadActors and
 * AddSpawnedActors apply those queues at the start of the next Running frame. Failed and Won set
 * _needsLevelReset, and the next Ready or Paused frame calls RestartLevel, which kills transient
 * actors, restores non-transient ones and resets the timers.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using System.Linq;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Owns every sprite list and actor list of one level; the static fields below outlive the
	/// instance, so a new InGameScene built for the next level reuses the parsed level set when the
	/// file name matches.
	/// </summary>
	public class InGameScene : Sce.PlayStation.HighLevel.GameEngine2D.Scene
	{
		/// <summary>
		/// Contains the state values that this level instance uses to control it's operation.
		/// </summary>
		public enum LevelState
		{
			/// <summary>
			/// Update handles each state in one switch case; Ready and Paused are where a pending
			/// level reset runs, and Running is the only state that advances actors, collisions and
			/// the level clock.
			/// </summary>
			Ready = 0,
			Paused = 1,
			Settings = 2,
			Running = 3,
			Failed = 4,
			/// <summary>
			/// SpawnGoldText treats this state like Failed and Won: any gold text still animating
			/// is credited at once and removed.
			/// </summary>
			FailedDeferUntilAnimationEnds = 5,
			Won = 6,
			Exiting = 7,
            GameOver = 8
		};
		
		// Static level definitions, common across all levels/scenes
		private static LevelSet _levels;
		/// <summary>
		/// Path of the file parsed into _levels; LoadLevel compares it with the requested file to
		/// decide whether to parse the XML again.
		/// </summary>
		private static string _lastLevelSetLoaded = null;
        /// <summary>
        /// Set by PrepareLevel before tiles are built, because PrepareLevelTiles reads tag maps
        /// from this field as well as from its parameter.
        /// </summary>
        private LevelInfo _currentLevel;
		
        /// <summary>
        /// Tiles whose floor tag is true go to _floorTileManager and all others to
        /// _wallTileManager; see PrepareLevelTiles.
        /// </summary>
        private SpriteList _floorTileManager;
		private SpriteList _shadowTileManager;
		private SpriteList _occlusionTileManager;
		private SpriteList _wallTileManager;
		
		private bool _heroIsMale;

		// Active list of actors, sorted by layer
		private List<Actor> _floorActorManager = new List<Actor>();
		/// <summary>
		/// Created in Initialize after LoadLevel has filled _actors; reset and re-registered from
		/// _actors on every restart.
		/// </summary>
		private ActorCollisionManager _actorCollisionManager;
		
		// Redundant references aimed at keeping code clean-ish
		private List<Actor> _actors = new List<Actor>();
        /// <summary>
        /// _treasure and _exit are also in _actors; they are kept separately so the win check and
        /// the Target collision can reach them directly.
        /// </summary>
        private Actor _treasure = null;
		private Actor _exit = null;
		
        /// <summary>
        /// Built from the hero_male or hero_female definition in PrepareLevelTiles; Update reads it
        /// every frame without a null check, so it must exist before the first Update.
        /// </summary>
        private Hero _hero = null;
		private ActorDefinitionInfo _heroDefinition = null;
		
		// Sound references
		private String _loseSound;
		private String _winSound;
		private String _loseMusic;
		private String _winMusic;
		
		// The State of the current level / scene
		private LevelState _lastLevelState = LevelState.Running;
		/// <summary>
		/// The state to return to when leaving Paused; it starts as Running so that resuming before
		/// any other transition goes back to play.
		/// </summary>
		private LevelState _levelState = LevelState.Ready;
        /// <summary>
        /// True when RestartLevel must run on the next Ready or Paused frame; it starts true so the
        /// first Ready frame resets actors and timers.
        /// </summary>
        private bool _needsLevelReset = true;
		
		private bool _resourcesLoaded = false;
		private bool _texturesLoaded = false;
        /// <summary>
        /// Set when a gold text of "5000" is credited; the Won score reads it.
        /// </summary>
        private bool _treasureCollected = false;

		// UI and utility display elements

        private CCUI.GameUIS _gameUIS;
        /// <summary>
        /// _gameOverTimer counts seconds spent in GameOver, _trueGameTime counts seconds since the
        /// last restart in every state, and _levelElapsedTime counts only Running time and drives
        /// _timeRemaining.
        /// </summary>
        private float _gameOverTimer;
        private float _trueGameTime;
		private float _levelElapsedTime;
		private float _startLevelTime;
		/// <summary>
		/// Static so TimeRemaining can be read without a scene reference; the next scene instance
		/// overwrites it when it prepares its level.
		/// </summary>
		private static float _timeRemaining;

		/// <summary>
		/// Gold text sprites still animating; a fail hides them by zeroing their alpha, and each
		/// sprite removes itself from this list when its amount is credited.
		/// </summary>
		private List<SpriteTile> _activeGoldText = new List<SpriteTile>();

		// Active Sprites, these are manipulated/changed by the graphical game objects of this game
		// It's not a good policy to add them as children of this Scene, because the game objects
		// will be adding and removing them on a frequent basis; instead, inside their own classes,
		// they should manage the allocation of their AnimSprites.
		// added to Scene indirectly
		
		// Mobile Actors to load/unload sprites from the list sprite managers
		private List<Actor> _mobileActors = new List<Actor>();
		
		// List of Actors ready to be removed on the next update pass
		private List<Actor> _actorsToRemove = new List<Actor>();
		// List of Actors ready to be added on the next update pass
		private List<Actor> _actorsToAdd = new List<Actor>();
		// List of Actors removed, but not yet destroyed and unloaded from memory for any reason
		private List<Actor> _removedNonTransientActors = new List<Actor>();
		/// <summary>
		/// Dead non-transient actors wait to be put back in play on restart; dead transient actors
		/// are recorded here and disposed in DisposeAllActors.
		/// </summary>
		private List<Actor> _removedTransientActors = new List<Actor>();
		// List of Actors pending destroy as soon as their animations finish (if any)
		private List<Actor> _actorsToDispose = new List<Actor>();
		
		/// <summary>
		/// _levelWonInProgress marks that the hero has already been sent to the exit, and
		/// _deferredFailInProgress halts collision processing; RestartLevel clears both.
		/// </summary>
		private bool _levelWonInProgress = false;
		private bool _deferredFailInProgress = false;

		public InGameScene()
		{
			Camera.SetViewFromViewport();

			ScheduleUpdate(1);
			
			// Take all over
			UISystem.SetScene(null);
			
			// Initialize must run before the first Update, because Update uses _gameUIS, _hero and
			// _currentLevel without null checks.
			Initialize();
			
			// Song 1 is chosen for the Medieval set and song 2 otherwise; AppMain is flagged only
			// when the choice differs from the current song.
			var currentSong = Global.Medieval ? 1 : 2;
			if(AppMain.CurrentSong != currentSong)
			{
				AppMain.CurrentSong = currentSong;
				AppMain.SongChanged = true;
			}
		}
		
		#region Base Class Overrides
		
		public override string ToString()
		{
			return String.Format("[InGameScreenManager]");
		}
		
		public bool RequiresResetBeforeReuse
        {
            get { return true; }
        }

		public bool RespectsPause
		{
			get { return true; }
		}

		/// <summary>
		/// True only in Paused. Setting true pauses only from Running and remembers Running;
		/// setting false restores the remembered state only when paused, so both are ignored in
		/// other states.
		/// </summary>
		public bool IsPaused
		{
			get
			{
				return _levelState == LevelState.Paused;
			}
			set
			{
				if(value)
				{
					if(_levelState != LevelState.Running)
						return;
					_lastLevelState = _levelState;
					_levelState = LevelState.Paused;
				}
				else
				{
					if(_levelState != LevelState.Paused)
						return;
					_levelState = _lastLevelState;
				}
			}
		}
		
		#endregion
		
		/// <summary>
		/// Request to drop the held object, set by the hero's DropObjectEvent or through
		/// HeroDropObject, and consumed by HeroDropsObject during a Running frame.
		/// </summary>
		private bool _heroDropsObject = false;
		
#region Level Status access
		
		public bool HeroDropObject
		{
			get
			{
				return _heroDropsObject;
			}
			set
			{
				_heroDropsObject = value;
			}
		}

		public LevelState CurrentLevelState
		{
			get
			{
				return _levelState;
			}
			set
			{
				_levelState = value;
			}
		}

		public LevelState PreviousLevelState
		{
			get
			{
				return _lastLevelState;
			}
			set
			{
				_lastLevelState = value;
			}
		}

		/// <summary>
		/// Blocks the Ready-state start for the frame in which it is set; Update clears it at the
		/// end of every frame, so it must be set again before each Update that should ignore input.
		/// </summary>
		public bool IgnoreTouch
		{
			get;
			set;
		}

		public bool CanBeCached
		{
			get { return false; }
		}
#endregion
		
#region Create, Initialize, and Dispose	
		/// <summary>
		/// Returns the scene to a fresh Ready state while keeping the loaded level: it disposes all
		/// actors, empties the floor and wall tile lists and resets the collision manager, then
		/// requests a restart for the next Ready frame.
		/// </summary>
		public void Reset()
		{
			DisposeAllActors();
			
			CleanUp();
			
			_levelState = LevelState.Ready;
			_deferredFailInProgress = false;
			_lastLevelState = LevelState.Running;
			
			_floorTileManager.Cleanup();
			_wallTileManager.Cleanup();
			
			_needsLevelReset = true;	
			
			_actorCollisionManager.Reset();
			
			_heroDropsObject = false;
			_levelElapsedTime = 0;
			_startLevelTime = 0;
			_hero.LevelGoldCount = 0;
		}
				
		/// <summary>
		/// Disposes every actor the scene knows of; afterwards every actor list, including
		/// _mobileActors, is empty.
		/// </summary>
		private void DisposeAllActors()
		{
			// Kills transient actors and pending spawns, applies queued removals, then puts dead
			// non-transient actors back in _actors so the loops below reach them.
			DestroyTransientActors();
			RemoveDeadActors();
			RestoreDestroyedNonTransientActors();
			
			foreach(Actor a in _actors)
			{
				a.Dispose();
			}
			foreach(Actor a in _actorsToAdd)
			{
				a.Dispose();
			}
			foreach(Actor a in _actorsToRemove)
			{
				a.Dispose();
			}
			foreach(Actor a in _removedTransientActors)
			{
				a.Dispose();
			}
			foreach(Actor a in _removedNonTransientActors)
			{
				a.Dispose();
			}
			foreach(Actor a in _actorsToDispose)
			{
				a.Dispose();
			}
			_actors.Clear();
			_actorsToAdd.Clear();
			_actorsToRemove.Clear();
			_removedTransientActors.Clear();
			_removedNonTransientActors.Clear();
			_actorsToDispose.Clear();
			_mobileActors.Clear();
		}
		
		/// <summary>
		/// Clears _resourcesLoaded and the sound references along with all actors; the static level
		/// set is kept for the next scene.
		/// </summary>
		private void DisposeAllResources()
		{
			_resourcesLoaded = false;
			
			DisposeAllActors();
				
			_loseSound = null;
			_winSound = null;
			_loseMusic = null;
			_winMusic = null;
		}

		/// <summary>
		/// Builds the whole scene: sprite lists, level data, hero and UI. It then adds children in
		/// draw order: floor tiles, floor actors, wall tiles, shadows, wall actors, mobile actors,
		/// and the occlusion overlay.
		/// </summary>
		public void Initialize()
		{
			DisposeAllResources();
			
			string rpath = (Global.Medieval) ? "Medieval" : "DarkCastle";
			
			// Create subscreen sprite managers, add in path structural order
            _wallTileManager             = new SpriteList(new TextureInfo(new Texture2D(String.Format("/Application/Content/Textures/{0}/WallsAndFloorsTiles.png", rpath), false)));
            // Floor and wall tiles use the same image but separate lists, so floor tiles can be
            // placed before the floor-layer actors and wall tiles after them.
            _floorTileManager            = new SpriteList(new TextureInfo(new Texture2D(String.Format("/Application/Content/Textures/{0}/WallsAndFloorsTiles.png", rpath), false)));

            _shadowTileManager           = new SpriteList(new TextureInfo(new Texture2D("/Application/Content/Textures/Common/shadowmap.png", false)));
            _occlusionTileManager        = new SpriteList(new TextureInfo(new Texture2D("/Application/Content/Textures/Common/occlusionoverlay@2x.png", false)));
			
			// Chain of child node clean-up on scene pop, scene drives the update cycles
			_floorTileManager.RegisterDisposeOnExitRecursive();
			// Each sprite list is registered for disposal with its children when the scene exits.
			_shadowTileManager.RegisterDisposeOnExitRecursive();
			_occlusionTileManager.RegisterDisposeOnExitRecursive();
			_wallTileManager.RegisterDisposeOnExitRecursive();		
			
			string levelSetPath = String.Format("/Application/Content/{0}Levels.xml", rpath);
			
			// Global.LevelIndex selects the level within the set; the Won state increments it
			// before building the next scene.
			var levelIndex = Global.LevelIndex;
		    
			_heroIsMale = Global.MalePlayer;
				
			if(_resourcesLoaded)
			{
				// An index of unchecked 0xFFFFFFFF, which is -1, passes the level-id comparison
				// for any loaded level.
				_texturesLoaded = (_levels.Filename == levelSetPath);
				_resourcesLoaded = ((_levels.Filename == levelSetPath) 
					&& ((levelIndex == unchecked((int)0xFFFFFFFF)) || (levelIndex == _currentLevel.Id)));
			}
			
			if(!_resourcesLoaded)
			{
				LoadLevel(levelSetPath, levelIndex);
				// The collision manager is built from the set's action interests and receives the
				// actors LoadLevel created; spawned actors are registered one at a time in
				// HandleActorSpawnEvent.
				_actorCollisionManager = new ActorCollisionManager(_levels.ActorActionInterests);
				_actorCollisionManager.RegisterNonTransientActors(_actors);
								
				// Set Sound References
				_loseSound = _levels.LoseSound;
				_winSound = _levels.WinSound;
				_loseMusic = _levels.LoseMusic;
				_winMusic = _levels.WinMusic;
			}

            // Hearts come from the save file's entry for the level set: index 0 for the Medieval
            // set, 1 for the other.
            _hero.HeartCount = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].CurrentNumberHearts;
			
			// swap to UI scene, then display loaded UI Scene
			// Established as a child node of the current scene
			_gameUIS = new CCUI.GameUIS(_currentLevel, this);
			// GameUIS receives the level and this scene, and UISystem cross-fades to it; Update
			// reads its buttons and images every frame.
			UISystem.SetScene(_gameUIS, new CrossFadeTransition());

			// Add in path structural order
			AddChild(_floorTileManager);
			RegisterDisposeOnExitRecursive();
	
			// PrepareLevelActors has already parented every actor sprite; calling
			// AddActorToSpriteManagers again detaches and re-appends each sprite, so floor actors
			// now follow the floor tiles in the child order.
			foreach(Actor a in _actors)
			{
				if(a.Layer == "floor")
				{
					AddActorToSpriteManagers(ref _currentLevel, a);	
				}
			}

			AddChild(_wallTileManager);
			AddChild(_shadowTileManager);

			foreach(Actor a in _actors)
			{
				if(a.Layer == "wall")
				{
					AddActorToSpriteManagers(ref _currentLevel, a);	
				}
			}

			foreach(Actor a in _actors)
			{
				if(a.Layer == "actor")
				{
					AddActorToSpriteManagers(ref _currentLevel, a);	
				}
			}

			// The occlusion overlay goes last; ProcessActorUpdates moves it back to the end every
			// frame after re-sorting the actors.
			AddChild(_occlusionTileManager);
		}


		/// <summary>
		/// Disposes actors and sound references, then lets the base Scene exit.
		/// </summary>
		public override void OnExit()
		{
			DisposeAllResources();
			
		    base.OnExit();
		}
		
#endregion
		public int LevelWidth
		{
			get
			{
				return _levels.LevelWidth;
			}	
		}
		
		public int LevelHeight
		{
			get
			{
				return _levels.LevelHeight;
			}	
		}
		
		/// <summary>
		/// Parses the level-set XML only when the file differs from the last one parsed or the
		/// static set is null, disposing the old set first; then it prepares the requested level.
		/// </summary>
		protected void LoadLevel(string levelsetFilename, int level)
		{
            // we keep the levelset in a global, we only need to load it if we're loading an entirely different levelset, or if the globaal has been reset to null on disposal.
			if(levelsetFilename != _lastLevelSetLoaded || _levels == null)
			{
				if(_levels != null)
				{
					_levels.Dispose();
				}
                
				_levels = LevelSetLoader.LoadXmlLevelSet(levelsetFilename);
				_lastLevelSetLoaded = levelsetFilename;
            }
			
			PrepareLevel(level);
			
		}
		
		/// <summary>
		/// Loads level data by index and stores it in _currentLevel before tiles and actors are
		/// built, then starts the countdown at the level's time limit.
		/// </summary>
		public void PrepareLevel(int levelIndex)
		{
			LevelInfo level = _levels.LoadLevel(levelIndex);
			
			_currentLevel = level; // store off level so UI system can reference data nuances
			
			_timeRemaining = _currentLevel.TimeLimit;
			PrepareLevel( ref level );
		}
		
		/// <summary>
		/// Clears wall tiles from any earlier build, then builds tiles (which also creates the
		/// hero, treasure, key, exit and pickups), and finally the actors defined by paths.
		/// </summary>
		private void PrepareLevel( ref LevelInfo level )
		{
			_wallTileManager.Cleanup();
			
			PrepareLevelTiles(ref level);
			PrepareLevelActors(ref level);
		}
		
		/*
		 * Populates the SpriteManagers for Behind, Walls, and in-front NOT Walls with floor, wall, ceiling, ceiling-shadow and clearwalltop tiles
		 */
		private void PrepareLevelTiles(ref LevelInfo level)
		{
			// Assemble the locational map info so we avoid having to use an if statement for walls and floors; just pass the criteria
			bool[,] tagMap = _currentLevel.GetTagMapForCondition("floor","true", false);
		
			// Get all the floor stuff first
			// Walls are "sticky." The eldest children of the SpriteList will be behind later-added children.
			foreach(PositionedTile tile in level.PositionedTiles.OrderBy(x => x.Tile.Source)) {

				// Drop in the tile, but chose to add it to two different sprite managers based on whether it's a floor or wall tile
				SpriteList actListManager = tagMap[(int)tile.X, (int)tile.Y] ? _floorTileManager : _wallTileManager;
				// Each tile is routed by the floor tag at its integer cell: a tile at (3.0, 7.0)
				// reads tagMap[3,7], and goes to the floor list when true and the wall list
				// otherwise. Sorting by Source keeps tiles of one source together in each list.
				actListManager.AddChild( GLSprite.MakeSprite( tile.X, tile.Y, 
				                             tile.Width, tile.Height, 
				                             tile.Tile.U1, tile.Tile.V1,
				                             tile.Tile.U2, tile.Tile.V2,
				                             level.Tint));
				actListManager.Color = level.Tint;
            }

			// Ceiling Shadow
			foreach(PositionedTile tile in level.PositionedShadowTiles.OrderBy(x => x.Tile.Source)) {

				// Shadow and occlusion tiles use opaque white, while floor and wall tiles take the
				// level tint.
				_shadowTileManager.AddChild(	GLSprite.MakeSprite( tile.X, tile.Y, 
				                             tile.Width, tile.Height, 
				                             tile.Tile.U1, tile.Tile.V1,
				                             tile.Tile.U2, tile.Tile.V2,
				                             new Vector4(1, 1, 1, 1)));
			}

			// Occlusion overlay
			foreach(PositionedTile tile in level.PositionedOcclusionOverlayTiles.OrderBy(x => x.Tile.Source)) {

				_occlusionTileManager.AddChild(	GLSprite.MakeSprite( tile.X, tile.Y, 
				                tile.Width, tile.Height, 
				                tile.Tile.U1, tile.Tile.V1,
				                tile.Tile.U2, tile.Tile.V2,
				                new Vector4(1, 1, 1, 1)));
			}
			
			// The start, target and end tags must each mark at least one cell, since First throws
			// on an empty sequence; the key tag is optional and gives null when absent. When
			// several cells are marked, the lowest x wins, then the lowest y.
			Tuple<int,int> startTile = FindCoordinatesInTagConditionMap(level, "start", "true").First();
			Tuple<int,int> targetTile = FindCoordinatesInTagConditionMap(level, "target", "true").First();
			Tuple<int, int> exitTile = FindCoordinatesInTagConditionMap(level, "end", "true").First();
			Tuple<int, int> keyTile = FindCoordinatesInTagConditionMap(level, "key", "true").FirstOrDefault();
			
			// These scans are lazy and run only when each foreach below enumerates them.
			IEnumerable<Tuple<int,int>> coinTiles = FindCoordinatesInTagConditionMap(level, "coin", "true");
			IEnumerable<Tuple<int,int>> goldTiles = FindCoordinatesInTagConditionMap(level, "gold", "true");		
			IEnumerable<Tuple<int,int>> silverTiles = FindCoordinatesInTagConditionMap(level, "silver", "true");
			IEnumerable<Tuple<int,int>> bronzeTiles = FindCoordinatesInTagConditionMap(level, "bronze", "true");
			
			// The player's gender picks the hero definition; the hero's path holds a single
			// waypoint at the start cell.
			_heroDefinition = 
				_heroIsMale ? _levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.hero_male]
				: _levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.hero_female];
				
			ActorPathInfo heroPath = ActorPathInfo.MakeActorPathInfo(_heroDefinition);
			heroPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(startTile.Item1, startTile.Item2, 
				0, ActorAction.DirectionOfTravel.NONE));
			
            _hero = (Hero)Actor.MakeActor(level, heroPath);
			
			// Removing before adding keeps at most one subscription per handler.
			_hero.ScoreEvent -= Handle_heroScoreEvent;
			_hero.ScoreEvent += Handle_heroScoreEvent;

			_hero.DropObjectEvent -= Handle_heroDropObjectEvent;
			_hero.DropObjectEvent += Handle_heroDropObjectEvent;
			
			_actors.Add(_hero);
			
			// The hero's collision map marks the cells whose traversable tag is false.
			var collisionMap = _currentLevel.GetTagMapForCondition("traversable", "false");
			_hero.SetCollisionMap(collisionMap);
			
			ActorDefinitionInfo treasureDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.treasure]);
			ActorPathInfo treasurePath = ActorPathInfo.MakeActorPathInfo(treasureDefinition);
			treasurePath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(targetTile.Item1, targetTile.Item2, 0, ActorAction.DirectionOfTravel.NONE));
			_treasure = Actor.MakeActor(level, treasurePath);
						
			_actors.Add(_treasure);
            
			// Don't make a key without it
			if(keyTile != null)
			{
				ActorDefinitionInfo keyDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.key]);
				ActorPathInfo keyPath = ActorPathInfo.MakeActorPathInfo(keyDefinition);
				// The key, coins and trinkets are offset 0.05 on y from their cell, so a coin
				// tagged at (4, 6) gets waypoint y 5.95.
				keyPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(keyTile.Item1, keyTile.Item2 - .05f, 0, ActorAction.DirectionOfTravel.NONE));
				Actor key = Actor.MakeActor(level, keyPath);
			
				_actors.Add(key);
			}
			ActorDefinitionInfo exitDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.portcullis]);
			ActorPathInfo exitPath = ActorPathInfo.MakeActorPathInfo(exitDefinition);
			exitPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(exitTile.Item1, exitTile.Item2, 0, ActorAction.DirectionOfTravel.NONE));

			_exit = Actor.MakeActor(level, exitPath);
			
			_actors.Add(_exit);
			
			ActorDefinitionInfo coinDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.coin]);
			foreach(Tuple<int,int> coinTile in coinTiles)
			{
				ActorPathInfo coinPath = ActorPathInfo.MakeActorPathInfo(coinDefinition);
				coinPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(coinTile.Item1, coinTile.Item2 - .05f, 0, ActorAction.DirectionOfTravel.NONE));
				Actor coin = Actor.MakeActor(level, coinPath);
			
				_actors.Add(coin);
			}
			ActorDefinitionInfo goldTrinketDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.gold_trinket]);
			foreach(Tuple<int,int> goldTile in goldTiles)
			{
				ActorPathInfo trinketPath = ActorPathInfo.MakeActorPathInfo(goldTrinketDefinition);
				trinketPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(goldTile.Item1, goldTile.Item2 - .05f, 0, ActorAction.DirectionOfTravel.NONE));
				Actor goldTrinket = Actor.MakeActor(level, trinketPath);
			
				_actors.Add(goldTrinket);
			}
			ActorDefinitionInfo silverTrinketDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.silver_trinket]);
			foreach(Tuple<int,int> silverTile in silverTiles)
			{
				ActorPathInfo trinketPath = ActorPathInfo.MakeActorPathInfo(silverTrinketDefinition);
				trinketPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(silverTile.Item1, silverTile.Item2 - .05f, 0, ActorAction.DirectionOfTravel.NONE));
				Actor silverTrinket = Actor.MakeActor(level, trinketPath);
			
				_actors.Add(silverTrinket);
			}
			ActorDefinitionInfo bronzeTrinketDefinition = (_levels.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.bronze_trinket]);
			foreach(Tuple<int,int> bronzeTile in bronzeTiles)
			{
				ActorPathInfo trinketPath = ActorPathInfo.MakeActorPathInfo(bronzeTrinketDefinition);
				trinketPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(bronzeTile.Item1, bronzeTile.Item2 - .05f, 0, ActorAction.DirectionOfTravel.NONE));
				Actor bronzeTrinket = Actor.MakeActor(level, trinketPath);
			
				_actors.Add(bronzeTrinket);
			}
		}

		private IEnumerable<Tuple<int, int>> FindCoordinatesInTagConditionMap(LevelInfo level, string tag, string condition)
		{
			bool[,] tagMap = level.GetTagMapForCondition(tag, condition, false);
			for(int i = 0; i < _levels.LevelWidth; i++)
			{
				for(int j = 0; j < _levels.LevelHeight; j++)
				{
					if(tagMap[i, j])
					{
						yield return new Tuple<int, int>(i, j);
					}
				}
			}
		}
		
		private void PrepareLevelActors(ref LevelInfo level)
		{
			// Spawn items as described by the level
			foreach(ActorPathInfo ap in level.ActorPathInfo) 
			{
				Actor a = Actor.MakeActor(level, ap);
				_actors.Add(a);
			}
			
			// The level's gold total starts at 5000 and adds each Trinket's value, so two trinkets
			// worth 100 and 250 give 5350. Every actor in _actors, including the hero and the
			// pickups placed from tiles, is parented to the scene here.
			int levelGoldTotal = 5000;	// treasure gold value
				
			// Give all the actors access to the list
			foreach(Actor a in _actors)
			{
				AddActorToSpriteManagers(ref level, a);
				
				if(a is Trinket)
				{
					levelGoldTotal += (a as Trinket).TrinketValue;
				}
				
				// Foot switches are wired to Handle_FootSwitchTriggerEvent, which toggles obelisks
				// sharing their link id.
				if(a is FootSwitch)
				{
					(a as FootSwitch).FootSwitchTriggerEvent -= Handle_FootSwitchTriggerEvent;
					(a as FootSwitch).FootSwitchTriggerEvent += Handle_FootSwitchTriggerEvent;
				}
			}
			
			GoldTotalForLevel = levelGoldTotal;
			
		}

		/// <summary>
		/// Toggles each obelisk in _actors whose LinkId equals the switch's id; a switch with no
		/// matching obelisk does nothing.
		/// </summary>
		void Handle_FootSwitchTriggerEvent (int linkId)
		{
			IEnumerable<Obelisk> obelisks = _actors.Where(x => x is Obelisk && (x as Obelisk).LinkId == linkId).Cast<Obelisk>();
			foreach(Obelisk obelisk in obelisks)
			{
				obelisk.Toggle();
			}
		}
		
		public int GoldTotalForLevel
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Subtracts each score event from _startLevelTime, which Reset and RestartLevel set back
		/// to 0.
		/// </summary>
		void Handle_heroScoreEvent (int Score)
		{
			_startLevelTime -= Score;
		}
		
		void Handle_heroDropObjectEvent ()
		{
			_heroDropsObject = true;
		}
		
		/// <summary>
		/// Parents an actor's shadow and sprite to this scene and hooks its death and spawn events.
		/// It can run again for the same actor: sprites are detached and appended anew, which moves
		/// them to the end of the child order; _mobileActors is checked before adding; and events
		/// are unsubscribed before subscribing.
		/// </summary>
		private void AddActorToSpriteManagers(ref LevelInfo level, Actor actor)
		{
			// Tack a shadow onto every line
			if( actor.Layer == "actor" && !_mobileActors.Contains(actor))
					_mobileActors.Add(actor);
			
			// The shadow is appended before the sprite, so the sprite follows it in the child
			// order.
			if(actor.ActorShadowSprite != null) 	
			{
				if(actor.ActorShadowSprite.Parent != null) actor.ActorShadowSprite.Parent.RemoveChild( actor.ActorShadowSprite, false );						
				AddChild( actor.ActorShadowSprite );
				
			}
			
			// Add in as a child of our Scene using all options (like disposal when this scene pops)
			if(actor.ActorSprite != null)
			{
                if(actor.ActorSprite.Parent != null) actor.ActorSprite.Parent.RemoveChild( actor.ActorSprite, false );
				AddChild( actor.ActorSprite );
			}
			
			if(actor.NeedsDeathObserver)
			{
				actor.IsDeadEvent -= HandleActorIsDeadEvent;
				actor.IsDeadEvent += HandleActorIsDeadEvent;
			}

			if(actor.NeedsSpawnObserver)
			{
				actor.SpawnEvent -= HandleActorSpawnEvent;
				actor.SpawnEvent += HandleActorSpawnEvent;
			}			
		}
		
		/// <summary>
		/// Only queues the actor and unregisters it from collisions; RemoveDeadActors removes it
		/// later, so a death during a foreach over _actors never changes the list being iterated,
		/// which would throw.
		/// </summary>
		private void HandleActorIsDeadEvent(Actor actor)
		{
			_actorsToRemove.Add(actor);
			_actorCollisionManager.UnregisterActor(actor);
			
			if(!actor.ActorPathInfo.IsTransient)
			{
				_removedNonTransientActors.Add(actor);
			}
			else
			{
				_removedTransientActors.Add(actor);
			}			
		}
		
		/// <summary>
		/// A null spawn description is ignored. The new actor is registered for collisions now, but
		/// joins _actors and the scene in AddSpawnedActors on the next Running frame.
		/// </summary>
		private void HandleActorSpawnEvent(Actor actor, ActorPathInfo spawn)
		{
			if(spawn != null)
			{
				Actor spawned = Actor.MakeActor(_currentLevel, spawn);
				_actorsToAdd.Add(spawned);
				_actorCollisionManager.RegisterActor(spawned, _actors);
			}
		}
		
		/// <summary>
		/// Calls KillMe on every transient actor and every queued spawn, then empties the queue so
		/// those spawns are not added to _actors.
		/// </summary>
		private void DestroyTransientActors()
		{
			foreach(Actor a in _actors.Where(x => x.ActorPathInfo.IsTransient))
			{
				a.KillMe();
			}
			
			foreach(Actor a in _actorsToAdd)
			{
				a.KillMe();
			}
			
			_actorsToAdd.Clear();
		}
		
		/// <summary>
		/// Puts dead non-transient actors back into _actors and re-parents their sprites, which
		/// appends them to the end of the child order.
		/// </summary>
		private void RestoreDestroyedNonTransientActors()
		{
			if(_removedNonTransientActors.Count > 0)
			{
				_actors.AddRange(_removedNonTransientActors);
			
				foreach(Actor a in _removedNonTransientActors)
				{
					AddActorToSpriteManagers(ref _currentLevel, a);
				}
			
				_removedNonTransientActors.Clear();
			}
		}
		
		// Unify these two and you can wrap the if statement on the inside
		// accompanied by a lock statement
		private void RemoveDeadActors()
		{
			// For each queued actor: remove it from _actors and _mobileActors and detach its
			// sprite and shadow from their parents; a transient actor also unloads its sprites and
			// waits in _actorsToDispose.
			if(_actorsToRemove.Count > 0)
			{
				foreach(Actor a in _actorsToRemove)
				{
					_actors.Remove(a);
					_mobileActors.Remove(a);
					
					if(a.ActorPathInfo.IsTransient)
					{
						a.UnloadSprites();	
						_actorsToDispose.Add(a);
					}
					a.ActorSprite.Parent.RemoveChild( a.ActorSprite, false );
					if( a.ActorShadowSprite != null ) a.ActorShadowSprite.Parent.RemoveChild( a.ActorShadowSprite, false );
				}
			
				_actorsToRemove.Clear();
			}	
		}
		
		/// <summary>
		/// Moves queued spawns into _actors and the scene; it runs right after RemoveDeadActors in
		/// each Running frame.
		/// </summary>
		private void AddSpawnedActors()
		{
			if(_actorsToAdd.Count > 0)
			{
				foreach(Actor a in _actorsToAdd)
				{
					_actors.Add(a);
					AddActorToSpriteManagers(ref _currentLevel, a);
				}
				_actorsToAdd.Clear();
			}
		}
				
		/// <summary>
		/// Updates every actor, then rebuilds the child order of the mobile actors by their Y.
		/// </summary>
		private void ProcessActorUpdates( float gameTime )
		{
			
			foreach(Actor a in _actors)
			{
				a.Update(gameTime);		
			}

			// Re-order them!
			foreach(Actor a in _mobileActors.OrderBy(x => x.Y))
			{
				// Sorting by ascending Y and re-appending puts the largest Y last: with Y values 5
				// and 2, the actor at 2 is re-added first and the one at 5 after it. Each shadow
				// is re-appended just before its own sprite.
				if(a.ActorShadowSprite != null) 
				{ 
					RemoveChild( a.ActorShadowSprite, false ); 
					AddChild ( a.ActorShadowSprite );
				}
				RemoveChild( a.ActorSprite, false );
				AddChild( a.ActorSprite );			
			}
			
			// occluding sprites should go at the end of the draw order
			RemoveChild ( _occlusionTileManager, false );
			AddChild ( _occlusionTileManager );			
		}
		
		/// <summary>
		/// Enables the drop button and picks its image by the held type: the bomb or potion image
		/// first, then the super image replaces it when IsSuper is set. Null does nothing.
		/// </summary>
		private void ShowObjectAsHeld( CollectableObject currentHeldObject )
		{
			if(currentHeldObject == null)
				return;
			
			// The hero can drop any held object from the get-go
			_gameUIS.BtnDrop.Enabled = true;
            if(currentHeldObject is Bomb)
            {   
                _gameUIS.BtnDrop.CustomImage.BackgroundNormalImage =  new ImageAsset("/Application/assets/bombbutton-2x.png");
				_gameUIS.BtnDrop.CustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/bombbutton-2x.png");
            }
            if(currentHeldObject is Potion)
            {
                _gameUIS.BtnDrop.CustomImage.BackgroundNormalImage =  new ImageAsset("/Application/assets/potionbutton-2x.png");
				_gameUIS.BtnDrop.CustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/potionbutton-2x.png");
				
            }
            if(currentHeldObject is Potion)
            {
                Potion potion = currentHeldObject as Potion;
                if(potion.IsSuper)
                {
                    _gameUIS.BtnDrop.CustomImage.BackgroundNormalImage =  new ImageAsset("/Application/assets/superpotionbutton-2x.png");
					_gameUIS.BtnDrop.CustomImage.BackgroundPressedImage = new ImageAsset("/Application/assets/superpotionbutton-2x.png");
                }
            }
            if(currentHeldObject is Bomb)
            {
                Bomb bomb = currentHeldObject as Bomb;
                if(bomb.IsSuper)
                {
                     _gameUIS.BtnDrop.CustomImage.BackgroundNormalImage       =  new ImageAsset("/Application/assets/superbombbutton-2x.png");
					 _gameUIS.BtnDrop.CustomImage.BackgroundPressedImage      = new ImageAsset("/Application/assets/superbombbutton-2x.png");
                }
            }
		}

		/// <summary>
		/// Renders text into a 100x100 texture, shows it at the given position and animates it once
		/// per scheduled tick: it fades in while rising, then fades out while moving toward the UI
		/// gold image. The amount is added to the hero's LevelGoldCount only when the sprite
		/// finishes or the level leaves play.
		/// </summary>
		public void SpawnGoldText(string text, Vector2 midhandlePosition)
		{
			var textureSize = 100;
			var imageSize = new ImageSize(textureSize, textureSize);
			var sampleFont = new Font("/Application/Content/Fonts/CrashLandingBB.ttf", 34, FontStyle.Regular);
			var image = new Image(ImageMode.Rgba, imageSize, new ImageColor(0, 0, 0, 0));

			// Centers the text: a string 40 pixels wide starts at x = 50 - 20 = 30, and y uses
			// half the font height the same way.
			ImagePosition position = new ImagePosition(
				textureSize / 2 - sampleFont.GetTextWidth(text) / 2, (int)(textureSize / 2f - sampleFont.Metrics.Height / 2f));

			image.DrawText(text, new ImageColor(195, 253, 184, 255), sampleFont, position);
		
			Texture2D texture = new Texture2D(textureSize, textureSize, false, PixelFormat.Rgba);
			texture.SetPixels(0, image.ToBuffer());
			sampleFont.Dispose();
			image.Dispose();
			
			TextureInfo textureInfo = new TextureInfo(texture);

			var sprite = new SpriteTile(textureInfo);
			sprite.Quad.S = new Vector2(textureSize, textureSize);
			sprite.CenterSprite();
			
			sprite.Position = midhandlePosition;
			
			// target for goldup animation
			var endPosition = new Vector2( _gameUIS.ImgGold.X + 25, (Global.Height - _gameUIS.ImgGold.Y) * Global.Scale);
			
					
			AddChild(sprite);
			sprite.RegisterDisposeOnExitRecursive();
			
			// Starts fully transparent; each tick of the rise phase below adds 0.02 alpha.
			sprite.Color.A = 0.0f;
			
			bool goUp = true;
			
			_activeGoldText.Add(sprite);
			
			// Each tick either rises or heads for the target; the tick that removes the sprite
			// also disposes the texture and TextureInfo created above.
			sprite.Schedule(dt => {
				// remove the Icon we're generating if there isn't a visible hud
				if(_levelState == LevelState.Failed ||
				   _levelState == LevelState.FailedDeferUntilAnimationEnds ||
				   _levelState == LevelState.Won)
				{
					// In Failed, FailedDeferUntilAnimationEnds or Won, the sprite is removed and
					// its amount credited at once; a text of "5000" also sets _treasureCollected
					// for the Won score.
					RemoveChild(sprite, true);
					texture.Dispose();
					textureInfo.Dispose();
					_activeGoldText.Remove(sprite);
					_hero.LevelGoldCount += Convert.ToInt32(text);
					if(text == "5000")
					{
						_treasureCollected = true;
					}
					return;
				}
			               
				// In the rise phase, about 50 ticks at +0.02 alpha and +1 y each lift the text
				// about 50 units; then it switches to a fixed tint at full alpha and starts
				// heading for the target.
				if(goUp)
				{
				    sprite.Color.A += 0.02f; // almost as fast as off
				    sprite.Position = new Vector2(sprite.Position.X, sprite.Position.Y + 1); // rule of thumb; the smaller the object, the slower it appears on screen given the same rate-of-change; this graphic is 31 pixels small
					if(sprite.Color.A >= 1)
					{
						sprite.Color = new Vector4(1.0f, (170.0f/255.0f), 0.0f, 1.0f);
						goUp = false;
					}					
				} else {
				    
					sprite.Color.A -= 0.02f; // almost as fast as up
					
					//Aim for user interface sprite
					
					Vector2 dir = (endPosition - sprite.Position); 
					// Within 124 units of the target, alpha drops twice per tick, 0.04 in all, so
					// the text fades faster near the gold counter.
					if(FMath.Abs(dir.Length()) < 124) // Length of half drawn text
					{
						sprite.Color.A -= 0.02f; // almost as fast as up
					}

  					// Move towards the target
					dir = dir.Normalize();
                    // The direction is normalized and then scaled by 8, so the sprite moves 8
                    // units per tick toward endPosition.
                    dir *= 4 * 2;   // Speed boost
					sprite.Position += dir;
                    
					// When alpha reaches zero, the sprite is removed and its amount credited, the
					// same as in the early exit above.
					if(sprite.Color.A <= 0) {
						RemoveChild(sprite, true);
						texture.Dispose();
						textureInfo.Dispose();
						_activeGoldText.Remove(sprite);
						_hero.LevelGoldCount += Convert.ToInt32(text);
						if(text == "5000")
						{
							_treasureCollected = true;
						}
					}
				}
			}); // use regular schedule to get hertz 60
		}
		
		/// <summary>
		/// Asks the collision manager for this frame's single result and reacts to it; nothing
		/// happens while a deferred fail is waiting.
		/// </summary>
		private void ProcessActorCollisions(float gameTime)
		{
			if(_deferredFailInProgress) {
				return; // waiting for the fail animations to end before triggering collision events
			}
			
			// Process Collisions
			Actor.CollisionResult cr = _actorCollisionManager.CheckForCollisions();
			
			switch(cr) {
	            // end-game collisions
	            case Actor.CollisionResult.Fail:
				case Actor.CollisionResult.FailedDeferUntilAnimationEnds:
					// Fail goes straight to Failed; the deferred variant only sets
					// _deferredFailInProgress, which makes later calls return early until
					// RestartLevel clears it.
					if(cr == Actor.CollisionResult.Fail) {
						_levelState = LevelState.Failed;
					}
					else
					{
						_deferredFailInProgress = true;
					}	
					
					// hide gold text
					foreach( var c in _activeGoldText )
					{
						c.Color.A = 0;
					}
					
					// Each colliding actor with a death image shows it: with HeroDeathImage "x"
					// and a male player, the file is /Application/assets/xM.png.
					foreach(Actor a in _actorCollisionManager.CollidingActors)
					{
						if(a.HeroDeathImage != null)
						{
							string gender = (Global.MalePlayer) ? "M":"F";
							string file = String.Format("/Application/assets/{0}{1}.png", a.HeroDeathImage, gender);
							_gameUIS.DisplayFailure(file);
						}
					}
				break;
				case Actor.CollisionResult.Won:
					// On the first winning collision, the hero's path is replaced by one waypoint
					// at the exit's center. Later frames set Won only once the hero has stopped
					// within 0.05 of that point on both axes; for example, X 4.97 against 5.0
					// passes.
					Actor exit = _actorCollisionManager.CollidingActors.Where(a => a.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.portcullis).First();
					if(!_levelWonInProgress)
					{
						_levelWonInProgress = true;
						bool winningCollision = CollisionMapHelper.CheckActorsForCollision(_hero, _treasure);
						_hero.ResetPath();
						_hero.ActorPathInfo.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(exit.X, exit.YCenter, -1, 
							ActorAction.DirectionOfTravel.NONE));
					} else {
						// Only after he has stopped moving
						if( System.Math.Abs(_hero.X - exit.X) < 0.05f && 
							System.Math.Abs(_hero.Y - exit.YCenter) < 0.05f &&
							!_hero.IsMoving)
						{
							// And while we're in this state 
							if(_levelState != LevelState.Won)
							{
								_levelState = LevelState.Won;
							}
						}
					}
				break;
				case Actor.CollisionResult.Collect:
					// A held object with a nonzero point value is marked collected only once; the
					// drop button is refreshed either way.
					if(!_hero.CurrentHeldObject.HasBeenCollected && _hero.CurrentHeldObject.CollectPointsValue != 0)
					{
						_hero.CurrentHeldObject.HasBeenCollected = true;
						
					}
					ShowObjectAsHeld(_hero.CurrentHeldObject);
				break;
				case Actor.CollisionResult.Target:
					// Only returns true if keys are present
					// Let the sprite be animated to reflect this
					_exit.LastAction.Animation = ActorAction.AnimationType.Opening;
				break;
				case Actor.CollisionResult.Stop:
					bool explosive = false;
					if(_hero.CurrentHeldObject != null &&
						(_hero.CurrentHeldObject.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.bomb ||
						_hero.CurrentHeldObject.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.superbomb)
					)
					{
						explosive = true;
					}
					// A Stop result halts the hero unless it is already waiting.
					if(!_hero.IsWaiting)
					{
						_hero.StopAndWait(false);					
					}
				break;
	            default:
	                // Nothing happened, no worries
					_hero.SnapshotPosition();
	                break;
	        }
		}

		/// <summary>
		/// Resets actors, updates UI, and resets timeRemaining
		/// </summary>
		/// <param name="gameTime">elapsed time since last update</param>
		private void RestartLevel( float gameTime )
		{
			// Order matters: kill transient actors and pending spawns, apply queued removals, and
			// restore dead non-transient actors; then rebuild collision registration from the full
			// _actors list before resetting each actor.
			DestroyTransientActors();
			RemoveDeadActors();
			RestoreDestroyedNonTransientActors();
			
			_actorCollisionManager.Reset();
			_actorCollisionManager.RegisterNonTransientActors(_actors);
			foreach(Actor a in _actors)
			{
				a.ResetActor();
			}
			
			// Returns to Ready with Running as the remembered state; all timers restart and the
			// countdown goes back to the level's limit.
			_levelState = LevelState.Ready;	
			_lastLevelState = LevelState.Running;
			
			_heroDropsObject = false; // dintch place a held object on next level
			_gameUIS.BtnDrop.Enabled = false;
			
			_trueGameTime = 0;
			_levelWonInProgress = false;	
			_deferredFailInProgress = false;	
			_levelElapsedTime = 0;
			_startLevelTime = 0;
	        _timeRemaining = _currentLevel.TimeLimit;
					
			_hero.LevelGoldCount = 0;
		}

		/// <summary>
		/// Drops only when a drop is requested, the state is Running, a hero and a collision
		/// manager exist and an object is held. The request flag stays set when any of these guards
		/// fails, so the next Running frame tries again.
		/// </summary>
		private void HeroDropsObject()
		{
			if(!_heroDropsObject)
				return;
			if(_levelState != LevelState.Running)
				return;
			
			if(_hero == null || _actorCollisionManager == null)
				return;

			if(_hero.CurrentHeldObject == null)
				return;

			_gameUIS.BtnDrop.Enabled = false;
			
			// The object is placed 0.25 from the hero on y and tagged with the collision manager's
			// current sequence number.
			Vector2 position = new Vector2(_hero.X, _hero.Y + 0.25f);
 			_hero.DropObjectAt(position, _actorCollisionManager.CollisionSequenceNumber);
			_hero.LastHeldObject.NotifyDropped();
            _heroDropsObject = false;
		}

		public static float TimeRemaining {
			get
			{
				return _timeRemaining;
			}
		}

		/// <summary>
        /// Manages execution state and coordinates updates.
        /// This sort of monolith may lend itself as a Level.cs...
		/// </summary>
		/// <param name="gameTime"></param>
		public override void Update(float gameTime)
        {	
			// really should be updated by events or any other way but this
			_gameUIS.UpdateUI(_hero.LevelGoldCount, _hero.HeartCount, _timeRemaining);
			
			// Take it up higher in the chain, once, so we don't have to check in lower contexts.
			if(UISystem.CurrentScene is CCUI.SettingsUIS)
			{
				// This will be in replacement mode (not push/pop)
				var settingsUIS = (UISystem.CurrentScene as CCUI.SettingsUIS);
				// The settings UI signals a reload through its loading image; the scene is then
				// replaced by a fresh InGameScene, which reads Global again.
				if(settingsUIS.LoadingImage.Visible)
				{
					Director.Instance.ReplaceScene(new InGameScene());
				}
			}
			
			// Grows in every state; Ready uses it to ignore input during the first 0.1 seconds
			// after a restart.
			_trueGameTime += gameTime;
			
			// Buttons act on the press edge (down now, up last frame), so holding a button
			// triggers it once. Select opens settings from any state but Settings and remembers
			// the current state; when paused, the state from before the pause is kept instead.
			if( ( Global.ButtonDown & GamePadButtons.Select ) != 0 && 
                ( Global.PrevButtonDown & GamePadButtons.Select ) == 0 && 
                _levelState != LevelState.Settings)
			{
				_lastLevelState = (_levelState == LevelState.Paused ? _lastLevelState : _levelState);
				_levelState = LevelState.Settings;
                UISystem.PushScene(new CCUI.SettingsUIS(true));
			}
			
			switch(_levelState) {
				
            	// The countdown runs from the time limit and is clamped at 0: a limit of 90 with
            	// 30.5 s elapsed leaves 59.5.
            	case LevelState.Running:
					_levelElapsedTime += gameTime;
					
					_timeRemaining = _currentLevel.TimeLimit - _levelElapsedTime;
					if(_timeRemaining <= 0)
					{
						_timeRemaining = 0;
					}
					
					// Pause
					if((Global.ButtonDown & GamePadButtons.Start) != 0 && (Global.PrevButtonDown & GamePadButtons.Start) == 0) 
	            	{
						_lastLevelState = _levelState;
	                	_levelState = LevelState.Paused;
	            	}
			
					// Use item
	            	if(_heroDropsObject)
	            	{
	                	HeroDropsObject();
	            	}

	            	// Queues are applied before collisions, so this frame's checks see last
	            	// frame's deaths and spawns resolved.
	            	RemoveDeadActors();
					AddSpawnedActors();
					
	            	// Any new collisions processed here
					ProcessActorCollisions(gameTime);
					ProcessActorUpdates(gameTime);
					
					// Running out of hearts moves straight from Running to GameOver.
					if(_hero.HeartCount < 1)
					{
						_lastLevelState = _levelState;
						_levelState = LevelState.GameOver;
						_gameUIS.DisplayGameOver();
					}
					
					break;
				// Failed shows the failure screen until Back, Enter or a new touch moves to Ready,
				// where the pending reset runs.
				case LevelState.Failed:	
					_needsLevelReset = true;
					if(!_gameUIS.FailureDisplayed) {
                        _gameUIS.DisplayFailure(true);
                    }
                    if(((Global.ButtonDown & GamePadButtons.Back) != 0 && (Global.PrevButtonDown & GamePadButtons.Back) == 0) || 
                        ((Global.ButtonDown & GamePadButtons.Enter) != 0 && (Global.PrevButtonDown & GamePadButtons.Enter) == 0) ||
                        (Global.TouchList.Count > 0 && Global.PreviousTouches.Count == 0))
					{
                        _lastLevelState = _levelState;
                        _levelState = LevelState.Ready;
                    	_gameUIS.DisplayFailure(false);
					}
					break;
				case LevelState.Won:
					if(!_gameUIS.VictoryDisplayed)
					{
						// Remaining time adds ten points per second, truncated: 12.37 s gives 123.
						var score = _hero.LevelGoldCount + ((int)(_timeRemaining * 10.0f)) + (_treasureCollected ? 0: 5000);
						_gameUIS.DisplayVictory(_currentLevel, score, _hero, GoldTotalForLevel, _timeRemaining);
						_gameUIS.UpdateUI(score, _hero.HeartCount, _timeRemaining);
					}
					
					_needsLevelReset = true;
					// Back returns to save selection; Enter below moves on to the next level
					// index.
					if((Global.ButtonDown & GamePadButtons.Back) != 0 && (Global.PrevButtonDown & GamePadButtons.Back) == 0)
					{
						Director.Instance.ReplaceScene(new SaveSelectScene());
					}
					if( ( ( Global.ButtonDown & GamePadButtons.Enter ) != 0 ) && ( (Global.PrevButtonDown & GamePadButtons.Enter) == 0 ) )
					{
						Global.LevelIndex++;
						// temp - number of levels in game is 64 at the moment
						if(Global.LevelIndex > 64) 
						{
							Director.Instance.ReplaceScene(new EndGameScene());
						}
						else 
						{
							Director.Instance.ReplaceScene(new InGameScene());
						}
					}
				break;
				// Paused also performs a pending reset, so pausing from Ready still restarts the
				// level. The pause image is shown unless the settings UI is current.
				case LevelState.Paused:
					ResetLevelIfNecessary(gameTime);
					if(!_gameUIS.PauseImage.Visible && UISystem.CurrentScene.GetType() != typeof(CCUI.SettingsUIS)) {
                        _gameUIS.PauseImage.Visible = true;
                    }
					
					if((Global.ButtonDown & GamePadButtons.Start) != 0 && (Global.PrevButtonDown & GamePadButtons.Start) == 0) 
	            	{
	                    _gameUIS.PauseImage.Visible = false;
	                	// Start resumes the remembered state and leaves Paused as the remembered
	                	// state.
	                	_levelState = _lastLevelState;
						// assumption: I can never "unpause" to a Paused state
						_lastLevelState = LevelState.Paused;
	            	}
					
				break;
				// Ready starts play on a new Enter press or a new touch, once 0.1 s have passed
				// since the restart and touch isn't being ignored; Start pauses instead.
				case LevelState.Ready:
					ResetLevelIfNecessary(gameTime);
					
	                if(!_gameUIS.ReadyDisplayed) {
                        _gameUIS.DisplayReady(true);
                    }
	                if((((Global.ButtonDown & GamePadButtons.Enter) != 0 && (Global.PrevButtonDown & GamePadButtons.Enter) == 0) ||
                        (Global.TouchList.Count > 0 && Global.PreviousTouches.Count == 0)) && _trueGameTime >= 0.1f &&
						!IgnoreTouch)
	                {
						_lastLevelState = _levelState;
						_levelState = LevelState.Running;
	                    _gameUIS.DisplayReady(false);
	                }
	                if((Global.ButtonDown & GamePadButtons.Start) != 0 && (Global.PrevButtonDown & GamePadButtons.Start) == 0) 
	                {
						_lastLevelState = _levelState;
	                    _levelState = LevelState.Paused;
						_gameUIS.DisplayReady(false);
	                }
				break;
                case LevelState.GameOver:
                    // Any held button or any touch returns to save selection once more than one
                    // second has accumulated here.
                    _gameOverTimer += gameTime;
                    // account for the fact some people are savages
                    if(((Global.ButtonDown != 0 || Global.TouchList.Count > 0) && _gameOverTimer > 1.0f))
                    {
                        Director.Instance.ReplaceScene(new SaveSelectScene());
                    }
                    break;
                // Nothing in this switch leaves Settings; only the Select branch above enters it.
                case LevelState.Settings:
				// handled by code at head of block
					break;
	        }
			
			// The pause image is hidden in every state but Paused.
			if(_levelState != LevelState.Paused)
			{
                _gameUIS.PauseImage.Visible = false;
            }

			// unstick
			IgnoreTouch = false;
        }
		
		/// <summary>
		/// Runs RestartLevel once per request: the flag is cleared right after, so later Ready or
		/// Paused frames skip it until Failed, Won or Reset sets it again.
		/// </summary>
		private void ResetLevelIfNecessary(float gameTime)
		{
			if(_needsLevelReset)
            {
                RestartLevel(gameTime);
                _needsLevelReset = false;
            }
		}

		#region Cleanup
				
		private void CleanUp()
		{
			
		}
		
		#endregion
	}
	
}
