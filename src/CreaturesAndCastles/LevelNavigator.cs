/*
 * Plans routes across a tile grid for units that all share one collision radius, given in tile
 * units. The constructor sizes the tables, and InitializeNavigator must run before routing. It
 * computes the allowed moves for each tile, then a next-step table from every tile toward every
 * open target by flood fill, then a turn-hint table from those steps. Route passes tile-unit
 * positions to RouteInternal, which scales them to pixels, pulls the target out of walls and tests
 * the straight line against obstacles grown by the radius. Only when that line is blocked does
 * FindPath walk the next-step table into pixel waypoints, which Route then thins and measures, and
 * RouteInternal reuses the _pathX and _pathY buffers on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	/// <summary>
	/// Tile based navigation map
	/// </summary>
	public class LevelNavigator
	{
		/// <summary>
		/// Indexed [x, y]. A true cell is a blocked tile: flood fills never start from one, and
		/// line tests treat it as a hit.
		/// </summary>
		private bool[,] _collisionMap;
		private int _iWidth;
	    private int _iHeight;
	    private int _tileSizeInPixels;
		/// <summary>
		/// Pixel coordinates are shifted right by this to get tile indexes, which matches division
		/// only when the tile size is a power of two.
		/// </summary>
		private int _tileShiftFactor;
		/// <summary>
		/// The unit radius in pixels, used by clipping, waypoint placement and the pixel line
		/// tests. _collisionRadius holds the same radius in tile units for the sampled tests.
		/// </summary>
		private int _collisionRadiusInPixels;
		private float _collisionRadius;
		/// <summary>
		/// Ring samples sit at 95% of the radius, so a blocked tile that reaches less than 5% of
		/// the radius into the circle is not detected.
		/// </summary>
		private float _collisionRadiusFudgeFactor = 0.95f;
		
		/// <summary>
		/// Ten points on a circle around the origin, in tile units. They are filled by
		/// InitializeNavigator and added to a position by TestForCollisionRadius.
		/// </summary>
		private Vector2[] _collisionPointOffsets;
		
		/// <summary>
		/// For each tile, records which of the eight moves lead into open tiles. GenAllowedMovement
		/// builds it.
		/// </summary>
		private DirectionFlag[,] _allowedMovement;

		/// <summary>
		/// Only the first call does any work, so later calls keep the first radius. collisionRadius
		/// is in tile units; for example, 0.25 with 32-pixel tiles rounds to 8 pixels.
		/// </summary>
		public void InitializeNavigator(float collisionRadius)
		{
			if (!_initialized)
			{
				_collisionRadius = collisionRadius;
				_collisionRadiusInPixels = (int)Math.Round(collisionRadius * _tileSizeInPixels);
				
				GenPoint2Point();
			
				int collisionPoints = 10;
	            _collisionPointOffsets = new Vector2[collisionPoints];
				int idx = 0;
				// Steps the angle by a tenth of a full turn and writes one offset per step.
				for (float angle=0f;angle<2f*(float)Math.PI;angle+=2f*(float)Math.PI/collisionPoints)
				{
					_collisionPointOffsets[idx].X = (float)Math.Cos(angle) * collisionRadius * _collisionRadiusFudgeFactor;
					_collisionPointOffsets[idx].Y = (float)Math.Sin(angle) * collisionRadius * _collisionRadiusFudgeFactor;
					idx++;
				}
				
				_initialized = true;
			}
		}
		/// <summary>
		/// Shared scratch buffers: RouteInternal writes its endpoints and FindPath's output here,
		/// so one instance serves one route at a time.
		/// </summary>
		bool _initialized = false;
		int[]  _pathX = new int[1024];
		int[]  _pathY = new int[1024];
		
	    /// <summary>
	    /// Sizes the tables from the map and the tile size but fills none of them;
	    /// InitializeNavigator does that.
	    /// </summary>
	    public LevelNavigator(bool[,] CollisionMap, int tileSizeInPixels)
	    {
		    _collisionMap = CollisionMap;
			// GetUpperBound returns the last index, so one is added to get the number of columns
			// and rows.
			_iWidth = 1 + _collisionMap.GetUpperBound(0);
		    _iHeight = 1 + _collisionMap.GetUpperBound(1);

			// One row per target tile with an entry for every tile, so memory grows with the
			// square of the tile count.
			_point2point = new Direction[_iWidth * _iHeight][];
			_point2point_hint = new Direction[_iWidth * _iHeight][];
			
			_allowedMovement = new DirectionFlag[_iWidth, _iHeight];
		    _tileSizeInPixels = tileSizeInPixels;

		    // Converts the tile size to a bit count through a floating-point base-2 logarithm,
		    // truncated to int.
		    _tileShiftFactor = (int)(Math.Log(_tileSizeInPixels) / Math.Log(2));
	    }
		
		/// <summary>
		/// A straight move is allowed when the neighbour is inside the map and open. A diagonal
		/// needs the diagonal tile and both tiles beside it open, so moves never cut a blocked
		/// corner. The tile's own cell is not checked.
		/// </summary>
		void GenAllowedMovement()
		{
			for (int y=0;y<_iHeight;y++)
			{
				for (int x = 0; x < _iWidth; x++)
				{
					DirectionFlag df = DirectionFlag.None;
					if (x>0 && !_collisionMap[x-1,y]) df |= DirectionFlag.LeftFlag;
					if (x<(_iWidth-1) && !_collisionMap[x+1,y]) df |= DirectionFlag.RightFlag;
					if (y>0 && !_collisionMap[x,y-1]) df |= DirectionFlag.UpFlag;
					if (y<(_iHeight-1) && !_collisionMap[x,y+1]) df |= DirectionFlag.DownFlag;					
					if (x>0 && y>0 && !_collisionMap[x-1,y-1] && !_collisionMap[x,y-1] && !_collisionMap[x-1,y]) df |= DirectionFlag.UpLeftFlag;
					if (x<(_iWidth-1) && y>0 && !_collisionMap[x+1,y-1] && !_collisionMap[x,y-1] && !_collisionMap[x+1,y]) df |= DirectionFlag.UpRightFlag;
					if (x>0 && y<(_iHeight-1) && !_collisionMap[x-1,y+1] && !_collisionMap[x,y+1] && !_collisionMap[x-1,y]) df |= DirectionFlag.DownLeftFlag;
					if (x<(_iWidth-1) && y<(_iHeight-1) && !_collisionMap[x+1,y+1] && !_collisionMap[x,y+1] && !_collisionMap[x+1,y]) df |= DirectionFlag.DownRightFlag;
					_allowedMovement[x,y] = df;
				}
			}		
		}

		/// <summary>
		/// Fail marks a tile with no route or a blocked target. Stay marks the target tile itself.
		/// </summary>
		enum Direction
	    {
		    Fail = 0,
		    Stay,
		    Up,
		    Down,
		    Left,
		    Right,
		    UpLeft,
		    UpRight,
		    DownLeft,
		    DownRight
	    }

		/// <summary>
		/// Bit form of Direction, used both for the allowed moves of each tile and for gathering
		/// the directions seen while walking a chain in GenPPHints.
		/// </summary>
		[Flags]
		enum DirectionFlag
		{
			None = 0,
			FailFlag = 1,
			StayFlag = 2,
			UpFlag = 4,
			DownFlag = 8,
			LeftFlag = 16,
			RightFlag = 32,
			UpLeftFlag = 64,
			UpRightFlag = 128,
			DownLeftFlag = 256,
			DownRightFlag = 512
		}
		
		/// <summary>
		/// Depth-first flood fill outward from a target. Each tile keeps the smallest step count
		/// seen so far and the direction leading back toward the source, which is the reverse of
		/// the move that reached it. A tile is revisited whenever a shorter count arrives, so
		/// straight and diagonal moves each cost one step in the final table.
		/// </summary>
		void RecursiveFindMinDist(int x, int y, int[] mindist, Direction[] dirarray,int curdist, Direction lastDir)
		{
			// Stops when this tile was already reached in as few steps or fewer, which is what
			// ends the recursion; counts of 999 or more are never recorded.
			if (mindist[x+y*_iWidth]>curdist)
			{
				mindist[x+y*_iWidth] = curdist;
				dirarray[x+y*_iWidth] = lastDir;
				DirectionFlag df = _allowedMovement[x,y];
				// Moving left from here means the neighbour must step right to come back, so the
				// reversed direction is passed down.
				if ((df & DirectionFlag.LeftFlag)!=0) RecursiveFindMinDist(x-1,y,mindist,dirarray,curdist+1,Direction.Right);
				if ((df & DirectionFlag.RightFlag)!=0) RecursiveFindMinDist(x+1,y,mindist,dirarray,curdist+1,Direction.Left);
				if ((df & DirectionFlag.UpFlag)!=0) RecursiveFindMinDist(x,y-1,mindist,dirarray,curdist+1,Direction.Down);
				if ((df & DirectionFlag.DownFlag)!=0) RecursiveFindMinDist(x,y+1,mindist,dirarray,curdist+1,Direction.Up);
				if ((df & DirectionFlag.UpLeftFlag)!=0) RecursiveFindMinDist(x-1,y-1,mindist,dirarray,curdist+1,Direction.DownRight);
				if ((df & DirectionFlag.UpRightFlag)!=0) RecursiveFindMinDist(x+1,y-1,mindist,dirarray,curdist+1,Direction.DownLeft);
				if ((df & DirectionFlag.DownLeftFlag)!=0) RecursiveFindMinDist(x-1,y+1,mindist,dirarray,curdist+1,Direction.UpRight);
				if ((df & DirectionFlag.DownRightFlag)!=0) RecursiveFindMinDist(x+1,y+1,mindist,dirarray,curdist+1,Direction.UpLeft);
				
			}
		}
		
		Direction[][] _point2point;
		Direction[][] _point2point_hint;
		/// <summary>
		/// Builds _point2point[target][tile], the single step to take from tile to get one step
		/// closer to target. It runs one flood fill per open target, so the work grows with the
		/// square of the tile count.
		/// </summary>
		void GenPoint2Point()
		{
			// The flood fills read the allowed moves, so those must exist first.
			GenAllowedMovement();
			
			for (int i=0;i<_iWidth*_iHeight;i++)
			{
				// Each target needs a fresh distance array, because the flood fill compares
				// against distances from its own run only.
				int[] mindist = new int[_iWidth*_iHeight];
				if (_point2point[i]==null)
					_point2point[i] = new Direction[_iWidth*_iHeight];
				
				for (int j=0;j<_iWidth*_iHeight;j++)
				{
					mindist[j] = 999;
					_point2point[i][j] = Direction.Fail;
				}
				
				int x = i%_iWidth;
				int y = i/_iWidth;
				
				// A blocked target keeps every entry at Fail, so FindPath rejects any route into
				// it.
				if (this._collisionMap[x,y])
				{
					continue;
				}
					
				RecursiveFindMinDist(x,y,mindist,_point2point[i],0, Direction.Stay);
			}

			// Hints are derived from the finished step table, so they are built last.
			GenPPHints();
		}
		
		/// <summary>
		/// For each target and start, follows the step chain from the start and gathers direction
		/// flags. It stops once it has both a vertical and a horizontal part, meets a diagonal, or
		/// reaches Stay or Fail, then folds the flags into one direction. The chain Right, Right,
		/// Up stops at Up and gives UpRight; Left, Left, Stay gives Left.
		/// </summary>
		void GenPPHints()
		{
			for (int i=0;i<_iWidth*_iHeight;i++)
			{
				for (int j=0;j<_iWidth*_iHeight;j++)
				{
					DirectionFlag curDirFlag = DirectionFlag.None;
					int curP = j;
					while (true)
					{
						Direction curDir = _point2point[i][curP];
						if (curDir == Direction.Stay)
						{
							break;
						}
						else if (curDir == Direction.Fail)
						{
							curDirFlag |= DirectionFlag.FailFlag;
							break;
						}
						else if (curDir == Direction.Left)
						{
							curDirFlag |= DirectionFlag.LeftFlag;
							// A straight step after a perpendicular one completes the bend, so the
							// walk ends here.
							if ((curDirFlag & (DirectionFlag.UpFlag | DirectionFlag.DownFlag)) != 0)
								break;
							curP--;
						}
						else if (curDir == Direction.Right)
						{
							curDirFlag |= DirectionFlag.RightFlag;
							if ((curDirFlag & (DirectionFlag.UpFlag | DirectionFlag.DownFlag)) != 0)
								break;
							curP++;
						}
						else if (curDir == Direction.Up)
						{
							curDirFlag |= DirectionFlag.UpFlag;
							if ((curDirFlag & (DirectionFlag.LeftFlag | DirectionFlag.RightFlag)) != 0)
								break;
							curP-=_iWidth;
						}
						else if (curDir == Direction.Down)
						{
							curDirFlag |= DirectionFlag.DownFlag;
							if ((curDirFlag & (DirectionFlag.LeftFlag | DirectionFlag.RightFlag)) != 0)
								break;
							curP+=_iWidth;
						}
						else if (curDir == Direction.UpLeft)
						{
							curDirFlag |= DirectionFlag.UpFlag | DirectionFlag.LeftFlag;
							break;
						}
						else if (curDir == Direction.UpRight)
						{
							curDirFlag |= DirectionFlag.UpFlag | DirectionFlag.RightFlag;
							break;
						}
						else if (curDir == Direction.DownLeft)
						{
							curDirFlag |= DirectionFlag.DownFlag | DirectionFlag.LeftFlag;
							break;
						}
						else if (curDir == Direction.DownRight)
						{
							curDirFlag |= DirectionFlag.DownFlag | DirectionFlag.RightFlag;
							break;
						}
					}
					if (this._point2point_hint[i] == null)
						this._point2point_hint[i] = new Direction[_iWidth*_iHeight];
					// Fail outranks any direction gathered before it. A vertical part combined
					// with a horizontal one becomes the diagonal, with Left checked before Right.
					if ((curDirFlag & DirectionFlag.FailFlag)!=0)
					{
						_point2point_hint[i][j] = Direction.Fail;
					}
					else if ((curDirFlag & DirectionFlag.UpFlag)!=0)
					{
						if ((curDirFlag & DirectionFlag.LeftFlag) != 0)
							_point2point_hint[i][j] = Direction.UpLeft;
						else if ((curDirFlag & DirectionFlag.RightFlag) != 0)
							_point2point_hint[i][j] = Direction.UpRight;
						else
							_point2point_hint[i][j] = Direction.Up;
					}
					else if ((curDirFlag & DirectionFlag.DownFlag)!=0)
					{
						if ((curDirFlag & DirectionFlag.LeftFlag) != 0)
							_point2point_hint[i][j] = Direction.DownLeft;
						else if ((curDirFlag & DirectionFlag.RightFlag) != 0)
							_point2point_hint[i][j] = Direction.DownRight;
						else
							_point2point_hint[i][j] = Direction.Down;
					}
					else if ((curDirFlag & DirectionFlag.LeftFlag)!=0)
					{
						_point2point_hint[i][j] = Direction.Left;
					}
					else if ((curDirFlag & DirectionFlag.RightFlag)!=0)
					{
						_point2point_hint[i][j] = Direction.Right;
					}
					else
					{
						// Every move adds a flag, so only a start equal to the target reaches this
						// case.
						_point2point_hint[i][j] = Direction.Stay;
					}
				}
			}		
		}
		
		/// <summary>
		/// Pushes an offset measured from a tile corner out to the circle of the collision radius
		/// around that corner. Each part is rounded up so the result lands on or just outside the
		/// circle: with an 8-pixel radius, (3, 4) has length 5, scales to (4.8, 6.4) and becomes
		/// (5, 7). A zero offset is first treated as (1, 1) so the length is never zero.
		/// </summary>
		void SnapToArc(ref int x, ref int y)
		{
			if (x == 0 && y == 0) x = y = 1;
			float distance = (float)Math.Sqrt(x*x+y*y);
			float adjx = x * _collisionRadiusInPixels / distance;
			float adjy = y * _collisionRadiusInPixels / distance;
		
			x = (int)Math.Ceiling(adjx);
			y = (int)Math.Ceiling(adjy);
		}
		
		/// <summary>
		/// Moves a pixel position to a nearby place where a unit of the collision radius can stand.
		/// Returns false and leaves x and y unchanged when the point is in a blocked tile with no
		/// open neighbour close enough. The point must lie inside the map, because the tile indexes
		/// are not range-checked.
		/// </summary>
		bool ClipPointToAllowedRegion(ref int x, ref int y)
		{
			int xTile = x / _tileSizeInPixels;
			int yTile = y / _tileSizeInPixels;
			
			DirectionFlag df = _allowedMovement[xTile,yTile];
			int xTilePixel = x - (xTile * _tileSizeInPixels);
			int yTilePixel = y - (yTile * _tileSizeInPixels);

			// Inside a blocked tile, a point is pushed only if it is under 8 pixels from the left
			// or top, or at offset 24 or more. It moves to the first pixel across that edge, and
			// only when the tile there is open. If both a horizontal and a vertical push are
			// possible, the vertical one wins only when it is strictly shorter.
			if (_collisionMap[xTile,yTile])
			{
				int minAdj = 999;
				int clippedBackX = -1;
				int clippedBackY = -1;
				if ((df & DirectionFlag.LeftFlag)!=0 && xTilePixel < 8)
				{
					minAdj = xTilePixel + 1;
					clippedBackX = x - minAdj;
					clippedBackY = y;
				}
				else if ((df & DirectionFlag.RightFlag)!=0 && xTilePixel >= 24)
				{
					minAdj = _tileSizeInPixels-xTilePixel;
					clippedBackX = x + minAdj;
					clippedBackY = y;
				}
				if ((df & DirectionFlag.UpFlag)!=0 && yTilePixel < 8)
				{
					int adjy = yTilePixel + 1;
					if (adjy < minAdj)
					{
						minAdj = adjy;
						clippedBackX = x;
						clippedBackY = y - minAdj;
					}
				}
				else if ((df & DirectionFlag.DownFlag)!=0 && yTilePixel >= 24)
				{
					int adjy = _tileSizeInPixels-yTilePixel;
					if (adjy < minAdj)
					{
						minAdj = adjy;
						clippedBackX = x;
						clippedBackY = y + minAdj;					
					}
				}
				if (clippedBackX == -1) return false;
				x = clippedBackX;
				y = clippedBackY;
				
				// The push moved the point into the neighbouring tile, so the tile and offset are
				// recomputed.
				xTile = x / _tileSizeInPixels;
				yTile = y / _tileSizeInPixels;
			
				df = _allowedMovement[xTile,yTile];
				xTilePixel = x - (xTile * _tileSizeInPixels);
				yTilePixel = y - (yTile * _tileSizeInPixels);
				
			}
			 
			// Keeps the radius clear of each blocked side by moving an offset that is too close to
			// that edge. With a radius of 8 in a 32-pixel tile, offset 3 becomes 8 and offset 30
			// becomes 23.
			if (xTilePixel < _collisionRadiusInPixels && (df & DirectionFlag.LeftFlag)==0)
				xTilePixel = _collisionRadiusInPixels;
			else if (xTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && (df & DirectionFlag.RightFlag)==0)
				xTilePixel = (_tileSizeInPixels-1-_collisionRadiusInPixels);
			if (yTilePixel < _collisionRadiusInPixels && (df & DirectionFlag.UpFlag)==0)
				yTilePixel = _collisionRadiusInPixels;
			else if (yTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && (df & DirectionFlag.DownFlag)==0)
				yTilePixel = (_tileSizeInPixels-1-_collisionRadiusInPixels);
			
			// When both offsets lie near one corner and the diagonal move there is not allowed,
			// the point is pushed onto the arc around that corner. The other corners are mirrored
			// to top-left with tile-1-offset so SnapToArc handles a single case, then mirrored
			// back.
			if (xTilePixel < _collisionRadiusInPixels && yTilePixel < _collisionRadiusInPixels && (df & DirectionFlag.UpLeftFlag) == 0)
			{
				SnapToArc(ref xTilePixel, ref yTilePixel);
			}
			else if (xTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && yTilePixel < _collisionRadiusInPixels && (df & DirectionFlag.UpRightFlag) == 0)
			{
				xTilePixel = _tileSizeInPixels - 1 - xTilePixel;
				SnapToArc(ref xTilePixel, ref yTilePixel);
				xTilePixel = _tileSizeInPixels - 1 - xTilePixel;
			}
			else if (xTilePixel < _collisionRadiusInPixels && yTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && (df & DirectionFlag.DownLeftFlag) == 0)
			{
				yTilePixel = _tileSizeInPixels - 1 - yTilePixel;
				SnapToArc(ref xTilePixel, ref yTilePixel); 
				yTilePixel = _tileSizeInPixels - 1 - yTilePixel;
			}
			else if (xTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && yTilePixel >= (_tileSizeInPixels-_collisionRadiusInPixels) && (df & DirectionFlag.DownRightFlag) == 0)
			{
				xTilePixel = _tileSizeInPixels - 1 - xTilePixel;
				yTilePixel = _tileSizeInPixels - 1 - yTilePixel;
				SnapToArc(ref xTilePixel, ref yTilePixel);
				xTilePixel = _tileSizeInPixels - 1 - xTilePixel;
				yTilePixel = _tileSizeInPixels - 1 - yTilePixel;
			}
			
			x = xTilePixel + (xTile * _tileSizeInPixels);
			y = yTilePixel + (yTile * _tileSizeInPixels);
			return true;
		}
		
		/// <summary>
		/// Trims a segment to the band of rows from ry1 to ry2 and expects y1 no greater than y2.
		/// For (0, 0) to (10, 20) and the band 5 to 15, the start becomes (2.5, 5) and the end
		/// (7.5, 15). A segment that never enters the band is left as it was, so callers reject
		/// those first.
		/// </summary>
		void ClipLineAgainstY(ref float x1, ref float y1, ref float x2, ref float y2, float ry1, float ry2)
		{
			float factor;

			if (y1 < ry1 && y2 >= ry1)
			{
				factor = (ry1-y1)/(y2-y1);
				x1 = (x1 + (x2-x1)*factor);
				y1 = ry1;
			}	
			if (y2 > ry2 && y1 <= ry2)
			{
				factor = (y2-ry2)/(y2-y1);
				x2 = (x2 - (x2-x1)*factor);
				y2 = ry2;
			}
		}
		
		/// <summary>
		/// Segment against an axis-aligned rectangle, with y1 no greater than y2. Once the segment
		/// is trimmed to the rectangle's rows, it hits exactly when its x range overlaps the
		/// rectangle's.
		/// </summary>
		bool LineVsRect(float x1, float y1, float x2, float y2, float rx1, float ry1, float rx2, float ry2)
		{
			if (y2 < ry1)
				return false;
			else if (y1 > ry2)
				return false;
			
			ClipLineAgainstY(ref x1, ref y1, ref x2, ref y2, ry1, ry2);

			if (x1 < rx1 && x2 < rx1)
				return false;
			else if (x1 > rx2 && x2 > rx2)
				return false;
			
			return true;
			
		}

		/// <summary>
		/// Segment against a circle. Moving the endpoints so the centre is the origin lets the
		/// line-circle formula use the cross product D of the endpoints.
		/// </summary>
		bool LineVsCircle(float x1, float y1, float x2, float y2, float cx, float cy, float r)
		{
			x1 = x1-cx;
			y1 = y1-cy;
			x2 = x2-cx;
			y2 = y2-cy;
			
			float dx = x2-x1;
			float dy = y2-y1;
			
			float dr2 = dx*dx + dy*dy;
			
			float D = x1*y2-x2*y1;
			
			// Negative means even the endless line stays farther than r from the centre. For (-5,
			// 3) to (5, 3) with r of 4, dr2 is 100 and D is -30, so the value is 1600 - 900 = 700,
			// and the midpoint test below then reports a hit.
			float discriminant = r*r*dr2-D*D;
			
			if (discriminant < 0)
				return false;
			
			// discriminant is positive - there is an intersection between the two framentst of the planes for the circle and line -
			// but what if it's outside the range between the points on the line.
			
			// The point of the line nearest the centre lies inside the segment when the start is
			// behind it and the end beyond it, measured along the segment.
			if (x1*dx+y1*dy < 0.0f && x2*dx+y2*dy > 0.0f) return true;
			
			if (x1*x1+y1*y1 < r*r) return true;
			
			if (x2*x2+y2*y2 < r*r) return true;

			return false;
			
			// Otherwise the nearest point of the segment is an endpoint, so it touches the circle only if an endpoint lies inside it
		}
		
		/// <summary>
		/// Tests a segment, with y1 no greater than y2, against one row of tiles, growing each
		/// obstacle by the collision radius. Every tile the trimmed segment spans is a hit if it is
		/// blocked. An open tile adds a strip one radius wide along each side whose neighbour is
		/// blocked, and a circle of that radius at each corner whose diagonal move is not allowed.
		/// </summary>
		bool LineVsSpan(float x1, float y1, float x2, float y2, int yy)
		{
			float rectTop = (float)yy * (float)_tileSizeInPixels;
			float rectBottom = rectTop + _tileSizeInPixels;
			if (y2 < rectTop)
				return false;
			
			if (y1 > rectBottom)
				return false;
				
			ClipLineAgainstY(ref x1, ref y1, ref x2, ref y2, rectTop, rectBottom);
			
			float minX = Math.Min(x1,x2);
			float maxX = Math.Max(x1,x2);
			
			// The column range is clamped to the map, so any part of the segment outside the map
			// is not tested.
			int sTile = Math.Max(0, (int)Math.Floor(minX/(float)_tileSizeInPixels));
			int eTile = Math.Min(_iWidth-1, (int)Math.Floor(maxX/(float)_tileSizeInPixels));
			for (int xx=sTile;xx<=eTile;xx++)
			{
				if (_collisionMap[xx,yy]) return true;
				
				// now check to see whether it intersects any corner:
				DirectionFlag df = _allowedMovement[xx,yy];
				
				float rectLeft = (float)xx * (float)_tileSizeInPixels;
				float rectRight = rectLeft + _tileSizeInPixels;
				
				if ((df & DirectionFlag.UpFlag)==0 && LineVsRect(x1, y1, x2, y2, rectLeft, rectTop, rectRight, rectTop+_collisionRadiusInPixels))
					return true;
				if ((df & DirectionFlag.DownFlag)==0 && LineVsRect(x1, y1, x2, y2, rectLeft, rectBottom-_collisionRadiusInPixels, rectRight, rectBottom))
					return true;
				if ((df & DirectionFlag.LeftFlag)==0 && LineVsRect(x1, y1, x2, y2, rectLeft, rectTop, rectLeft+_collisionRadiusInPixels, rectBottom))
					return true;
				if ((df & DirectionFlag.RightFlag)==0 && LineVsRect(x1, y1, x2, y2, rectRight-_collisionRadiusInPixels, rectTop, rectRight, rectBottom))
					return true;
				if ((df & DirectionFlag.UpLeftFlag)==0 && LineVsCircle(x1, y1, x2, y2, rectLeft, rectTop, _collisionRadiusInPixels))
					return true;
				if ((df & DirectionFlag.UpRightFlag)==0 && LineVsCircle(x1, y1, x2, y2, rectRight, rectTop, _collisionRadiusInPixels))
					return true;
				if ((df & DirectionFlag.DownLeftFlag)==0 && LineVsCircle(x1, y1, x2, y2, rectLeft, rectBottom, _collisionRadiusInPixels))
					return true;
				if ((df & DirectionFlag.DownRightFlag)==0 && LineVsCircle(x1, y1, x2, y2, rectRight, rectBottom, _collisionRadiusInPixels))
					return true;
			}
			
			return false;
			
		}
		
		/// <summary>
		/// Pixel-space line test: the segment hits when any tile row it spans, clamped to the map,
		/// reports a hit in LineVsSpan.
		/// </summary>
		bool CheckLineForCollision(int ix1, int iy1, int ix2, int iy2)
		{
			// Ensure that the start is closer to the top then the end.
			
			float x1,y1,x2,y2;
			if (iy1 > iy2)
			{
				x1 = ix2;
				y1 = iy2;
				x2 = ix1;
				y2 = iy1;
			}
			else
			{
				x1 = ix1;
				y1 = iy1;
				x2 = ix2;
				y2 = iy2;
			}
			
			// We'll be using the span at y=yy to measure
			int yy1 = iy1 >> _tileShiftFactor;
			int yy2 = iy2 >> _tileShiftFactor;
		
			int minSpan = Math.Max(0, Math.Min(yy1, yy2));
			int maxSpan = Math.Min(_iHeight-1, Math.Max(yy1, yy2));
		
			for (int yy=minSpan;yy<=maxSpan;yy++)
			{
				bool collision = LineVsSpan(x1,y1,x2,y2,yy);
				if (collision)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Copies the first points entries of x and y to the outputs unchanged and reports their
		/// count. The first point is copied even when points is zero, so outPoints is never below
		/// one.
		/// </summary>
		void CleanPath(int[] x, int[] y, int points, int[] outX, int[] outY, ref int outPoints)
		{
			int finalPoint = 0;
			int curX = x[0];
			int curY = y[0];
			outX[finalPoint] = curX;
			outY[finalPoint] = curY;
			finalPoint++;
			
			for (int i=1;i<points;i++)
			{
				curX = x[i];
				curY = y[i];
				
				outX[finalPoint] = curX;
				outY[finalPoint] = curY;
				finalPoint++;
			}
			
			outPoints = finalPoint;
		}
		
		/// <summary>
		/// Builds pixel waypoints by following _point2point one tile at a time: the start, the
		/// centre of the start tile, one point per tile stepped into, then the target. Returns
		/// false with no points when the start tile has no route to the target tile. The local
		/// buffers hold 256 points, which allows at most 253 tile steps.
		/// </summary>
		bool FindPath(int ix1, int iy1, int ix2, int iy2, int[] outX, int[] outY, ref int outPoints)
		{
			int x1 = (ix1>>_tileShiftFactor);
			int y1 = (iy1>>_tileShiftFactor);
			int x2 = (ix2>>_tileShiftFactor);
			int y2 = (iy2>>_tileShiftFactor);
			int target = x2+y2*_iWidth;
			int p = 0;
			int[] xarray = new int[256];
			int[] yarray = new int[256];
			
			// The step table is indexed by target first, then by the current tile.
			if (_point2point[target][x1+y1*_iWidth] == Direction.Fail)
			{
				outPoints = 0;
				return false;
			}
			
			xarray[p] = ix1;
			yarray[p] = iy1;
			p++;
			xarray[p] = x1*_tileSizeInPixels+(_tileSizeInPixels/2);
			yarray[p] = y1*_tileSizeInPixels+(_tileSizeInPixels/2);
			p++;
			
			// Masking gives the start's offset within its tile, which relies on the tile size
			// being a power of two. Each axis keeps this offset until a hint or a step changes it.
			int offX = ix1&(_tileSizeInPixels-1);
			int offY = iy1&(_tileSizeInPixels-1);
			
			while (x1 != x2 || y1 != y2)
			{
				Direction dir = _point2point[target][x1+y1*_iWidth];
				
				// The hint first leans the offsets toward the coming turn. The step then overrides
				// only the axis it crosses, placing the new point one radius inside the edge it
				// entered. With 32-pixel tiles, radius 8, hint UpRight and a Right step from tile
				// (3, 5), offY becomes 8 and offX becomes 8 in tile (4, 5), giving (136, 168).
				switch (_point2point_hint[target][x1+y1*_iWidth])
				{
				case Direction.Left:
					offX = (_collisionRadiusInPixels);
					break;
				case Direction.Right:
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.Up:
					offY = (_collisionRadiusInPixels);
					break;
				case Direction.Down:
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.UpLeft:
					offX = (_collisionRadiusInPixels);
					offY = (_collisionRadiusInPixels);
					break;
				case Direction.DownLeft:
					offX = (_collisionRadiusInPixels);
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.UpRight:
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					offY = (_collisionRadiusInPixels);
					break;
				case Direction.DownRight:
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				}
				
				switch(dir)
				{
				case Direction.Left:
					x1--;
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.Right:
					x1++;
					offX = (_collisionRadiusInPixels);
					break;
				case Direction.Up:
					y1--;
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.Down:
					y1++;
					offY = (_collisionRadiusInPixels);
					break;
				case Direction.UpLeft:
					x1--;
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					y1--;
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.DownLeft:
					x1--;
					offX = (_tileSizeInPixels-_collisionRadiusInPixels);
					y1++;
					offY = (_collisionRadiusInPixels);
					break;
				case Direction.UpRight:
					x1++;
					offX = (_collisionRadiusInPixels);
					y1--;
					offY = (_tileSizeInPixels-_collisionRadiusInPixels);
					break;
				case Direction.DownRight:
					x1++;
					offX = (_collisionRadiusInPixels);
					y1++;
					offY = (_collisionRadiusInPixels);
					break;
				
				}
				
				xarray[p] = x1*_tileSizeInPixels+offX;
				yarray[p] = y1*_tileSizeInPixels+offY;
				p++;
			}
			
			xarray[p] = ix2;
			yarray[p] = iy2;
			p++;
			
			CleanPath(xarray, yarray, p, outX, outY, ref outPoints);
			
			return true;
		}
		
		/// <summary>
		/// A lazy iterator over positions in tile units, scaled to pixels inside. It yields only
		/// when the target can be clipped, the straight line to it is blocked, and FindPath finds a
		/// route. In every other case, including before InitializeNavigator, it yields nothing.
		/// </summary>
		IEnumerable<Vector2> RouteInternal(float StartX, float StartY, float TargetX, float TargetY)
		{
			if (_initialized)
			{
				_pathX[0] = (int)(StartX*_tileSizeInPixels);
				_pathY[0] = (int)(StartY*_tileSizeInPixels);
				_pathX[1] = (int)(TargetX*_tileSizeInPixels);
				_pathY[1] = (int)(TargetY*_tileSizeInPixels);
			
				int finalVectors = 2;
				// Clipping rewrites the target in _pathX[1] and _pathY[1] in place.
				if (ClipPointToAllowedRegion(ref _pathX[1], ref _pathY[1]))
				{
					bool collided = CheckLineForCollision(_pathX[0],_pathY[0],_pathX[1],_pathY[1]);
					if (collided)
					{
						//Find a path now
						bool pathFound = FindPath(_pathX[0],_pathY[0],_pathX[1],_pathY[1],_pathX, _pathY, ref finalVectors);
					
						if (pathFound)
						{
							// FindPath has written its waypoints over _pathX and _pathY, which is
							// possible because it took the endpoints by value; they are scaled
							// back to tile units here.
							for (int i=0;i<finalVectors;i++)
							{
								
								yield return new Vector2((float)_pathX[i]/(float)_tileSizeInPixels,(float)_pathY[i]/(float)_tileSizeInPixels);
							}
						}
					}
				}
				
				
			}
		}
		
	    /// <summary>
		/// Finds a route between the Start and Target in world coordinates, returning a list of Vector2 nodes for a unit to navigate through.
	    /// </summary>
	    /// <remarks>
	    /// Assumes that all game units share the collision radius given to InitializeNavigator.
	    /// 
	    /// Provides a reduced node list, returning only the path corners, which can be used by unit movement to glide through the nodes.
	    /// </remarks>
		public IEnumerable<Vector2> Route(float StartX, float StartY, float TargetX, float TargetY, ref float totalPathLength)
		{
			// Materialised because RouteInternal shares the _pathX and _pathY buffers across calls.
			Vector2[] arr = RouteInternal(StartX, StartY, TargetX, TargetY).ToArray();
			List<Vector2> returnable = new List<Vector2>();
			// Thins the waypoints around a moving anchor. When the straight line from the anchor
			// to a point is blocked, the previous point is kept as a corner and becomes the new
			// anchor. For A, B, C, D where A to C is blocked and B to D is clear, the result is A,
			// B, D.
			if (arr.Length > 0)
			{
				Vector2 oldvec = arr[0];
				returnable.Add(oldvec);
				for (int i=1;i<arr.Length;i++)
				{
					Vector2 curvec = arr[i];
					if (CheckLineForCollision(ref oldvec, ref curvec))
					{
						Vector2 prevVec = arr[i-1];
						returnable.Add(prevVec);
						oldvec = prevVec;
					}
				}
				returnable.Add(arr[arr.Length-1]);
			}
			else
			{
				// With no waypoints, the sampled test decides whether the unclipped straight line
				// becomes a two-point route. If that line is blocked, the route comes back empty.
				Vector2 v1 = new Vector2(StartX, StartY);
				Vector2 v2 = new Vector2(TargetX, TargetY);
				if (!CheckLineForCollision(ref v1, ref v2))
				{
					returnable.Add(new Vector2(StartX, StartY));
					returnable.Add(new Vector2(TargetX, TargetY));
				}
				
			}
			
			// Sums the segment lengths in tile units; the total stays 0 for an empty route.
			totalPathLength = 0;
			if (returnable.Count > 0)
			{
				Vector2 oldvec = returnable[0];
				for (int i=1;i<returnable.Count;i++)
				{
					Vector2 curvec = returnable[i];
					totalPathLength += VectorHelper.DistanceBetweenTwoVectors(ref oldvec, ref curvec);
					oldvec = curvec;
				};
			}
			
			return returnable;
		}
		
		/// <summary>
		/// Receives the sample point of the most recent hit from TestForCollisionRadius.
		/// </summary>
		private Vector2 _collisionPoint = new Vector2();
		/// <summary>
		/// Samples positions one collision radius apart from v1, each checked with the ring of
		/// offsets, and then v2 itself. With a length of 1 and a radius of 0.25, dist is 4 and
		/// samples fall at 0, 0.25, 0.5 and 0.75 along the line, plus the end. When v1 equals v2,
		/// the loop runs zero times and only v2 is tested.
		/// </summary>
		private bool CheckLineForCollision(ref Vector2 v1, ref Vector2 v2)
		{
			float dist = VectorHelper.DistanceBetweenTwoVectors(ref v1, ref v2) / _collisionRadius;
			float adjX = (v2.X-v1.X) / dist;
			float adjY = (v2.Y-v1.Y) / dist;
			
			for (int i=0;i<(int)dist;i++)
			{
				float curx = v1.X + i*adjX;
				float cury = v1.Y + i*adjY;
				if (this.TestForCollisionRadius(curx, cury, ref _collisionPoint))
					return true;
			}
			return TestForCollisionRadius(v2.X, v2.Y, ref _collisionPoint);
		}
	    
		/// <summary>
		/// Checks the ten ring points around (x, y), but not the centre, through
		/// CollisionMapHelper. The first point for which it returns true is written to
		/// collisionPoint and ends the test.
		/// </summary>
		private bool TestForCollisionRadius(float x, float y, ref Vector2 collisionPoint)
		{
		    foreach(var item in _collisionPointOffsets)
		    {
				float curx = x + item.X;
				float cury = y + item.Y;
				if (CollisionMapHelper.GetCollisionMapValueFor(_collisionMap, curx, cury))
				{
					collisionPoint.X = curx;
					collisionPoint.Y = cury;
					return true;
				}
		    }
		    return false;
		}
	}
}
