/*
 * Static geometry helpers for actor collision and range tests: circle–circle, circle–rectangle and
 * rectangle–rectangle overlap, plus distances, angles and degree–radian conversion. The overlap
 * and limit tests compare squared distances and take no square root; only DistanceBetweenTwoPoints
 * and the two methods that delegate to it do.
 */
using System;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
    public static class VectorHelper
    {
        public const Single PI = (Single)System.Math.PI;
        public const Single TwoPI = (Single)(2 * System.Math.PI);
        public const Single PIDiv4 = (Single)(System.Math.PI / 4.0F);
        public const Single PIDiv2 = (Single)(System.Math.PI / 2.0F);

        public static bool AreCirclesColliding
        (
            Single X1,
            Single Y1,
            Single Radius1,
            Single X2,
            Single Y2,
            Single Radius2
        )
        {
            Single distanceX = X2 - X1;
            Single distanceY = Y2 - Y1;

            Single radiusSum = Radius1 + Radius2;

            // The strict less-than means circles that only touch do not collide; for example,
            // centres 3 apart with radii 1 and 2.
            return ((distanceX*distanceX) + (distanceY*distanceY)) < (radiusSum*radiusSum);
        }

        public static bool AreCircleAndRectColliding
        (
            Single X1,
            Single Y1,
            Single Radius1,
            Single X2,
            Single Y2,
            Single W,
            Single H
        )
        {
            // W and H become half-extents, and the rectangle's centre is taken as (X2 + W, Y2 +
            // H), so X2, Y2 is a corner. tmpX and tmpY are the absolute offsets of the circle
            // centre from that rectangle centre.
            W/=2;
            H/=2;

            Single tmpX = X1 - X2 - W;
            tmpX = tmpX < 0 ? -tmpX : tmpX;
            
            Single tmpY = Y1 - Y2 - H;
            tmpY = tmpY < 0 ? -tmpY : tmpY;

            // The two rejects drop circles farther than half-extent plus radius on either axis.
            // The two accepts take any centre inside the box's span on either axis. Only corner
            // regions reach the squared-distance test.
            if (tmpX > (W + Radius1)) return false;

            if (tmpY > (H + Radius1)) return false;

            if (tmpX <= W) return true;
    
            if (tmpY <= H) return true;

            // This is the squared distance to the nearest corner. Example: a 2×2 rectangle at
            // (0,0) with a circle of radius 1 at (2.5, 2.5) gives half-extents 1, offsets 1.5 and
            // 1.5, and a corner distance squared of 0.5, which is within 1, so they collide.
            Single tmpHyp = (tmpX - W) * (tmpX - W) + (tmpY - H) * (tmpY - H);

            return tmpHyp <= (Radius1 * Radius1);
           
        }

        public static bool AreRectanglesColliding
        (
            Single X1,
            Single Y1,
            Single W1,
            Single H1,
            Single X2,
            Single Y2,
            Single W2,
            Single H2
        )
        {
            // Rectangles given by corner and size collide only if they overlap on both axes. One
            // that ends exactly where the other begins, e.g. X1 0, W1 2 and X2 2, does not count.
            return 
            (
                  X1 < (X2 + W2)
                  &&
                  X2 < (X1 + W1)
                  &&
                  Y1 < (Y2 + H2)
                  &&
                  Y2 < (Y1 + H1)
            );
        }

        public static Single DistanceBetweenTwoVectors( ref Vector2 vector1, ref Vector2 vector2 )
        {
            return DistanceBetweenTwoPoints( vector1.X, vector1.Y, vector2.X, vector2.Y );
        }

        public static Single DistanceBetweenPointAndVector( Single X, Single Y, ref Vector2 vector )
        {
            return DistanceBetweenTwoPoints(X, Y, vector.X, vector.Y);
        }

        public static Single DistanceBetweenTwoPoints( Single X1, Single Y1, Single X2, Single Y2 )
        {
            Single X = X2 - X1;
            Single Y = Y2 - Y1;

            return (Single) System.Math.Sqrt((X*X)+(Y*Y));
        }

        public static Single GetAngleInDegrees( Single X1, Single Y1, Single X2, Single Y2 )
        {
            // 57.29578 is 180 divided by pi and turns the Atan2 result into degrees.
            return 57.29578f * GetAngleInRadians( X1, Y1, X2, Y2 );
        }

        public static Single GetAngleInRadians( Single X1, Single Y1, Single X2, Single Y2 )
        {
            // Atan2 of the Y and X differences gives the angle from the first point to the second,
            // between −π and π, measured from the positive X axis; e.g. (0,0) to (0,1) gives π/2.
            return (Single) System.Math.Atan2( (Y2 - Y1), (X2 - X1) );
        }

        public static bool DistanceBetweenTouchAndVectorIsAtOrBelowLimit(
            Single touchX,
            Single touchY,
            ref Vector2 vector,
            Single limit )
        {

            return DistanceBetweenTwoPointsIsAtOrBelowLimit( touchX, touchY, vector.X, vector.Y, limit );
        }

        public static bool DistanceBetweenTwoPointsIsAtOrBelowLimit(
            Single touchX,
            Single touchY,
            Single otherX,
            Single otherY,
            Single limit )
        {
            Single DX = touchX - otherX;
            Single DY = touchY - otherY;
            // The squared comparison includes the limit itself: points offset by 3 and 4 are 5
            // apart and pass with a limit of 5.
            return (((DX * DX) + (DY *DY)) <= (limit * limit));
        }

        /// <summary>
        /// Converts an angle in degrees to radian measure
        /// </summary>
        public static Single DegreeToRadian( Single angle )
        {
            return (Single) ( System.Math.PI * angle / 180.0 );
        }

        /// <summary>
        /// Converts an angle in radial measure to degrees
        /// </summary>
        public static Single RadianToDegree( Single angle )
        {
            return (Single) ( 180.0f * angle / System.Math.PI );
        }
    }
}
