/*
 * A sentient baddie that stops to throw when the hero stands in a clear straight line ahead of it
 * within its visual range. Each throw spends one unit of ammunition, shows a message overlay and
 * spawns a projectile actor. GetCurrentAction decides on the throw. UpdatePosition freezes the
 * thrower where it threw and records the throw time. UpdateAnimation ends the reload after
 * ReloadTimeInSeconds and restores the interrupted action when the Throw animation's last frame
 * shows. Dazzled, reloading and out-of-ammunition baddies fall back to the base sentient
 * behaviour.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    /// <summary>
    /// A type of AI baddie this baddie will pause its current state to throw projectiles at the hero.
    /// This AI throwing aggression is triggered by coming into the throwers visual range.
    /// </summary>
    public class ProjectileThrowingBaddie : SentientBaddie
    {
        /// <summary>
        /// Copy of the action in progress when a throw starts; UpdateAnimation puts it back once
        /// the Throw animation ends.
        /// </summary>
        private ActorAction _interruptedAction;
        private Vector2 _throwingPosition;
        /// <summary>
        /// Running game time at which the current throw was first seen by UpdatePosition; null when
        /// no reload is being timed.
        /// </summary>
        private float? _lastThrowTime;
        private bool _isReloading;
        private ActorDefinitionInfo.ActorTypeEnum _projectileType;
        private string _messageText;
        /// <summary>
        /// Sum of every gameTime passed to UpdatePosition; throw and reload times are measured as
        /// differences against it, and ResetActor leaves it running.
        /// </summary>
        private float _currentGameTime;
        
        protected int VisualRange { get; set; }
        protected float ReloadTimeInSeconds { get; set; }
        protected int AmmunitionCount { get; set; }

        private bool _isThrowing = false;




        #region Constructor and Initializer

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Level">The level this actor belongs to.</param>
        /// <param name="PathInfo">The path and definition information for this actor.</param>
        protected internal ProjectileThrowingBaddie(LevelInfo Level, ActorPathInfo PathInfo) :
            base(Level, PathInfo)
        {

#region ActorDefinition specific tag processing

            // With the defaults of zero ammunition and zero range, GetCurrentAction always falls
            // back to the base action, so the baddie never throws.
            AmmunitionCount = Convert.ToInt32(PathInfo.ActorDefinition.GetTagValue("ammunitionCount", "0"));

            VisualRange = Convert.ToInt32(PathInfo.ActorDefinition.GetTagValue("visualRange", "0"));

            // The very large default means that, without a reloadTime tag, a baddie effectively
            // never throws a second time.
            ReloadTimeInSeconds = ConversionHelper.ToSingleSafe(PathInfo.ActorDefinition.GetTagValue("reloadTime", "99999"));

            _messageText = PathInfo.ActorDefinition.GetTagValue("throwMessage", "!?!");

            // Enum.Parse throws when the tag names no member of ActorTypeEnum; the default is axe.
            _projectileType = (ActorDefinitionInfo.ActorTypeEnum)Enum.Parse(typeof(ActorDefinitionInfo.ActorTypeEnum), PathInfo.ActorDefinition.GetTagValue("projectileType", "axe"));
#endregion
        }

#endregion

        public override void ResetActor()
        {
            base.ResetActor();
            // Restores the tag-defined ammunition, range and reload time, so throws spent before a
            // reset are given back; the projectile type and message are not re-read.
            AmmunitionCount = Convert.ToInt32(this.ActorPathInfo.ActorDefinition.GetTagValue("ammunitionCount", "0"));

            VisualRange = Convert.ToInt32(this.ActorPathInfo.ActorDefinition.GetTagValue("visualRange", "0"));

            ReloadTimeInSeconds = ConversionHelper.ToSingleSafe(this.ActorPathInfo.ActorDefinition.GetTagValue("reloadTime", "99999"));

            _isThrowing = false;
            _lastThrowTime = null;
            _isReloading = false;
        }

        public override bool NeedsSpawnObserver { get { return true; } }
        public override bool NeedsMessageOverlayObserver { get { return true; } }

        protected override ActorAction GetCurrentAction()
        {
            // a dazzled baddie does not throw
            if (IsDazzled)
            {
                return base.GetCurrentAction();
            }

            // keep throwing if currently throwing
            if (_isThrowing)
                return LastAction;

            // If already reloading, then get the typical sentient action
            if (_isReloading)
                return base.GetCurrentAction();


            // if not set up to throw, out of ammunition or hero out of range then gets the typical sentient action
            if (VisualRange == 0 || AmmunitionCount == 0 || !VectorHelper.DistanceBetweenTwoPointsIsAtOrBelowLimit(XCenter, YCenter, Hero.XCenter, Hero.YCenter, VisualRange))
                return base.GetCurrentAction();

            // a throw line is identified from the thrower to the hero (and determines visual range)
            int throwEndPoint = 1;
            // Walks tile by tile from the rounded position in the facing direction, stopping at
            // the level edge or at the first tile whose collision map entry is false. Example:
            // facing RIGHT with two passable tiles and then a false one, throwEndPoint goes 1, 2,
            // then 3.
            var collisionMap = Actor.TileCollisionMap;
            int x = (int)System.Math.Round(X);
            int y = (int)System.Math.Round(Y);
            // Only the four straight directions form a line; any other buffered direction ends the
            // scan at once and leaves throwConditions false below.
            ActorAction.DirectionOfTravel direction = DirectionBuffer.GetDirection();
            for (int i = 0; i <= VisualRange; i++)
            {
                bool isStraightLine = true;
                switch (direction)
                {
                    case ActorAction.DirectionOfTravel.UP: 
                            y++;
                            break;
                    case ActorAction.DirectionOfTravel.DOWN: 
                            y--;
                            break;
                    case ActorAction.DirectionOfTravel.LEFT: 
                            x--;
                            break;
                    case ActorAction.DirectionOfTravel.RIGHT: 
                            x++;
                            break;
                    default:
                            isStraightLine = false;
                            break;
                }
                if (!isStraightLine)
                    break;

                // Keeps x and y inside the level before the collision map is indexed with them.
                if (x < 0 || x >= Level.OwningLevelSet.LevelWidth || y < 0 || y >= Level.OwningLevelSet.LevelHeight)
                    break;

                if (!collisionMap[x,y])
                {
                    ++throwEndPoint;
                    break;
                }

                throwEndPoint = i + 1;
            }

            bool throwConditions = false;
            // check to see if Hero is actually within throw line
            float heroToThrowerDistance = 0.0f;
            // The hero must be strictly ahead on the facing axis, no farther than throwEndPoint,
            // and within one unit of the thrower's centre on the other axis. Example: facing LEFT,
            // thrower centred at (10, 5), hero at (7, 5.5): distance 3, offset 0.5, so a throw
            // fires if throwEndPoint is at least 3.
            float delta = 1.0f;
            switch (direction)
            {
                case ActorAction.DirectionOfTravel.UP: 
                        heroToThrowerDistance = Hero.YCenter - YCenter;
                        throwConditions = heroToThrowerDistance > 0.0f && heroToThrowerDistance <= throwEndPoint &&  System.Math.Abs(Hero.XCenter - XCenter) <= delta;
                        break;
                case ActorAction.DirectionOfTravel.DOWN:
                        heroToThrowerDistance = YCenter - Hero.YCenter;
                        throwConditions = heroToThrowerDistance > 0.0f && heroToThrowerDistance <= throwEndPoint && System.Math.Abs(Hero.XCenter - XCenter) <= delta;
                        break;
                case ActorAction.DirectionOfTravel.LEFT:
                        heroToThrowerDistance = XCenter - Hero.XCenter;
                        throwConditions = heroToThrowerDistance > 0.0f && heroToThrowerDistance <= throwEndPoint && System.Math.Abs(Hero.YCenter - YCenter) <= delta;
                        break;
                case ActorAction.DirectionOfTravel.RIGHT:
                        heroToThrowerDistance = Hero.XCenter - XCenter;
                        throwConditions = heroToThrowerDistance > 0.0f && heroToThrowerDistance <= throwEndPoint && System.Math.Abs(Hero.YCenter - YCenter) <= delta;
                        break;
                default: break;
            
            }

            // otherwise is in a throw line and is ready to throw
            ActorAction throwingAction;
            if (throwConditions)
            {
                // One throw spends one unit of ammunition and starts the throwing and reloading
                // states together; the copied LastAction is what UpdateAnimation restores later.
                --AmmunitionCount;
                _interruptedAction = new ActorAction(LastAction);
                throwingAction = new ActorAction(ActorAction.AnimationType.Throw, direction);
                _throwingPosition = CurrentPosition;
                _isThrowing = true;
                _isReloading = true;
                
                var r = ConversionHelper.FloatImageColor(0.87f, 0.0f, 0.50f, 1.0f);
                var b = ConversionHelper.FloatImageColor(0.0f, 0.0f, 1.0f, 0.0f);
                OnMessageOverlayEvent(this, _messageText, ref r, ref b);
                // The projectile is spawned in the same call that picks the Throw action, so it
                // appears when the throw begins rather than when the animation ends.
                LaunchProjectile(direction);
            }
            else
            {
                throwingAction = base.GetCurrentAction();
            }

            return throwingAction;
        }



        /// <summary>
        /// Builds a transient two-waypoint path for the projectile. It starts centred horizontally
        /// on the thrower at the thrower's Y and ends one unit past the level edge in the throw
        /// direction. It then asks observers to spawn the projectile.
        /// </summary>
        private void LaunchProjectile(ActorAction.DirectionOfTravel direction)
        {
            ActorDefinitionInfo defInfo = Level.OwningLevelSet.ActorDefinitions[_projectileType];
            ActorPathInfo projectileInitialPath = ActorPathInfo.MakeActorPathInfo(defInfo);
            projectileInitialPath.IsTransient = true;

            // Example: a thrower with XCenter 6 and a projectile definition 1 wide gives startingX
            // 5.5.
            float startingX = XCenter - (defInfo.Width / 2f);
            float startingY = Y;
            projectileInitialPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(startingX, startingY, 0, direction, null));
            
            float endingX = startingX;
            float endingY = startingY;
            switch(direction)
            {
                // Ending one unit beyond the level lets the path run off the map; for a
                // non-straight direction both waypoints are the same point.
                case ActorAction.DirectionOfTravel.UP: endingY = Level.OwningLevelSet.LevelHeight + 1; break;
                case ActorAction.DirectionOfTravel.DOWN: endingY = -1; break;
                case ActorAction.DirectionOfTravel.LEFT: endingX = -1; break;
                case ActorAction.DirectionOfTravel.RIGHT: endingX = Level.OwningLevelSet.LevelWidth + 1; break;
                default: break;
            }

            projectileInitialPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(endingX, endingY, 0, direction, null));
            OnSpawnEvent(this, projectileInitialPath);
        }

        protected override void UpdatePosition(float gameTime)
        {
            // game needs time for some of this...
            _currentGameTime += gameTime;

            // The base moves the thrower first; while throwing, the velocity is zeroed and the
            // position is snapped back to where the throw began, which undoes that move.
            base.UpdatePosition(gameTime);
            if (_isThrowing)
            {
                // The reload clock starts from the first position update after the throw, not from
                // the moment GetCurrentAction fired it.
                if (!_lastThrowTime.HasValue)
                    _lastThrowTime = _currentGameTime;
                CurrentVelocity = Vector2.Zero;
                CurrentPosition = _throwingPosition;
            }
        }

        protected override void UpdateAnimation(float gameTime)
        {
            // if reloading, keep track of reload time
            if (_isReloading)
            {
                // Example: with a 3-second reload and a throw recorded at 10 seconds of running
                // time, reloading lasts until the running total exceeds 13, and the recorded time
                // is then cleared.
                _isReloading = (_currentGameTime - _lastThrowTime <= ReloadTimeInSeconds);
                if (!_isReloading)
                    _lastThrowTime = null;
            }

            // When the Throw animation completes, the interrupted action is resumed
            if (_isThrowing)
            {
                if (CurrentFrameIsLastFrame)
                {
                    _isThrowing = false;
                    // The saved action is restored before the base animation update runs, so that
                    // update already works from the resumed action.
                    LastAction = _interruptedAction;
                }
            }

            base.UpdateAnimation(gameTime);
        }

    }
}
