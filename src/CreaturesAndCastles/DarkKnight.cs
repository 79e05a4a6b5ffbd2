/*
 * Defines a ProjectileThrowingBaddie subtype whose collision handler ignores both arguments and
 * always reports CollisionResult.None.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
    public class DarkKnight : ProjectileThrowingBaddie
    {
        /// <summary>
        /// Hands level and path data unchanged to the base constructor; protected internal
        /// restricts construction to this assembly or derived classes.
        /// </summary>
        protected internal DarkKnight(LevelInfo Level, ActorPathInfo ActorInfo) : base(Level, ActorInfo) { }

        public override CollisionResult NotifyCollisionWith(Actor Other, int CollisionCheckSequence)
        {
            CollisionResult Result = CollisionResult.None;

            return Result;

        }
        
    }
}
