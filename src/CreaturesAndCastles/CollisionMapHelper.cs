using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	public static class CollisionMapHelper
	{
		/// <summary>
		/// Symmetric test: swapping the two actors gives the same answer, since each circle/rect
		/// order has its own branch below.
		/// </summary>
		public static bool CheckActorsForCollision(Actor actor, Actor actorToCheck)
		{
			//if either of them are hidden, then we wont bother checking
			if (actor.Hidden || actorToCheck.Hidden)
				return false;
			
			//don't check against itself
			if (actor == actorToCheck)
				return false;
			
			//if at least one of them dont have a collision type, then we wont check
			if (actor.CollisionType == Actor.CollisionTypes.None || actorToCheck.CollisionType == Actor.CollisionTypes.None)
				return false;
			
			// Stays false when no branch below matches, which is only possible if a collision type
			// other than None, Circular or Rectangular exists.
			bool checkResult = false;
			
			//if both of them are circles, do a simple distance check
			if (actor.CollisionType == Actor.CollisionTypes.Circular && 
			    actorToCheck.CollisionType == Actor.CollisionTypes.Circular)
			{
				checkResult = VectorHelper.AreCirclesColliding(actor.XCenter, actor.YCenter, actor.CollisionRadius,
					actorToCheck.XCenter, actorToCheck.YCenter, actorToCheck.CollisionRadius);
			}
			else
			{
				//one is a rectangle, now we need to find the actual rect of the rectangular actor
				//and check our circle intersects with it
				
				if (actor.CollisionType == Actor.CollisionTypes.Circular && 
				    actorToCheck.CollisionType == Actor.CollisionTypes.Rectangular)
				{
					float rectWidth, rectHeight, rectX, rectY;
					
					rectWidth = actorToCheck.CollisionWidth;
					rectHeight = actorToCheck.CollisionHeight;
					// A centered axis starts half the width before the center, so width 32 at
					// XCenter 100 starts at 84; otherwise X is taken as the left edge.
					rectX = actorToCheck.CollisionWidthCentered ? actorToCheck.XCenter - rectWidth/2 : actorToCheck.X;
					rectY = actorToCheck.CollisionHeightCentered ? actorToCheck.YCenter - rectHeight/2 : actorToCheck.Y;
					
					checkResult = VectorHelper.AreCircleAndRectColliding(actor.XCenter, actor.YCenter, actor.CollisionRadius, 
					                                                     rectX, rectY, rectWidth, rectHeight);
				}
				else if (actor.CollisionType == Actor.CollisionTypes.Rectangular && 
				         actorToCheck.CollisionType == Actor.CollisionTypes.Circular)
				{
					float rectWidth, rectHeight, rectX, rectY;
					
					rectWidth = actor.CollisionWidth;
					rectHeight = actor.CollisionHeight;
					// Same rectangle build as the branch above, with the roles swapped, so the
					// circle is always passed first.
					rectX = actor.CollisionWidthCentered ? actor.XCenter - rectWidth/2 : actor.X;
					rectY = actor.CollisionHeightCentered ? actor.YCenter - rectHeight/2 : actor.Y;
					
					checkResult = VectorHelper.AreCircleAndRectColliding(actorToCheck.XCenter, actorToCheck.YCenter, actorToCheck.CollisionRadius, 
					                                                     rectX, rectY, rectWidth, rectHeight);
				}
				else if (actor.CollisionType == Actor.CollisionTypes.Rectangular && 
				         actorToCheck.CollisionType == Actor.CollisionTypes.Rectangular)
				{
					//both are rectangles, so just do a rectangle collision check
					float rectWidth, rectHeight, rectX, rectY;
					
					rectWidth = actor.CollisionWidth;
					rectHeight = actor.CollisionHeight;
					rectX = actor.CollisionWidthCentered ? actor.XCenter - rectWidth/2 : actor.X;
					rectY = actor.CollisionHeightCentered ? actor.YCenter - rectHeight/2 : actor.Y;
					
					float rectWidth2, rectHeight2, rectX2, rectY2;
					
					rectWidth2 = actorToCheck.CollisionWidth;
					rectHeight2 = actorToCheck.CollisionHeight;
					rectX2 = actorToCheck.CollisionWidthCentered ? actorToCheck.XCenter - rectWidth2/2 : actorToCheck.X;
					rectY2 = actorToCheck.CollisionHeightCentered ? actorToCheck.YCenter - rectHeight2/2 : actorToCheck.Y;
					
					checkResult = VectorHelper.AreRectanglesColliding(rectX, rectY, rectWidth, rectHeight, 
					                                                  rectX2, rectY2, rectWidth2, rectHeight2);
					                                                     
				}
			}
			
            
			return checkResult;
		}
		
		/// <summary>
		/// Anything we can't look up counts as blocked, so a null map or a cell off the map edge
		/// reads true and movers stay inside.
		/// </summary>
		public static bool GetCollisionMapValueFor(bool[,] CollisionMap, int X, int Y)
		{
			if (CollisionMap == null)
				return true;
				
			// GetUpperBound is the last valid index, so on a 10 wide map X of 10 is already out
			// and comes back blocked.
			if (X < 0 || X > CollisionMap.GetUpperBound(0))
			{
				return true;
			}
			if (Y < 0 || Y > CollisionMap.GetUpperBound(1))
			{
				return true;
			}
			
			return CollisionMap[X,Y];
			
		}
		
		public static bool GetCollisionMapValueFor(bool[,] CollisionMap, float X, float Y)
		{
			// Rounded down, so -0.5 is off the map and comes back blocked.
			return GetCollisionMapValueFor(CollisionMap, (int)System.Math.Floor(X), (int)System.Math.Floor(Y));
		}
		
	}
}
