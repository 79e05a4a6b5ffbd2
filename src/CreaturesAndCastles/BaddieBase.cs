/*
 * Abstract base for enemy entities that keeps the base action and movement logic, then makes each
 * entity's Z follow its vertical center after every position update.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
 
namespace CreaturesAndCastles
{
    public abstract class BaddieBase : Entity
    {
        protected internal BaddieBase(LevelInfo Level, ActorPathInfo PathInfo)
            : base(Level, PathInfo)
    	 {
        }

        protected override ActorAction GetCurrentAction()
        {
            return base.GetCurrentAction();
        }

        protected override void UpdatePosition(float gameTime)
        {
            base.UpdatePosition(gameTime);

            // Set after the base update so Z uses this frame's new vertical center.
            Z = YCenter;
        }

    }
}
