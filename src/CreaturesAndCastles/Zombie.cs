/*
 * Implements a zombie that moves only while it can see the hero straight ahead; otherwise each
 * update undoes the base movement and shows it waiting. CheckLos first tests range, then walks
 * tiles in the facing direction to limit how far it sees. It then checks that the hero lies ahead
 * on that line, and plays a sound each time sight is regained. A zombie created as new keeps
 * chasing once it has seen the hero.
 */
using System;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public class Zombie : SentientBaddie
	{
		private bool _isNew;
		private bool _isSeen;
		
		private int VisualRange {
			get;
			set;
		}
		private bool _soundPlayed = true;
		protected internal Zombie (LevelInfo level, ActorPathInfo actorInfo, bool isNew) : base (level, actorInfo)
		{
			_isNew = isNew;
			// Read from the actor definition's visualRange tag. With the default of 0, CheckLos
			// fails unless the zombie is new and has already seen the hero.
			VisualRange = Convert.ToInt32(actorInfo.ActorDefinition.GetTagValue("visualRange", "0"));
		}
		
		protected override void UpdatePosition(float gameTime) {
			float x = X;
			float y = Y;
			base.UpdatePosition(gameTime);
			
			if(IsDazzled) return;
			
            if(!CheckLos()) {
				// Putting back the position from before the update cancels this frame's movement
				// and arms the sound for the next sighting.
				CurrentPosition = new Vector2(x,y);
				LastAction.Animation = ActorAction.AnimationType.Wait;
				ForceAnimationUpdate = true;
				_soundPlayed = false;
			}
		}
		
		protected bool CheckLos() {			
			if(IsDazzled) {
				return false;
			}
            if(_isNew && _isSeen) return true;
            
			if(VisualRange == 0 || !VectorHelper.DistanceBetweenTwoPointsIsAtOrBelowLimit(this.XCenter, this.YCenter, Actor.Hero.XCenter, Actor.Hero.YCenter, VisualRange)) {
				return false;
			}
			
			int lookAheadDistance = 1;
			bool[,] collisionMap = Actor.TileCollisionMap;
			int tileX = (int)Math.Round(this.X);
			int tileY = (int)Math.Round(this.Y);
			ActorAction.DirectionOfTravel direction = this.DirectionBuffer.GetDirection();
			// Walks up to VisualRange + 1 tiles. With range 3 facing right, two tiles marked true
			// and then one marked false give 1, 2, then 2 + 1 = 3, so the false tile still counts.
			for(int i=0; i<=VisualRange; i++) {
				switch(direction) {
				case ActorAction.DirectionOfTravel.UP:
					tileY++;
					break;
				case ActorAction.DirectionOfTravel.DOWN:
					tileY--;
					break;
				case ActorAction.DirectionOfTravel.LEFT:
					tileX--;
					break;
				case ActorAction.DirectionOfTravel.RIGHT:
					tileX++;
					break;
				}
				if(tileX < 0 || tileX >= Level.OwningLevelSet.LevelWidth || tileY < 0 || tileY >= Level.OwningLevelSet.LevelHeight) {
					break;
				}
				if(!collisionMap[tileX, tileY]) {
					lookAheadDistance++;
					break;
				} else {
					lookAheadDistance = i+1;
				}
			}
			
			bool isInLineAndInRange = false;
			float distance = 0;
			// The hero may be off the zombie's line by up to one unit on the other axis.
			float acceptableVariation = 1;
			// Any direction not listed leaves the result false.
			switch(direction) {
			case ActorAction.DirectionOfTravel.UP:
				distance = Actor.Hero.YCenter-YCenter;
				isInLineAndInRange = distance > 0 && distance <= lookAheadDistance && Math.Abs(Actor.Hero.XCenter-XCenter) <= acceptableVariation;
				break;
			case ActorAction.DirectionOfTravel.DOWN:
				distance = YCenter-Actor.Hero.YCenter;
				isInLineAndInRange = distance > 0 && distance <= lookAheadDistance && Math.Abs(Actor.Hero.XCenter-XCenter) <= acceptableVariation;
				break;
			case ActorAction.DirectionOfTravel.LEFT:
				distance = XCenter-Actor.Hero.XCenter;
				isInLineAndInRange = distance > 0 && distance <= lookAheadDistance && Math.Abs(Actor.Hero.YCenter-YCenter) <= acceptableVariation;
				break;
			case ActorAction.DirectionOfTravel.RIGHT:
				distance = Actor.Hero.XCenter-XCenter;
				isInLineAndInRange = distance > 0 && distance <= lookAheadDistance && Math.Abs(Actor.Hero.YCenter-YCenter) <= acceptableVariation;
				break;
			}
			
			this._isSeen = isInLineAndInRange;
			// Once played, the sound waits until a failed sight check or a reset arms it again.
			if(_isSeen && !_soundPlayed) {
                Vector2 relativePosition = new Vector2(X - Actor.Hero.X, Y - Actor.Hero.Y);
                relativePosition /= Level.OwningLevelSet.LevelWidth;
                AppMain.PlayStereoSound ("zombie", relativePosition, false, true);
				_soundPlayed = true;
			}
			return isInLineAndInRange;
		}
		
		public override void ResetActor ()
		{
			base.ResetActor ();
			_isSeen = false;
			_soundPlayed = false;
		}
	}
}
