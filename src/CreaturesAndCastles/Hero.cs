using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.JsonHelper;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

namespace CreaturesAndCastles 
{
    /// <summary>
    /// Player-controlled actor. Movement comes from the pad while the path has five or fewer
    /// waypoints, and from the base path-following otherwise; collisions with other actors decide
    /// hearts, pickups, failure and winning.
    /// </summary>
    public class Hero : Entity
    {
        private ActorWayPoint _startPosition;
        private float _upperCollisionRadius;
        private float _upperYCenter;
        private bool _initialized = false;
        private bool _waitingForPlayerAction = false;
        
        private int _heartCount;
        private int _levelGoldCount;
        private List<ActorWayPoint> _waypoints = new List<ActorWayPoint>();
        private List<Trinket> _collectedTrinkets = new List<Trinket>();
        private float _tickTimer = 0;
        private float _lastUpdate = -1;
        private int _projectileCollisionOccurredCounter = 0;
        /// <summary>
        /// Number of animation ticks the red hit tint lasts; integer division by 4 truncates, so a
        /// tick rate of 30 gives 7.
        /// </summary>
        private int _projectileCollisionOccurredCounterMax = (int)(_actorTicksPerSecond / 4);

        /// <summary>
        /// Gets the positions of the hero, recorded every half second while the player
        /// is controlling the hero, in the order in which they were recorded.
        /// </summary>
        public List<ActorWayPoint> HeroWaypointsForGrimReaper
        {
            get 
            { 
                return _waypoints;
            }
        }

		/// <summary>
		/// Gets the health of the hero (number of hearts).
        /// The hero must have a health of 1 or greater to proceed on to the next level.
		/// </summary>
		public int HeartCount
        {
            get
			{
				return _heartCount;
			}
            set
			{
				_heartCount = value;
			}
        }

        /// <summary>
        /// Gets the gold value of keys and diamonds found in the level.
        /// </summary>
        public int LevelGoldCount
        {
            get
            {
                return _levelGoldCount;
            }
            set
            {
                _levelGoldCount = value;
            }
        }

		/// <summary>
		/// Adds a trinket to the collection of trinkets discovered by the hero.
		/// </summary>
		/// <param name="trinket">Trinket.</param>
		public void AddTrinket(Trinket trinket) 
        {
            _collectedTrinkets.Add(trinket);
        }
		
		/// <summary>
		/// Gets all trinkets collected by the hero, in the order in which they were found.
		/// </summary>
		public IEnumerable<Trinket> CollectedTrinkets 
        {
            get 
            {
                return _collectedTrinkets.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Hero"/> has collected a key.
        /// To leave a level, the hero must find the key and then follow the path
        /// to the open portcullis.
        /// </summary>
        public bool KeyCollected { get; private set; }

        /// <summary>
        /// Called when the Hero different waypoint after he has impacted an obstacle like the walls.
        /// Allows the Hero to reset his internal state if it depends on his path.
        /// </summary>
        /// <param name="X">The X coordinate of the waypoint.</param>
        /// <param name="Y">The Y coordinate of the waypoint</param>
        /// <param name="Count">The index of the waypoint just reached.</param>
        protected void OnHitWayPoint(float X, float Y, int Count)
        {

        }
        
        /// <summary>
        /// Maps each collectable to the collision check sequence number of its last contact, so one
        /// touch is not handled as a pickup on several consecutive checks.
        /// </summary>
        private Dictionary<Actor, int> _lastCollisionWithCollectable = new Dictionary<Actor, int>();
        /// <summary>
        /// Holds the projectile that last cost a heart, so one projectile touching the hero over
        /// several checks removes only one heart.
        /// </summary>
        private Actor _lastCollisionWithProjectile = null;
        private bool[,] _collisionMap;
        
        private int _poisonCount = 0;

		/// <summary>
		/// Constructor to initialize all immortal fields. Another function
        /// "ResetHero" will initialize all mortal fields.
		/// </summary>
		/// <param name="Level">Level information</param>
		/// <param name="ActorInfo">Path and actor definition information.</param>		
		public Hero(LevelInfo Level, ActorPathInfo ActorInfo) : base (Level, ActorInfo)
        {
            DirectionBuffer = new DirectionalBuffer(DefaultAction.Direction);
            // The first path waypoint is kept as the respawn point used by ResetActor.
            _startPosition = ActorInfo.WayPoints[0];
			_initialized = true;
            _upperCollisionRadius = ConversionHelper.ToSingleSafe(ActorInfo.ActorDefinition.GetTagValue("upperCollisionRadius", "0.25"));
            _upperYCenter = ConversionHelper.ToSingleSafe(ActorInfo.ActorDefinition.GetTagValue("upperYCenter", "0.25"));
            this.ActorPathInfo.SpecificTint = 
                ConversionHelper.ColorFromHex(ActorInfo.ActorDefinition.GetTagValue("collisionTint", "FF0000FF"));
            // The collision tint is loaded here but only switched on while a projectile hit is
            // showing.
            this.ActorPathInfo.HasSpecificTint = false;
		}

        public override void ResetActor()
        {
            base.ResetActor();
            // The base constructor may call ResetActor before the fields below are set, so nothing
            // is reset until construction has finished.
            if (!_initialized) return;

            DirectionBuffer.Clear();
            this.ActorPathInfo.WayPoints.Clear();
            CurrentPosition = new Vector2(_startPosition.X, _startPosition.Y);
            CurrentHeldObject = null;
            LastHeldObject = null;
            _waitingForPlayerAction = false;
            // Hearts come from the save file: index 0 is used when Global.Medieval is set, index 1
            // otherwise.
            _heartCount = CreaturesAndCastlesGameSettings.SaveFile.LevelSetList[Global.Medieval ? 0 : 1].CurrentNumberHearts;
            _collectedTrinkets.Clear();
            KeyCollected = false;
            _poisonCount = 0;
            _waypoints.Clear();
            // Setting -1 with the timer at 0 makes the first update record a waypoint at once,
            // since 0 - (-1) > 0.5.
            _lastUpdate = -1f;
            _tickTimer = 0f;
        }


		/// <summary>
		/// Updates the position of the hero based upon the current velocity.
        /// The velocity is dependent upon the user input provided through the gamepad.
		/// </summary>
		/// <param name="gameTime">Time delta since the last time this method was invoked.</param>
		protected override void UpdatePosition(float gameTime)
        {
            // Check whether the path has sufficient waypoints to allow for actor's update.
            if (this.ActorPathInfo.WayPoints.Count > 5)
            {
                // With more than five waypoints the hero follows the path and pad input is ignored
                // for this update.
                base.UpdatePosition(gameTime);
            }
            else
            {
                _tickTimer += gameTime;
                // record every half second
                if (_tickTimer - _lastUpdate > .5)
                {
                    _waypoints.Add(new ActorWayPoint(CurrentPosition.X, CurrentPosition.Y, 0, 0f, GetCurrentAction().Direction, null));
                    _lastUpdate = _tickTimer;
                }

                // Speed grows with the frame delta. For example, a delta equal to one actor tick
                // per second scaled gives 70.4 / _actorTicksPerSecond per update.
                float Speed = 70.4f * gameTime / _actorTicksPerSecond;
                // poisoned means half speed
                if (_poisonCount > 0)
                {
                    // The poison counter goes down once per update, not by time, so SetPoisoned's
                    // 300 lasts 300 updates at half speed.
                    _poisonCount--;
                    Speed /= 2;
                    ActorSprite.Color = Colors.Green;
                }
                else
                {
                    ActorSprite.Color = Colors.White;
                }
                // It is always 1, so the vertical probe reaches the same distance as the
                // horizontal one.
                float UpperCollisionMultiplier = 1.0f;

                // Allow the player to control the movement of the hero.
                Vector2 Velocity = Vector2.Zero;

                // Control the velocity of the hero based upon the user input.
                if (GetWayPointCount() == 0)
                {
                    int x;
                    int y;
                    //
                    //   X
                    // X O X
                    //   X
                    //
                    if ((GamePad.GetData(0).Buttons & GamePadButtons.Left) != 0)
                    {
                        // The probe point is truncated to a map cell; at a left or top edge a
                        // small negative value truncates to 0, not -1.
                        x = (int)(XCenter - CollisionRadius);
                        y = (int)(YCenter);

                        if (!IsCollision(x, y))
                        {
                            Velocity.X = -Speed;
                        }
                    }
                    else if ((GamePad.GetData(0).Buttons & GamePadButtons.Right) != 0)
                    {
                        x = (int)(XCenter + CollisionRadius);
                        y = (int)(YCenter);

                        if (!IsCollision(x, y))
                        {
                            Velocity.X = Speed;
                        }
                    }
                    // Horizontal and vertical moves are tested separately, so a blocked axis does
                    // not stop sliding along the other one, and diagonals are allowed.
                    if ((GamePad.GetData(0).Buttons & GamePadButtons.Up) != 0)
                    {
                        float yCenter = YCenter - CollisionRadius * UpperCollisionMultiplier;
                        if (!IsCollision((int)(XCenter), (int)(yCenter)))
                        {
                            Velocity.Y = -Speed;
                        }
                    }
                    else if ((GamePad.GetData(0).Buttons & GamePadButtons.Down) != 0)
                    {
                        float yCenter = YCenter + CollisionRadius * UpperCollisionMultiplier;
                        if (!IsCollision((int)(XCenter), (int)(yCenter)))
                        {
                            Velocity.Y = Speed;
                        }
                    }

                    // The sticks are read only when the d-pad gave no usable movement, and this
                    // includes a d-pad press that was blocked by a wall.
                    if (Velocity == Vector2.Zero) // not using d-pad
                    {
                        // Use the left analog stick
                        float analogX = GamePad.GetData(0).AnalogLeftX;
                        float analogY = GamePad.GetData(0).AnalogLeftY;

                        // As with the d-pad, each direction is checked separately against the
                        // collision map, so the user is protected from collisions.
                        Velocity = CheckForAnalogInput(analogX, analogY, Speed, UpperCollisionMultiplier);
                        if (Velocity == Vector2.Zero) // Use the right analog stick
                        {
                            analogX = GamePad.GetData(0).AnalogRightX;
                            analogY = GamePad.GetData(0).AnalogRightY;

                            Velocity = CheckForAnalogInput(analogX, analogY, Speed, UpperCollisionMultiplier);
                        }
                    }

                    // If the hero has collectible then the user can release the object. 
                    // L or R will drop the object.
                    if (CurrentHeldObject != null)
                    {
                        if ((GamePad.GetData(0).Buttons & (GamePadButtons.L | GamePadButtons.R)) != 0)
                        {
                            OnDropObjectEvent();
                        }
                    }
                }
                CurrentVelocity = Velocity;
                // The position moves without any check on delta size; only the cell one collision
                // radius ahead was tested.
                CurrentPosition = new Vector2(CurrentPosition.X + Velocity.X, CurrentPosition.Y + Velocity.Y);
                if (Velocity == Vector2.Zero)
                {
                    // When standing still the base update runs so the wait animation keeps
                    // playing.
                    ForceAnimationUpdate = true;
                    base.UpdatePosition(gameTime);
                }
            }
        }

        /// <summary>
        /// Each axis is tested on its own against the collision map, and the speed is scaled by the
        /// stick deflection, so a stick at half travel moves at half speed.
        /// </summary>
        protected Vector2 CheckForAnalogInput(float analogX, float analogY, float maxSpeed, float yFactor)
        {
            Vector2 Velocity = Vector2.Zero;
            float x, y;
            if (analogX < 0)
            {
                x = XCenter - CollisionRadius;
                if (!IsCollision((int)(x), (int)(YCenter)))
                {
                    Velocity.X = maxSpeed * analogX;
                }
            }
            else if (analogX > 0)
            {
                x = XCenter + CollisionRadius;
                if (!IsCollision((int)(x), (int)(YCenter)))
                {
                    Velocity.X = maxSpeed * analogX;
                }
            }
            if (analogY < 0)
            {
                y = YCenter - CollisionRadius * yFactor;
                if (!IsCollision((int)(XCenter), (int)(y)))
                {
                    Velocity.Y = maxSpeed * analogY;
                }
            }
            else if (analogY > 0)
            {
                y = YCenter + CollisionRadius * yFactor;
                if (!IsCollision((int)(XCenter), (int)(y)))
                {
                    Velocity.Y = maxSpeed * analogY;
                }
            }
            return Velocity;
        }

        public void SetCollisionMap(bool[,] collisionMap)
        {
            _collisionMap = collisionMap;
        }

        public void SetCollisionMapEntry(float x, float y, bool collision)
        {
            _collisionMap[(int)x,(int)y] = collision;
        }

        /// <summary>
        /// Anything outside the 15 by 10 cell grid (x 0 to 14, y 0 to 9) counts as a wall, so the
        /// map is never indexed out of range.
        /// </summary>
        private bool IsCollision(int x, int y)
        {
            if (x < 0 || x > 14) return true;
            if (y < 0 || y > 9) return true;
            return _collisionMap[x, y];
        }

        /// <summary>
        /// Updates the collision tint of the hero and then the animation displayed to the user.
        /// </summary>
        /// <param name="gameTime">Time delta since the last time this method was invoked.</param>
        protected override void UpdateAnimation(float gameTime)
        {
            UpdateCollisionCounter();
            base.UpdateAnimation(gameTime);
        }

        /// <summary>
        /// Leaves a single waypoint at the current position and resets the index and waiting state.
        /// The flag is not read.
        /// </summary>
        private void ResetPathInternal(bool resetOffByOne)
        {
            this.ActorPathInfo.WayPoints.Clear();

            // Add the default action; however, the action will be determined by the update engine (AWayPoint).
            this.ActorPathInfo.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(X, Y, 0, ActorAction.DirectionOfTravel.UP, null));
            CurrentWaypointIndex = 0;
            // Default action dictates the current action lock.
            LastAction = DefaultAction;
            ResetWait();
        }

        /// <summary>
        /// Clears all the old waypoints and provides a single waypoint. 
        /// The hero is locked into the center of the path segment, so this 
        /// method is called immediately after HitWaypoint.
        /// </summary>
        public void ResetPath()
        {
            ResetPathInternal(true);
        }

		/// <summary>
		/// This method will be called when the hero is locked to the waypoint.
        /// It preserves the CurrentWayPoint by preventing it from exceeding the 
        /// bounds of the List array (see ResetPathInternal(), which clears the path).
        /// Only called by Actor.UpdateLocation().
		/// </summary>
		protected override void ResetWayPointIndexAtWaypointLimit()
        {
            // Keeps the index on the last valid waypoint when it has moved past the end of a path
            // that was cut down.
            if (CurrentWaypointIndex == this.ActorPathInfo.WayPoints.Count)
            {
                // Reset CurrentWaypoint at the lower limits after ResetPathInternal().
                CurrentWaypointIndex = this.ActorPathInfo.WayPoints.Count - 1;
            }
        }
        
        /// <summary>
        /// Clears the path up to but not including the current waypoint index. The hero
        /// is locked into the center of the path segment, so this method is called immediately 
        /// after HitWaypoint.
        /// </summary>
        private void ClearPathUpToCurrentIndex()
        {
            List<ActorWayPoint> future = new List<ActorWayPoint>();
            // Waypoints after the current index are kept; count is 0 when the current waypoint is
            // the last one.
            int from = CurrentWaypointIndex + 1;
            int count = this.ActorPathInfo.WayPoints.Count - from;
            future.AddRange(this.ActorPathInfo.WayPoints.GetRange(from, count));
            if (future.Count > 0)
            {
                // The first kept waypoint must not wait, or the hero would pause before going on.
                future[0].WaitTicks = 0;
            }

            ResetPathInternal(future.Count > 0);

            this.ActorPathInfo.WayPoints.AddRange(future);
        }

        public void ConsumeNewPath(Queue<Vector2> PathPoints, float xOffset, float yOffset, bool deleteCurrentPath)
        {
            // Stops the old final waypoint from waiting so the hero goes straight on into the
            // appended points.
            if (deleteCurrentPath) ClearPathUpToCurrentIndex();
            if (PathPoints.Count > 0 && this.ActorPathInfo.WayPoints.Count > 0)
            {
                this.ActorPathInfo.WayPoints[this.ActorPathInfo.WayPoints.Count - 1].WaitTicks = 0;
            }
            while (PathPoints.Count > 0)
            {
                // Only the final appended waypoint gets wait ticks -1; every other one gets 0.
                Vector2 point = PathPoints.Dequeue();
                // The actor definition's XCenter and YCenter are the offset from the
                // upper left corner of the collision rectangle to the point.
                // What we want to do is move this point to the corner.
                this.ActorPathInfo.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(
                    point.X - this.ActorPathInfo.ActorDefinition.XCenter,
                    point.Y - this.ActorPathInfo.ActorDefinition.YCenter,
                    PathPoints.Count == 0 ? -1 : 0,
                    ActorAction.DirectionOfTravel.NONE, null));
            }
        }

        public bool WaitingForPlayerAction
        {
            get
            {
                return _waitingForPlayerAction;
            }
            set
            {
                _waitingForPlayerAction = value;
            }
        }

        /// <summary>
        /// When path call is deleted under the Hero, the Hero is left
        /// waiting (currently hijacking the priorLocation waypoint used
        /// by the ghost).  This flag is true when Hero has deleted the
        /// current path and is waiting (not going anywhere due to the loss
        /// of the path and not due to having reached the resting state due
        /// to user interaction) for a new path to be created by the user.
        /// </summary>
        public bool IsWaiting
        {
            get
            {
                // we check for true waiting and false when wait, otherwise, the
                // Grim Reaper will see default and think the hero has reached its end point
                return this.GetCurrentAction().Animation == ActorAction.AnimationType.Wait;
            }
        }

        /// <summary>
        /// This is set true when the Hero had previously deleted his path and takes
        /// up the pathless wait state.  Then, CreateNewPathPointQueue is called,
        /// which gives the Hero a path to be consumed.  This path points reference
        /// waypoints listed following the CurrentWayPoint in the list.
        /// 
        /// Consequently, CurrentWaypoint must be less than the final waypoint index.
        /// </summary>
        public bool HasPathToFollow
        {
            get
            {
                // True only when at least one waypoint lies after the current index.
                return this.CurrentWaypointIndex < this.ActorPathInfo.WayPoints.Count - 1;
            }
        }

        public float UpperCollisionRadius
        {
            get 
            {
                return _upperCollisionRadius;
            }
        }
        
        public float UpperYCenter
        {
            get
            {
                // The Y offset is scaled by the animation's scale multiplier, so a 0.25 offset at
                // scale 2 lands 0.5 below Y.
                return Y + _upperYCenter * CurrentAnimation.ScaleMultiplier;
            }
        }

        protected override void ResetWait()
        {
            base.ResetWait();

            // We must set wait ticks to zero in order to prevent the wait time on 
            // the current set of waypoints from taking precedence over the new positions.
            if (this.ActorPathInfo.WayPoints.Count > 0)
            {
                // Assumes CurrentWaypointIndex lies inside the list whenever the list is not
                // empty.
                this.ActorPathInfo.WayPoints[CurrentWaypointIndex].WaitTicks = 0;
            }
        }

		/// <summary>
		/// This method is invoked by the Grim Reaper after he has piled up ActorWayPoint instances 
        /// to cover the path between the current hero location and the direction of the Grim Reaper.
		/// </summary>
		public void EnsureIsMoving()
        {
            ResetWait();
        }

        public override CollisionResult NotifyCollisionWith(Actor other, int collisionCheckSequenceNumber)
        {
            // Checks are tried in order and the first match wins: baddie, trap, trinket, key,
            // projectile, portcullis, then collectable.
            CollisionResult result = base.NotifyCollisionWith(other, collisionCheckSequenceNumber);

            // Check for baddie collision
            if (other.ActorPathInfo.ActorClass == "baddie" &&
                (other.LastAction.Animation != ActorAction.AnimationType.Dazzled &&
                    other.LastAction.Animation != ActorAction.AnimationType.StartDazzled &&
                    other.LastAction.Animation != ActorAction.AnimationType.FinishDazzled &&
                    other.LastAction.Animation != ActorAction.AnimationType.BurrowDown &&
                    other.LastAction.Animation != ActorAction.AnimationType.BurrowUp
                    ))
            {
                // Dazzled or burrowing baddies do no harm. A Grim Reaper only fails the level
                // while IsDeadly is true.
                result = (other is GrimReaper) && !((GrimReaper)other).IsDeadly ? CollisionResult.None : CollisionResult.Fail;
            }

            // Check for trap collision
            else if (other.ActorPathInfo.ActorClass == "trap" && other.LastAction.Animation == ActorAction.AnimationType.Opened)
            {
				result = CollisionResult.Fail;
            }
            else if (other.ActorPathInfo.ActorClass == "trinket")
            {
                Trinket trinket = other as Trinket;
                trinket.SetCollected();
                AddTrinket(trinket);
                InGameScene currentScene = Director.Instance.CurrentScene as InGameScene;
                string message = trinket.TrinketValue.ToString();
                // Changes map units to screen pixels at 64 per unit, with Y flipped because screen
                // Y grows upward.
                currentScene.SpawnGoldText(message,
                    new Vector2(Global.XOffset + trinket.XCenter * Global.Scale * 64, Global.Height - trinket.YCenter * Global.Scale * 64));
            }
            else if (other.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.key)
            {
                Key key = other as Key;
                key.SetCollected();
                KeyCollected = true;
            }
            else if (other.ActorPathInfo.ActorClass == "projectile")
            {
                // Removing before adding keeps exactly one handler on a projectile that touches
                // the hero again, so its score is reported once when it dies.
                other.IsDeadEvent -= HandleCollidingProjectileIsDeadEvent;
                other.IsDeadEvent += HandleCollidingProjectileIsDeadEvent;
                _projectileCollisionOccurredCounter = _projectileCollisionOccurredCounterMax;

                if (_lastCollisionWithProjectile != other)
                {
                    _lastCollisionWithProjectile = other;

                    _heartCount--;
                    // Only reaching exactly zero defers the failure until the animation ends;
                    // further hits from other projectiles only take the count below zero.
                    if (_heartCount == 0)
                    {
                        result = CollisionResult.FailedDeferUntilAnimationEnds;
                    }
                }
            }
            else if (other.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.portcullis && other.LastAction.Animation == ActorAction.AnimationType.Opened)
            {
                result = CollisionResult.Won;
            }
            // Only check for pickup when trying to collect item
            else if (other.ActorPathInfo.ActorClass == "collectable" && other.LastAction.Animation == ActorAction.AnimationType.Default)
            {
                int lastCollisionCheckSeqNumber;
                // Touches fewer than 10 sequence numbers after the last one are taken as the same
                // touch. This also stops an object that was just dropped from being picked up
                // again at once.
                bool duplicateCollisionCheck = _lastCollisionWithCollectable.TryGetValue(other, out lastCollisionCheckSeqNumber) && (collisionCheckSequenceNumber - lastCollisionCheckSeqNumber < 10);
                if (!duplicateCollisionCheck)
                {
                    // Anything already held is dropped where the new item lies, so the two objects
                    // swap places.
                    DropObjectAt(other.CurrentPosition, collisionCheckSequenceNumber);
                    CurrentHeldObject = other as CollectableObject;
                    CurrentHeldObject.LastAction = new ActorAction(ActorAction.AnimationType.Collected, ActorAction.DirectionOfTravel.NONE);
                    // Put the collectable object off screen.
                    CurrentHeldObject.CurrentPosition = new Vector2(float.MinValue,float.MinValue);
                    result = CollisionResult.Collect;
                }
                // Recorded even when the check was a duplicate, so a lasting touch keeps pushing
                // the window forward.
                _lastCollisionWithCollectable[other] = collisionCheckSequenceNumber;
            }

            return result;
        }

        private void HandleCollidingProjectileIsDeadEvent(Actor actor)
        {
            if (actor is Projectile)
            {
                Projectile projectile = actor as Projectile;
                OnScoreEvent(projectile.PointsValue);
            }
        }

		/// <summary>
		/// Drops the object at the designated position. The object must not be positioned beyond the current CollisionRectangle.
		/// </summary>
		/// <param name="Position">New position of the object.</param>
        /// <param name="CollisionCheckSequenceNumber">See Level.CollisionCheckSequence.</param>
		public void DropObjectAt(Vector2 Position, int CollisionCheckSequenceNumber)
        {
            // Make sure there is something to drop
            if (CurrentHeldObject != null)
            {
                LastHeldObject = CurrentHeldObject;
                LastHeldObject.CurrentPosition = Position;
                LastHeldObject.LastAction = new ActorAction(ActorAction.AnimationType.Default, ActorAction.DirectionOfTravel.NONE);

                _lastCollisionWithCollectable[LastHeldObject] = CollisionCheckSequenceNumber;
                CurrentHeldObject = null;                
            }
        }

		/// <summary>
		/// Gets the CollectableObject that the hero is holding. This will be the last item to
        /// succesfully collide with, but the hero must still be colliding with the object.
		/// </summary>
        /// <value>The collectable object that the hero is holding.</value>
        public CollectableObject CurrentHeldObject { get; private set; }

		/// <summary>
		/// Gets the last CollectableObject that the hero had held. "Last" collected. When the hero loses
        /// this object, the hero must be able to recollect it.
		/// </summary>
        /// <value>The last collectable object that the hero carried.</value>
        public CollectableObject LastHeldObject { get; private set; }        

        /// <summary>
        /// This method gets the current animation; if stopped, we want to
        /// not only set the animation LastAction = wait, but also set 
        /// the direction of travel that reflects end of travel.
        /// </summary>
        /// <returns>The current action.</returns>
        protected override ActorAction GetCurrentAction()
        {
            // Stopped circumstances
            if (CurrentVelocity.X == 0 && CurrentVelocity.Y == 0)
            {
                // When the hero stands still the current action becomes Wait facing UP. IsWaiting
                // reads this, and it only changes when it is not Wait already.
                if (LastAction.Animation != ActorAction.AnimationType.Wait)
                {
                    LastAction.Animation = ActorAction.AnimationType.Wait;
                    LastAction.Direction = ActorAction.DirectionOfTravel.UP;
                }
            }

            return base.GetCurrentAction();
        }

        /// <summary>
        /// Clear the path, stop motion, and wait until analog or other user input is entered.
        /// </summary>
        public void StopAndWait(bool ClearPath)
        {
            // Relies on SnapshotPosition having been called before; otherwise the position goes
            // back to the zero vector.
            CurrentPosition = _snapshotPosition;
            CurrentVelocity = Vector2.Zero;
            LastAction = DefaultAction;
            // A pad-driven hero has no path: it only steps back and stops, and the pad moves it on.
            if (this.ActorPathInfo.WayPoints.Count == 0) return;

            List<ActorWayPoint> future = null;
            int pathLength = 0;
            if (!ClearPath)
            {
                future = new List<ActorWayPoint>();
                int from = CurrentWaypointIndex + 1;
                int count = this.ActorPathInfo.WayPoints.Count - from;
                future.AddRange(this.ActorPathInfo.WayPoints.GetRange(from, count));
                pathLength = future.Count;
                _waitingForPlayerAction = true;
            }
            this.ActorPathInfo.WayPoints.Clear();

            this.ActorPathInfo.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(
                _snapshotPosition.X, _snapshotPosition.Y, 
                pathLength == 0 ? 0 : -1, 
                ActorAction.DirectionOfTravel.NONE, null));
            CurrentWaypointIndex = 0;

            if (pathLength > 0)
            {
                this.ActorPathInfo.WayPoints.AddRange(future);
            }
        }

        private void UpdateCollisionCounter()
        {
            if (_projectileCollisionOccurredCounter > 0)
            {
                if (_projectileCollisionOccurredCounter == _projectileCollisionOccurredCounterMax)
                {
                    this.ActorPathInfo.HasSpecificTint = true;
                    ActorSprite.Color = Colors.Red;
                }
                // The tint is set only on the first tick after a hit, when the counter still
                // equals its maximum.
                _projectileCollisionOccurredCounter--;
            }

            // remains red one tick shorter than a one-fourth a second
            if (_projectileCollisionOccurredCounter == 1)
            {
                this.ActorPathInfo.HasSpecificTint = false;
                _projectileCollisionOccurredCounter = 0;
                _lastCollisionWithProjectile = null;
                ActorSprite.Color = Colors.White;
            }
        }

		/// <summary>
		/// Takes a snapshot of the position so that the snapshot can be used to restore the 
        /// position of the actor.
		/// </summary>
        public void SnapshotPosition()
        {
            _snapshotPosition = CurrentPosition;
        }

        Vector2 _snapshotPosition;

        public delegate void ScoreEventHandler(int Score);
        public event ScoreEventHandler ScoreEvent;

        public delegate void DropObjectEventHandler();
        public event DropObjectEventHandler DropObjectEvent;
        
        protected virtual void OnScoreEvent(int Score)
        {
            ScoreEventHandler handler = ScoreEvent;
            if (handler != null)
            {
                handler(Score);
            }
        }

        protected virtual void OnDropObjectEvent()
        {
            DropObjectEventHandler handler = DropObjectEvent;
            if (handler != null)
            {
                handler();
            }
        }

        public void SetPoisoned()
        {
            // This counts updates, not seconds; see the countdown in UpdatePosition.
            _poisonCount = 300;
        }
    }
}
