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
    public class CrackedWall : Actor
    {


        public CrackedWall(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            // initialize as default Locked Action
            LastAction = DefaultAction;

            // Marks the wall's tile as blocking in the shared collision map, so projectiles and
            // throw lines stop here.
            Hero.SetCollisionMapEntry(X, Y, true);
            
        }

        public override void ResetActor()
        {
            // Restores the blocking tile, since a destroyed wall cleared it.
            Hero.SetCollisionMapEntry(X, Y, true);
            base.ResetActor();
        }

        public override CollisionResult NotifyCollisionWith(
                                                             Actor Other,
                                                             int CollisionCheckSequence)
        {
            CollisionResult result = base.NotifyCollisionWith(Other, CollisionCheckSequence);
            // The Wall isn't a real wall. In its Cracked state, the Wall stops the Hero's movement
            // Once the Wall is destroyed, then the Hero can pass all the way through it
            // An explosion blows the Cracked Wall open, to reveal another passage
            if (LastAction.Animation == ActorAction.AnimationType.Cracked && Other.ActorPathInfo.ActorClass == "hero")
            {
                result = CollisionResult.Stop;
            } else if (Other.ActorPathInfo.ActorType == ActorDefinitionInfo.ActorTypeEnum.explosion)
            {
                LastAction.Animation = ActorAction.AnimationType.Destroyed;
                Hero.SetCollisionMapEntry(X, Y, false);
            }   
            return result;
        }
    }
}
