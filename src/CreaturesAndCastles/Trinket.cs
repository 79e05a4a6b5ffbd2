/*
 * A collectible carrying a TrinketValue, read from the actor definition's trinketValue tag, or 100
 * if the tag is absent. SetCollected only raises a flag, and the next animation update kills the
 * actor and plays a sound.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles
{
	public class Trinket : Actor
	{
		public Trinket(LevelInfo level, ActorPathInfo actorInfo) : base(level, actorInfo)
		{
			TrinketValue = Convert.ToInt32(actorInfo.ActorDefinition.GetTagValue("trinketValue", "100"));
		}
		public int TrinketValue { get; private set; }

		public override void ResetActor ()
		{
			_collected = false;
			base.ResetActor ();
		}

		bool _collected = false;
		public void SetCollected()
		{
			_collected = true;
		}
		
		public override bool NeedsDeathObserver {
			get {return true;}
		}

		protected override void UpdateAnimation(float gameTime)
		{
			base.UpdateAnimation(gameTime);
			
			// Checked after the base update, and ResetActor clears the flag.
			if(_collected)
			{
				KillMe();
				AppMain.PlayStereoSound("Ching2", Vector2.Zero, false, true);
			}
		}
	}
}
