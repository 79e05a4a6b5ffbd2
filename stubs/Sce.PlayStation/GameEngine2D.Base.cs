// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. 2D engine base types: bounds, transforms, colours, easing, the drawing context.
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	/// <summary>An axis-aligned box from Min to Max.</summary>
	public struct Bounds2
	{
		internal Vector2 Min;
		internal Vector2 Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}
	}

	/// <summary>A placement: translation T, size S (and a rotation, kept in the node).</summary>
	public struct TRS
	{
		internal Vector2 T;
		public Vector2 S;

		/// <summary>The placement covering the bounds: T at their Min, S their size.</summary>
		public TRS(Bounds2 bounds)
		{
			T = bounds.Min;
			S = bounds.Max - bounds.Min;
		}
	}

	public static class Colors
	{
		public static readonly Vector4 White = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
		public static readonly Vector4 Red = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
		public static readonly Vector4 Green = new Vector4(0.0f, 1.0f, 0.0f, 1.0f);
	}

	public static class Math
	{
		/// <summary>Ease-out: 1 - (1 - x)^p.</summary>
		public static float PowEaseOut(float x, float p)
		{
			return 1.0f - (float)System.Math.Pow(1.0f - x, p);
		}
	}

	/// <summary>The 2D engine's drawing context; Context is the screen's graphics context.</summary>
	public class GraphicsContextAlpha
	{
		private GraphicsContext _context;

		internal GraphicsContextAlpha(GraphicsContext context)
		{
			_context = context;
		}

		public GraphicsContext Context
		{
			get { return _context; }
		}
	}
}
