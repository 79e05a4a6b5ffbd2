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
    public class Projectile : BaddieBase
    {
        private bool _hasCollided = false;

        public int PointsValue { get; protected set; }


        public Projectile(LevelInfo Level, ActorPathInfo PathInfo) : 
            base(Level, PathInfo)
        {

            // initialize default action    
            LastAction = DefaultAction;


            //-- move in a straight path based on input direction (passed in the definition) --//
            //-- so move at default direction in projectalis constructor --//
            DirectionBuffer = new DirectionalBuffer(0, PathInfo.WayPoints[0].Direction);

            string points = PathInfo.ActorDefinition.GetTagValue("points", "0");
            PointsValue = Convert.ToInt32(points);

        }

        public override bool NeedsDeathObserver { get { return true; } }

        protected override ActorAction GetCurrentAction()
        {
            return base.GetCurrentAction();
        }

        protected override void UpdateAnimation(float gameTime)
        {
            base.UpdateAnimation(gameTime);
        }
        
        /// <summary>
        /// Collision is tested at the leading edge, one radius ahead of the centre in the travel
        /// direction.
        /// </summary>
        protected override void UpdatePosition(float gameTime)
        {
            // the Collision Radius refers to the front of the projectile, depending on the direction
            float checkX = LastAction.Direction == ActorAction.DirectionOfTravel.LEFT ?
                                                 XCenter - CollisionRadius : XCenter + CollisionRadius;
            float checkY = LastAction.Direction == ActorAction.DirectionOfTravel.DOWN ?
                                                YCenter - CollisionRadius : YCenter + CollisionRadius;
            
            // Starting from level bounds, if clips level bounds, then has collided
            if (checkX < 0 || checkX >= Level.OwningLevelSet.LevelWidth || checkY < 0 || checkY >= Level.OwningLevelSet.LevelHeight)
            {
                _hasCollided = true;
            }

            // could have started under a fallen block (e.g. at spawn time) so need to check if in a wall
            if (!_hasCollided && !TileCollisionMap[(int) checkX, (int) checkY])
            {
                _hasCollided = true;
            }

            if (_hasCollided)
            {
                // A collided projectile dies instead of moving, so it never steps into a wall.
                OnIsDead(this);
            } else
                base.UpdatePosition(gameTime);


            
        
        }

        public override CollisionResult NotifyCollisionWith(
                                                             Actor Other,
                                                             int CollisionCheckSequence)
        {
            // if actor is anything other than a baddie, or class or type is not this same class or type, then collide with actor (with limitations)
            if(Other.ActorPathInfo.ActorClass != "baddie" &&
               Other.ActorPathInfo.ActorClass != "collectable" &&
               Other.ActorPathInfo.ActorClass != "trinket" &&
               Other.LastAction.Animation       != ActorAction.AnimationType.Destroyed &&
               Other.ActorPathInfo.ActorType    != ActorPathInfo.ActorType)
            {
                _hasCollided = true;
            }

            return base.NotifyCollisionWith(Other, CollisionCheckSequence);
        }
    }
}
