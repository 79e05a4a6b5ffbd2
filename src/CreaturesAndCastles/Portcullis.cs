/*
 * A gate actor that starts in its default action and, once something else has set its animation to
 * Opening, settles on Opened after the last Opening frame. Nothing in this class starts the
 * opening itself, and the gate never closes again here.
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
    public class Portcullis : Actor
    {
       
        public Portcullis(LevelInfo Level, ActorPathInfo ActorInfo) : 
            base(Level, ActorInfo)
        {
            // initialize as default Locked Action
            LastAction = DefaultAction;
        }

        protected override ActorAction GetCurrentAction()
        {
            if (LastAction.Animation == ActorAction.AnimationType.Opening && CurrentFrameIsLastFrame)
            {
                LastAction.Animation = ActorAction.AnimationType.Opened;
            }

            return LastAction;
        }
    }
}
