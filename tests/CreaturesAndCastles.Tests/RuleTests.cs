/*
 * Calls the program's types inside the test process instead of through Game.Run. The level loader
 * reads level sets written to one temporary file, while the collision helpers, action equality and
 * interest registers get small hand-made inputs. xUnit builds a new instance for each test, so the
 * constructor initialises the Director before every test. Tests run one at a time, so no two of
 * them use the shared file path or CultureInfo.CurrentCulture at the same moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace CreaturesAndCastles.Tests
{
	/// <summary>The rules the level jobs rest on: the level loader's checks, collisions and interests.</summary>
	public class RuleTests
	{
		const string Texture = "/Application/Content/Textures/Medieval/WallsAndFloorsTiles.png";
		/// <summary>
		/// One map row of fifteen tokens, a wall at each end and floor between, which matches the w
		/// of 15 that WriteLevelSet declares.
		/// </summary>
		const string Row = "<row># . . . . . . . . . . . . . #</row>";

		public RuleTests()
		{
			// As the program does first: the stand-in links /Application and the screen exists.
			Director.Initialize(500, 400);
		}

		/// <summary>
		/// Writes a set of one level, id 1, on a 15 by 10 grid with a wall '#' tile, a floor '.'
		/// tile, the given extra tiles and the given rows, and returns its path; each call
		/// overwrites the same file.
		/// </summary>
		static string WriteLevelSet(string tiles, string rows)
		{
			string path = Path.Combine(Path.GetTempPath(), "RuleTestsLevels.xml");
			File.WriteAllText(path, "<levelset name=\"Test\" w=\"15\" h=\"10\"><media><tileset>"
				+ "<tile mapsymbol=\"#\" tags=\"traversable=false\" u2=\".5\" v2=\".5\">" + Texture + "</tile>"
				+ "<tile mapsymbol=\".\" tags=\"traversable=true;floor=true\" u1=\".5\" u2=\"1\" v2=\".5\">" + Texture + "</tile>"
				+ tiles + "</tileset></media><levels><level id=\"1\" name=\"Test\"><map>" + rows + "</map></level></levels></levelset>");
			return path;
		}

		static string Tile(string symbol, string attributes)
		{
			return "<tile mapsymbol=\"" + symbol + "\" " + attributes + " u2=\".5\" v2=\".5\">" + Texture + "</tile>";
		}

		/// <summary>
		/// Each case keeps all but one part valid, so only the named check fires. The cases are ten
		/// full rows with a tag holding two '=' signs, nine rows plus a row of four tokens, nine
		/// rows against the h of 10, and a tenth row holding the unknown symbol Z.
		/// </summary>
		[Theory]
		[InlineData("t=a=b", 10, "", "Malformed tag")]
		[InlineData("", 9, "<row># . . #</row>", "Incorrect number of tokens")]
		[InlineData("", 9, "", "Incorrect number of rows")]
		[InlineData("", 9, "<row># . Z . . . . . . . . . . . #</row>", "map symbol 'Z' not found")]
		public void TheLoaderRejectsMalformedLevels(string tags, int rows, string lastRow, string message)
		{
			string tiles = Tile("x", "tags=\"" + tags + "\"");
			string map = string.Concat(System.Linq.Enumerable.Repeat(Row, rows)) + lastRow;
			ApplicationException error = Assert.Throws<ApplicationException>(() =>
				LevelSetLoader.LoadLevelFromFile(LevelSetLoader.LoadXmlLevelSet(WriteLevelSet(tiles, map)), 1));
			Assert.Contains(message, error.Message);
		}

		[Fact]
		public void VariantsOfOneSymbolShareOneTypeAndTheirProbabilitiesAreNormalised()
		{
			string map = string.Concat(System.Linq.Enumerable.Repeat(Row, 10));
			// Weights are scaled by their sum, or the rest is shared out. For a, 2 and 6 sum to 8,
			// giving 0.25 and 0.75. For w, the "*" entry and the entry with no number split the
			// remaining 0.8, giving 0.4 each. The lone o becomes 1.
			LevelSet set = LevelSetLoader.LoadXmlLevelSet(WriteLevelSet(Tile("a", "probability=\"2\"") + Tile("a", "probability=\"6\"")
				+ Tile("w", "probability=\"0.2\"") + Tile("w", "probability=\"*\"") + Tile("w", "") + Tile("o", "probability=\"0.7\""), map));
			Assert.Equal(new float?[] { 0.25f, 0.75f }, set.SymbolToTileInfoMap["a"].ConvertAll(t => t.Probability).ToArray());
			Assert.Equal(new float?[] { 0.2f, 0.4f, 0.4f }, set.SymbolToTileInfoMap["w"].ConvertAll(t => t.Probability).ToArray());
			Assert.Equal(1f, set.SymbolToTileInfoMap["o"][0].Probability);

			// Mixing the weight 2 with a wildcard, and giving one symbol two types, each stop the
			// load with an ApplicationException.
			Assert.Contains("wildcard", Assert.Throws<ApplicationException>(() => LevelSetLoader.LoadXmlLevelSet(
				WriteLevelSet(Tile("a", "probability=\"2\"") + Tile("a", "probability=\"*\""), map))).Message);
			Assert.Contains("differing types", Assert.Throws<ApplicationException>(() => LevelSetLoader.LoadXmlLevelSet(
				WriteLevelSet(Tile("a", "type=\"wall\"") + Tile("a", "type=\"floor\""), map))).Message);
		}

		[Fact]
		public void LevelNumbersReadTheSameWhereTheDeviceWritesACommaForTheDecimalPoint()
		{
			CultureInfo device = CultureInfo.CurrentCulture;
			// German formatting writes a comma for the decimal point, so reading the numbers with
			// the current culture would not give 0.2 and 0.5; the finally block restores the
			// culture for the tests that follow.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				string map = string.Concat(System.Linq.Enumerable.Repeat(Row, 10));
				LevelSet set = LevelSetLoader.LoadXmlLevelSet(WriteLevelSet(Tile("w", "probability=\"0.2\"") + Tile("w", ""), map));
				Assert.Equal(new float?[] { 0.2f, 0.8f }, set.SymbolToTileInfoMap["w"].ConvertAll(t => t.Probability).ToArray());
				Dictionary<string, string> burrow = new Dictionary<string, string> { { "burrowToNext", "true" }, { "burrowTime", "0.5" } };
				Assert.Equal(0.5f, ActorWayPoint.MakeActorWayPoint(11, 6, 30, ActorAction.DirectionOfTravel.NONE, burrow).BurrowTime);
			}
			finally
			{
				CultureInfo.CurrentCulture = device;
			}
		}

		[Fact]
		public void AnActionMatchesOnlyItsOwnDirectionWhereUpAndNoneStandForEachOther()
		{
			ActorAction up = new ActorAction(ActorAction.AnimationType.Move, ActorAction.DirectionOfTravel.UP);
			ActorAction none = new ActorAction(ActorAction.AnimationType.Move, ActorAction.DirectionOfTravel.NONE);
			ActorAction left = new ActorAction(ActorAction.AnimationType.Move, ActorAction.DirectionOfTravel.LEFT);
			Assert.True(up.Equals(none) && none.Equals(up));
			// Equal objects need equal hash codes to find each other as dictionary keys, so UP and
			// NONE must hash alike.
			Assert.Equal(up.GetHashCode(), none.GetHashCode());
			Assert.False(left.Equals(up) || up.Equals(left));
			Assert.False(none.Equals(left) || left.Equals(none));
		}

		[Fact]
		public void ShapesCollideOnlyWhenTheyOverlap()
		{
			Assert.True(VectorHelper.AreCirclesColliding(0, 0, 0.3f, 0.5f, 0, 0.3f));
			// The centres lie 0.5 apart. Radii of 0.3 and 0.3 reach 0.6 and overlap, while 0.25
			// and 0.25 reach exactly 0.5 and only touch, which does not count.
			Assert.False(VectorHelper.AreCirclesColliding(0, 0, 0.25f, 0.5f, 0, 0.25f));
			// Circle against the rectangle from (1,1) to (3,2): beside an edge, and near a corner.
			Assert.True(VectorHelper.AreCircleAndRectColliding(0.6f, 1.5f, 0.5f, 1, 1, 2, 1));
			// The nearest corner (1,1) lies about 0.57 from (0.6,0.6), beyond the radius 0.5, even
			// though the centre is only 0.4 from each edge line; from (0.8,0.8) that corner lies
			// about 0.28 away.
			Assert.False(VectorHelper.AreCircleAndRectColliding(0.6f, 0.6f, 0.5f, 1, 1, 2, 1));
			Assert.True(VectorHelper.AreCircleAndRectColliding(0.8f, 0.8f, 0.5f, 1, 1, 2, 1));
			Assert.True(VectorHelper.AreRectanglesColliding(0, 0, 2, 2, 1, 1, 2, 2));
			// The second pair share only the edge at x = 1, which does not count as colliding.
			Assert.False(VectorHelper.AreRectanglesColliding(0, 0, 1, 1, 1, 0, 1, 1));
		}

		[Fact]
		public void CellsOffTheMapAreBlocked()
		{
			bool[,] map = new bool[15, 10];
			map[3, 4] = true;
			Assert.True(CollisionMapHelper.GetCollisionMapValueFor(map, 3, 4));
			// A true cell is blocked, so (3,4) reads true and the open cell at (4.9,4.2) reads
			// false; the first index runs 0 to 14 and the second 0 to 9.
			Assert.False(CollisionMapHelper.GetCollisionMapValueFor(map, 4.9f, 4.2f));
			Assert.True(CollisionMapHelper.GetCollisionMapValueFor(map, 15, 0));
			Assert.True(CollisionMapHelper.GetCollisionMapValueFor(map, 0, -1));
			// Indices past either end of the map, and a null map, all read as blocked.
			Assert.True(CollisionMapHelper.GetCollisionMapValueFor(null, 0, 0));
		}

		[Fact]
		public void AnInterestIsAlsoFoundFromTheOtherSide()
		{
			ActorActionInterestRegister hero = new ActorActionInterestRegister("hero");
			hero.AddActionInterest(ActionType.Collision, "baddie");
			hero.AddActionInterest(ActionType.Collision, "trap");
			ActorActionInterestRegisterCollection interests = new ActorActionInterestRegisterCollection();
			interests.AddActionInterestRegister(hero);

			// The interests come back in the order they were added.
			Assert.Equal(new[] { "baddie", "trap" }, interests.GetActionInterestRegisterForClass("hero").GetInterestsForAction(ActionType.Collision));
			Assert.Equal(new[] { "hero" }, interests.GetReverseLookupActionInterestRegisterForClass("trap").GetInterestsForAction(ActionType.Collision));
			// trap registered nothing itself, so the forward lookup finds no register, while the
			// reverse lookup built from hero's interests does.
			Assert.Null(interests.GetActionInterestRegisterForClass("trap"));
		}
	}
}
