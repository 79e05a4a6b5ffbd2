/*
 * A gate actor holding one collision-map cell, cycling Closed, Opening, Opened and Closing. Toggle
 * starts opening or closing, and UpdateAnimation completes each transition when its last frame is
 * reached. The cell is freed only once fully opened and is blocked again as soon as closing
 * starts. If openTime is above zero, the gate closes by itself after that long. Closing is refused
 * while the hero's collision circle overlaps the gate's.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	public class Obelisk : Actor
	{
		public Obelisk (LevelInfo level, ActorPathInfo actorInfo) : base(level, actorInfo)
		{
			_isDecoration = Convert.ToBoolean(actorInfo.GetTagValue("isDecoration", "false"));

			// The cell starts blocked until an opening finishes.
			Hero.SetCollisionMapEntry(X, Y, true);

			int linkId = Convert.ToInt32(actorInfo.GetTagValue("linkId", "0"));
			// A linkId of 0 or less leaves LinkId null.
			if(linkId > 0)
			{
				LinkId = linkId;
			}
			// A value of 0 means the gate never closes by itself.
			_openTime = ConversionHelper.ToSingleSafe(actorInfo.GetTagValue("openTime", "0"));
		}

		private bool _isDecoration = false;
		private float _timeOpen = 0f;
		private float _openTime;

		public int? LinkId { get; private set; }

		public void Toggle()
		{
			ActorAction action = GetCurrentAction();
			if(action.Animation == ActorAction.AnimationType.Closed)
			{
				LastAction.Animation = ActorAction.AnimationType.Opening;
			}
			else if(action.Animation == ActorAction.AnimationType.Opened)
			{
				if(CanClose())
					LastAction.Animation = ActorAction.AnimationType.Closing;
			}
			// Marks the cell blocked unless the gate stays opened because the hero stands in it;
			// an opening gate frees it only once the Opening animation reaches its last frame.
			if(LastAction.Animation != ActorAction.AnimationType.Opened)
				Hero.SetCollisionMapEntry(X, Y, true);
		}

		protected override void UpdateAnimation (float gameTime)
		{
			ActorAction action = GetCurrentAction();

			if(action.Animation == ActorAction.AnimationType.Closing && CurrentFrameIsLastFrame)
			{
				LastAction.Animation = ActorAction.AnimationType.Closed;
				ForceAnimationUpdate = true;
				Hero.SetCollisionMapEntry(X, Y, true);
			}
			else if(action.Animation == ActorAction.AnimationType.Opening && CurrentFrameIsLastFrame)
			{
				LastAction.Animation = ActorAction.AnimationType.Opened;
				ForceAnimationUpdate = true;
				_timeOpen = 0f;
				Hero.SetCollisionMapEntry(X, Y, false);
			}
			else if(action.Animation == ActorAction.AnimationType.Opened && _openTime > 0)
			{
				_timeOpen += gameTime;
				// Example: with openTime 3, the gate starts closing once 3 seconds of gameTime
				// have built up; if the hero overlaps it, the check repeats on each later update.
				if(_timeOpen >= _openTime && CanClose())
				{
					LastAction.Animation = ActorAction.AnimationType.Closing;
					ForceAnimationUpdate = true;
					Hero.SetCollisionMapEntry(X, Y, true);
				}
			}

			base.UpdateAnimation (gameTime);
		}

		private bool CanClose()
		{
			return !VectorHelper.AreCirclesColliding(Hero.X, Hero.Y, Hero.CollisionRadius, X, Y, CollisionRadius);
		}
	}
}
