/*
 * Declares a baddie type with the same ProjectileThrowingBaddie base as Knight, and no members of
 * its own.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	public class Wizard : ProjectileThrowingBaddie
	{
		/// <summary>
		/// Hands both arguments straight to the base constructor.
		/// </summary>
		protected internal Wizard (LevelInfo Level, ActorPathInfo ActorInfo) : base(Level, ActorInfo)
		{
		}
	}
}
