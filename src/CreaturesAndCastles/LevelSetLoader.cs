/*
 * Reads a level-set XML document into a LevelSet, and later reads one level at a time from it into
 * a LevelInfo. LoadXmlLevelSet loads the media, the tileset, the actor definitions, the interest
 * registers and the level ids. LoadLevelFromFile reads the tile and actor tables that
 * LoadXmlLevelSet fills, so LoadXmlLevelSet must run first. Loading a level splits the map rows
 * into tokens, removes tiles enclosed by occluding tiles and picks edge overlay symbols for the
 * rest. It then places each tile with a weighted random pick per symbol, derives shadow tiles, and
 * builds actor paths and a navigator. Progress goes out through static events, driven by counters
 * kept in static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{

	/// <summary>
	/// Has only static members; the private constructor below stops instances from being created.
	/// </summary>
	public class LevelSetLoader
	{

		/// <summary>
		/// Progress counters shared by every level load. LoadLevel resets them, and
		/// LoadLevelTilemap and LoadLevelActors both advance _levelElementsLoaded against the same
		/// total.
		/// </summary>
		static float _levelElementsLoaded;
		static float _levelElementsToLoad;


		private LevelSetLoader() { }
		//
		// GetLevelSetDimensions
		//

		public static LevelSetDimensions GetLevelSetDimensions(string levelSetXmlFile)
		{

			XmlDocument doc = new XmlDocument();
			doc.Load(levelSetXmlFile);

			XmlNode levelSetNode = doc.SelectSingleNode("/levelset"); /*root node*/
			int Width = levelSetNode.GetNodeAttributeValueAsInt("w");
			int Height = levelSetNode.GetNodeAttributeValueAsInt("h");
			int TileSize = 32;
			string TileSizeAttrib = levelSetNode.GetNodeAttributeValue("tileSizeInPixels", "32");
			string HiScoreId = levelSetNode.GetNodeAttributeValue("hiScoreId");
			int GoldPerLevel = levelSetNode.GetNodeAttributeValueAsInt("goldPerLevel", 500);

			string name = levelSetNode.GetNodeAttributeValue("name");
			if (TileSizeAttrib.EndsWith("x"))
			{
				/*e.g. 2x scale */
				TileSizeAttrib = TileSizeAttrib.TrimEnd("x".ToCharArray());
				TileSize = Convert.ToInt32(TileSizeAttrib);
			}
			return new LevelSetDimensions(name, Width, Height, TileSize, HiScoreId, GoldPerLevel);
		}

		/// <summary>
		/// This is an iterator, so the file is loaded only when enumeration begins, and each
		/// level's file is read as its entry is reached. Id and loadingInfo always come from the
		/// set file. Name, footprint count and time come from the redirect file's root "level" node
		/// when a redirect attribute is present.
		/// </summary>
		public static IEnumerable<MinimalLevelInfo> GetMinimalLevelInfo(string levelSetXmlFile)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(levelSetXmlFile);

			XmlNodeList levelNodes = doc.SelectNodes("levelset/levels/level");
			foreach (XmlNode levelNode in levelNodes)
			{
				int Id = levelNode.GetNodeAttributeValueAsInt("id");
				string RedirectFiles = levelNode.GetNodeAttributeValue("redirect");
				string LoadingInfo = levelNode.GetNodeAttributeValue("loadingInfo");
				XmlNode infoNode = levelNode;
				if (RedirectFiles != null)
				{
					XmlDocument leveldoc = new XmlDocument();
					leveldoc.Load(RedirectFiles);
					infoNode = leveldoc.SelectSingleNode("/level");
				}
				string Name = infoNode.GetNodeAttributeValue("name");
				int optimalCount = infoNode.GetNodeAttributeValueAsInt("optimalFootprintCount");
				float optimalTime = infoNode.GetNodeAttributeValueAsFloat("optimalTime", 0.0f);
				yield return new MinimalLevelInfo()
				{
					Index = Id,
					Name = Name,
					OptimalFootprintCount = optimalCount,
					OptimalTime = optimalTime,
					LoadingInfo = LoadingInfo
				};
			}
			yield break;
		}
		/// <summary>
		/// Parses "key=value" pairs separated by semicolons. For example, "a=1; b=2" gives a→"1"
		/// and "b"→"2": keys are trimmed but values are not. Empty or whitespace input gives an
		/// empty dictionary. A repeated key keeps the last value.
		/// </summary>
		private static Dictionary<string, string> ReadTags(string Tags)
		{

			Dictionary<string, string> tagDictionary = new Dictionary<string, string>();

			if (Tags == null || Tags.Trim().Length == 0) { return tagDictionary; }
			Tags = Tags.Trim();

			string[] tags = Tags.Split(';'.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach (string tag in tags)
			{
				// Empty pieces are dropped, so "a=" yields one piece and "a=b=c" yields three.
				// Either one throws as malformed below.
				string[] bits = tag.Split('='.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (bits.Length != 2)
				{
					throw new ApplicationException("Malformed tag");
				}
				tagDictionary[bits[0].Trim()] = bits[1];
			}
			return tagDictionary;

		}

		static void LoadiPadBorder(LevelSet levelSet, XmlNode levelSetNode)
		{
		}

		private static void LoadFonts(LevelSet levelSet, XmlNode levelSetNode)
		{
			// Every font node gets the same fixed file at size 30. The node's text serves only as
			// the key the font is stored under.
			XmlNodeList nodes = levelSetNode.SelectNodes("media/fonts/font");
			foreach (XmlNode node in nodes)
			{
				Font font = new Font("/Application/Content/Fonts/CrashLandingBB.ttf", 30, FontStyle.Regular);
				levelSet.AddFont(node.InnerText, font);
			}
		}
        
        /// <summary>
        /// A path starting with "//" searches the whole document, not just the context node, so
        /// this counts every frame and tile element in the file.
        /// </summary>
        static int CountLevelSetElementsToLoad(XmlNode levelSetNode)
        {
            int frames = levelSetNode.SelectNodes("//frame").Count;
            int tiles = levelSetNode.SelectNodes("//tile").Count;
            return frames + tiles;
        }

		/// <summary>
		/// Each media element is optional. When an element is absent, its property is left as it
		/// was.
		/// </summary>
		static void LoadMusicAndSound(LevelSet levelSet, XmlNode levelSetNode)
		{
			XmlNode mediaNode = levelSetNode.SelectSingleNode("media/music");
			if (mediaNode != null)
			{
				levelSet.Music = mediaNode.InnerText;
				levelSet.LoopMusic = mediaNode.GetNodeAttributeValueAsBoolean("loop");
			}
			mediaNode = levelSetNode.SelectSingleNode("media/winmusic");
			if (mediaNode != null)
			{
				levelSet.WinMusic = mediaNode.InnerText;
			}
			mediaNode = levelSetNode.SelectSingleNode("media/losemusic");
			if (mediaNode != null)
			{
				levelSet.LoseMusic = mediaNode.InnerText;
			}
			mediaNode = levelSetNode.SelectSingleNode("media/sound[@name='win']");
			if (mediaNode != null)
			{
				levelSet.WinSound = mediaNode.InnerText;
			}
			mediaNode = levelSetNode.SelectSingleNode("media/sound[@name='lose']");
			if (mediaNode != null)
			{
				levelSet.LoseSound = mediaNode.InnerText;
			}
		}
		/// <summary>
		/// Groups tile definitions by map symbol, so one symbol can have several visual variants.
		/// It then fixes each variant's probability, which SelectTile uses to choose between them.
		/// </summary>
		static void LoadTileset(LevelSet levelSet, XmlNode levelSetNode)
		{
			XmlNodeList tileNodes = levelSetNode.SelectNodes("media/tileset/tile");
			foreach (XmlNode tileNode in tileNodes)
			{

				string mapsymbol = tileNode.GetNodeAttributeValue("mapsymbol");
				string type = tileNode.GetNodeAttributeValue("type");
				Dictionary<string, string> tileDictionary = ReadTags(tileNode.GetNodeAttributeValue("tags"));

				string fileName = null;
				// The source rectangle is turned into corner coordinates: the left/top and
				// right/bottom edges in texture pixels.
				Rectangle? srcRectangle = TextureLoadHelper.LoadTextureInformationFromXmlNode(tileNode, out fileName, true);
				float u = srcRectangle.Value.X;
				float v = srcRectangle.Value.Y;
				float u1 = srcRectangle.Value.X + srcRectangle.Value.Width;
				float v1 = srcRectangle.Value.Y + srcRectangle.Value.Height;
				string probability = tileNode.GetNodeAttributeValue("probability");

				// A "*" probability is a wildcard, handled the same as an absent value. Both
				// become null and receive a share of whatever probability is left over below.
				if (probability == "*") { probability = null; }
				if (!levelSet.SymbolToTileInfoMap.ContainsKey(mapsymbol))
				{
					levelSet.SymbolToTileInfoMap[mapsymbol] = new List<TileInfo>();
				}
				TileInfo tileinfo = new TileInfo(fileName, type, u, v, u1, v1, (probability == null) ? (float?)null : probability.ToSingleSafe(), tileDictionary);
				levelSet.SymbolToTileInfoMap[mapsymbol].Add(tileinfo);

			}
			
			/*
			 * ok now we need to normalise the probabilities. 
			 * There are 3 cases:-
			   1)	Zero specified: Each individual probability for these tiles is 1/n eg 50/50 for 2 tiles
			   2)	  Some specified: 
						Total the non-zero ones into a total and divide each by this value to obtain normalised probabilities for these
						Any zero probability tiles are added in with the remaining percentage up to 100% eg say 0.2 was specified for one of 3 tiles then the remaining 0.8 is divided between the other two tiles 0.4 each
				3)  All Specified:
						Total the individual one divide the individual ones by this total.
			 */

			foreach (string mapsymbol in levelSet.SymbolToTileInfoMap.Keys)
			{
				// Only the list's contents change here, never the dictionary, so iterating over
				// Keys stays valid.
				List<TileInfo> tileList = levelSet.SymbolToTileInfoMap[mapsymbol];

				// A lone variant always gets 1.0, whatever probability was written for it.
				if (tileList.Count == 1) { tileList[0].Probability = 1.0f; }
				else
				{

					bool allSameType = tileList.Select((x) => x.TileType).Distinct().Count() == 1;
					if (!allSameType)
					{
						throw new ApplicationException(string.Format("Tiles  with map symbol '{0}' are of differing types", mapsymbol));
					}


					var definedTileProbabilityEnumerable = tileList.Where((x) => x.Probability.HasValue);
					float definedTileProbabilityTotal = definedTileProbabilityEnumerable.Select((y) => y.Probability).Sum().HasValue
															? definedTileProbabilityEnumerable.Select((y) => y.Probability).Sum().Value
															: 0;
					var undefinedTileProbabilityList = tileList.Where((x) => x.Probability.HasValue == false);

					int undefinedTileCount = undefinedTileProbabilityList.Count();
					// Scaling happens only when the explicit total is above 1; for example, 2 and
					// 2 become 0.5 each. When every variant is explicit and the total is 1 or
					// less, the values are kept as given.
					if (definedTileProbabilityTotal > 1)
					{
						if (undefinedTileCount > 0)
						{
							throw new ApplicationException("Cannot have wildcard tile probabilities with sum > 1");
						}
						// The lazy query is copied into a list before it is changed. The filter
						// still matches after the change, because every item keeps a value.
						foreach (TileInfo tile in definedTileProbabilityEnumerable.ToList())
						{
							tile.Probability = tile.Probability / definedTileProbabilityTotal;
						}
					}

					if (undefinedTileCount > 0)
					{
						// Example: for one tile at 0.2 and two wildcards, each wildcard gets (1 −
						// 0.2) / 2 = 0.4. After this step, every tile in the group has a
						// probability, which SelectTile depends on.
						float individualUndefinedTileProbability = (1 - definedTileProbabilityTotal) / undefinedTileCount;
						foreach (TileInfo tile in undefinedTileProbabilityList)
						{
							tile.Probability = individualUndefinedTileProbability;
						}
					}
				}
			}
		}


		static void LoadActorDefinitions(LevelSet levelSet, XmlNode levelSetNode)
		{

			// Maps each animation type's lowercase name to its enum value. An animation's "name"
			// attribute must match one of these lowercase names exactly, or the lookup below
			// throws.
			Dictionary<string, ActorAction.AnimationType> actionDict = new Dictionary<string, ActorAction.AnimationType>();
			foreach (string name in Enum.GetNames(typeof(ActorAction.AnimationType)))
			{
				actionDict[name.ToLower()] = (ActorAction.AnimationType)Enum.Parse(typeof(ActorAction.AnimationType), name);

			}

			XmlNodeList actors = levelSetNode.SelectNodes("media/actorset/actor");
			foreach (XmlNode actorNode in actors)
			{

				// Hyphens in the XML type are changed to underscores to match enum identifiers;
				// for example, "grim-reaper" becomes grim_reaper.
				string actorType = actorNode.GetNodeAttributeValue("type").Replace("-", "_");
				ActorDefinitionInfo.ActorTypeEnum actorTypeEnum = (ActorDefinitionInfo.ActorTypeEnum)Enum.Parse(typeof(ActorDefinitionInfo.ActorTypeEnum), actorType);
				if (levelSet.ActorDefinitions.ContainsKey(actorTypeEnum))
				{
					/* allow actorDefinition to be defined once only */
					throw new ApplicationException(String.Format("Actor Definition '{0}' defined more than once", actorTypeEnum));
				}
				string classToInstantiate = actorNode.GetNodeAttributeValue("class", actorTypeEnum.ToString()); /* default to actor type */
				Dictionary<string, string> Tags = ReadTags(actorNode.GetNodeAttributeValue("tags"));
				float width = actorNode.GetNodeAttributeValueAsFloat("w", 1.0f);
				float height = actorNode.GetNodeAttributeValueAsFloat("h", 1.0f);
				ActorDefinitionInfo actorDefinition = new ActorDefinitionInfo(actorTypeEnum, classToInstantiate, Tags, width, height);

				XmlNodeList animations = actorNode.SelectNodes("animation");
				if (animations.Count == 0)
				{
					throw new ApplicationException(String.Format("Actor Definition '{0}' contains no animation nodes", actorTypeEnum));
				}
				foreach (XmlNode animation in animations)
				{
					string animName = animation.GetNodeAttributeValue("name");
                    ActorAction.AnimationType animationName = actionDict[animName];
					// The direction defaults to "up". It is upper-cased before parsing, so the
					// enum names are matched in upper case.
					ActorAction.DirectionOfTravel direction = (ActorAction.DirectionOfTravel)Enum.Parse(typeof(ActorAction.DirectionOfTravel), animation.GetNodeAttributeValue("direction", "up").ToString().ToUpper());
					XmlNodeList frames = animation.SelectNodes("frame");
					if (frames.Count == 0)
					{
						throw new ApplicationException(String.Format("Actor Definition '{0}', Animation '{1}' contains no frames", actorTypeEnum, animationName));
					}

					string animTint = animation.GetNodeAttributeValue("tint", "FFFFFFFF");
					Dictionary<string, string> animTags = ReadTags(animation.GetNodeAttributeValue("tags"));
					ActorAnimationInfo animationInfo = new ActorAnimationInfo(animationName, direction, animTags);

					foreach (XmlNode frame in frames)
					{
						string ticksStr = frame.GetNodeAttributeValue("ticks");
						// "*" gives a frame length of int.MaxValue. Any other value must parse as
						// an integer.
						int ticks = ticksStr == "*" ? int.MaxValue : Convert.ToInt32(ticksStr);
						string soundName = frame.GetNodeAttributeValue("sound");
						string frameTint = frame.GetNodeAttributeValue("tint", "");
						// A frame with no tint of its own inherits its animation's tint.
						if (frameTint.Length == 0) { frameTint = animTint; } /* default to animation tint */

						string fileName = null;
						Rectangle? srcRectangle = TextureLoadHelper.LoadTextureInformationFromXmlNode(frame, out fileName, true);
						float x = srcRectangle.Value.X;
						float y = srcRectangle.Value.Y;
						float x1 = srcRectangle.Value.X + srcRectangle.Value.Width;
						float y1 = srcRectangle.Value.Y + srcRectangle.Value.Height;
						animationInfo.FrameInfo.Add(new ActorAnimationFrameInfo(animationInfo, fileName, ticks, x, y, x1, y1, frameTint.ColorFromHex(), soundName));
					
					}
					// Animations are keyed by name plus direction. A second animation with the
					// same pair replaces the first.
					actorDefinition.AnimationInfo[new ActorAction(animationInfo.Name, animationInfo.Direction)] = animationInfo;

				}
				levelSet.ActorDefinitions[actorTypeEnum] = actorDefinition;
			}
			
		}

		/// <summary>
		/// Turns the edge codes from ProcessOccludedTiles into overlay tiles, with one randomly
		/// chosen variant per code. Those codes must therefore exist as map symbols in the tileset.
		/// </summary>
		private static IEnumerable<PositionedTile> BuildOcclusionMap(LevelSet levelSet, string[,] occlusionMap)
		{
			List<PositionedTile> tiles = new List<PositionedTile>();
			for (int y = 0; y < levelSet.LevelHeight; y++)
			{
				// Uses y − 1, so the depth is 1/height above the base tile row. With a height of
				// 10, row 0 gets 1.1 here and 1.0 in LoadLevelTilemap.
				float levelDepth = ((float)levelSet.LevelHeight - ((float)y-1)) / (float)levelSet.LevelHeight;
				for (int x = 0; x < levelSet.LevelWidth; x++)
				{

					if (occlusionMap[x, y] == null)
					{
						continue;
					}
					string tileSymbol = occlusionMap[x, y];
					TileInfo tileInfo = SelectTile(levelSet.SymbolToTileInfoMap[tileSymbol]);
					tiles.Add(new PositionedTile(x, y, levelDepth, 64f, 64f, tileInfo));
				}
			}
			return tiles;
		}

		/// <summary>
		/// Adds a shadow tile to each cell that casts no shadow itself, choosing its shape from the
		/// three neighbours that can shade it.
		/// </summary>
		protected static IEnumerable<PositionedTile> BuildShadowMap(LevelSet levelSet, byte[,] shadowMap)
		{
			List<PositionedTile> tiles = new List<PositionedTile>();
			for (int y = 0; y < levelSet.LevelHeight; y++)
			{
				float levelDepth = ((float)levelSet.LevelHeight - ((float)y-1)) / (float)levelSet.LevelHeight;
				for (int x = 0; x < levelSet.LevelWidth; x++)
				{
					if (shadowMap[x, y] == 0)
					{
						// A three-digit symbol built from the left, upper-left and upper
						// neighbours (1 = casts a shadow). Cells beyond the map edge count as 1,
						// so cell (0,0) gives "111". A cell whose left neighbour casts a shadow
						// and whose other two neighbours do not gives "100".
						string tileSymbol = string.Format("{0}{1}{2}", (x > 0      ? shadowMap[x - 1, y]     : 1),
																	   (x > 0 && y > 0 ? shadowMap[x - 1, y - 1] : 1), 
																	   (          y > 0 ? shadowMap[x,     y - 1] : 1));
						// No neighbour casts a shadow, so no tile is needed. Every other
						// combination must exist as a tileset symbol.
						if (tileSymbol == "000") { continue; }
						TileInfo tileInfo = SelectTile(levelSet.SymbolToTileInfoMap[tileSymbol]);
						tiles.Add(new PositionedTile(x, y, levelDepth, 64f, 64f, tileInfo));
					}
				}
			}
			return tiles;
		}


		/// <summary>
		/// Works in two passes. The first clears every tile that is tagged removableByOcclusion and
		/// whose in-bounds neighbours all carry causesOcclusion. The second gives each surviving
		/// tile an edge code describing where it borders cleared cells or the map edge. The
		/// caller's array is changed in place: cleared cells become null, and LoadLevelTilemap
		/// skips them.
		/// </summary>
		private static string[,] ProcessOccludedTiles(LevelSet levelSet, ref string[,] mapTokens)
		{
			/* for simplicity this overwrites the supplied mapTokens */
			string[,] occlusionMap = new string[levelSet.LevelWidth, levelSet.LevelHeight];
			List<Vector2> tilesForRemoval = new List<Vector2>();
			for (int y = 0; y < levelSet.LevelHeight; y++)
			{
				for (int x = 0; x < levelSet.LevelWidth; x++)
				{
					string mapSymbol = mapTokens[x, y];
					if (!levelSet.SymbolToTileInfoMap.ContainsKey(mapSymbol))
					{
						throw new ApplicationException(string.Format("TileInfo for map symbol '{0}' not found", mapSymbol));
					}

					// Only the first variant's tags are read, so the tags are assumed to be the
					// same across a symbol's variants.
					TileInfo tile1 = levelSet.SymbolToTileInfoMap[mapSymbol].First();
					if (!tile1.GetTagAsType<bool>("removableByOcclusion"))
					{
						continue; /*cannot be removed by occclusion*/
					}

					bool isRemovable = true;
					for (int widthOffset = -1; widthOffset <= 1; widthOffset++)
					{
						for (int heightOffset = -1; heightOffset <= 1; heightOffset++)
						{
							if (widthOffset == 0 && heightOffset == 0) { continue; }
							int compareX = x + widthOffset;
							int compareY = y + heightOffset;
							if (compareX < 0 || compareX >= levelSet.LevelWidth) { continue; }
							if (compareY < 0 || compareY >= levelSet.LevelHeight) { continue; }
							string compareSymbol = mapTokens[compareX, compareY];
							TileInfo tile2 = levelSet.SymbolToTileInfoMap[compareSymbol].First();
							if (tile2.GetTagAsType<bool>("causesOcclusion"))
							{
								continue; /*this tile can be removed */
							}
							isRemovable = false;
						}
					}
					if (isRemovable)
					{
						tilesForRemoval.Add(new Vector2(x, y));
					}
				}
			}
			// Removal waits until the whole scan is done, so every decision above sees the
			// original map and not one that is partly cleared.
			foreach (Vector2 tileForRemoval in tilesForRemoval)
			{
				mapTokens[(int)tileForRemoval.X, (int)tileForRemoval.Y] = null;
			}
			/*now we need to remodel the surrounding tiles*/
			for (int y = 0; y < levelSet.LevelHeight; y++)
			{
				for (int x = 0; x < levelSet.LevelWidth; x++)
				{
					// The checks run from most to least specific. First come two-sided corners,
					// then single sides, then opposite diagonal pairs, then single diagonals, and
					// the first match wins. Since the map edge counts as empty, every tile in the
					// top row gets at least "T", "LT" or "RT". A tile with all eight neighbours
					// present gets no code and no overlay.
					if (mapTokens[x, y] == null) { continue; }
					int xLess = x - 1;
					int xMore = x + 1;
					int yLess = y - 1;
					int yMore = y + 1;
					if (GetMapSymbolForOcclusionAt(x, yLess, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xLess, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "LT";
					}
					else if (GetMapSymbolForOcclusionAt(x, yLess, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xMore, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "RT";
					}
					else if (GetMapSymbolForOcclusionAt(x, yMore, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xLess, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "LB";
					}
					else if (GetMapSymbolForOcclusionAt(x, yMore, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xMore, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "RB";
					}
					else if (GetMapSymbolForOcclusionAt(x, yLess, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "T";
					}
					else if (GetMapSymbolForOcclusionAt(xLess, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "L";
					}
					else if (GetMapSymbolForOcclusionAt(xMore, y, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "R";
					}
					else if (GetMapSymbolForOcclusionAt(x, yMore, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "B";
					}
					else if (GetMapSymbolForOcclusionAt(xLess, yLess, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xMore, yMore, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "TLBR";
					}
					else if (GetMapSymbolForOcclusionAt(xMore, yLess, levelSet, ref mapTokens, x, y) == null && GetMapSymbolForOcclusionAt(xLess, yMore, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "TRBL";
					}
					else if (GetMapSymbolForOcclusionAt(xLess, yLess, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "TL";
					}
					else if (GetMapSymbolForOcclusionAt(xMore, yLess, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "TR";
					}
					else if (GetMapSymbolForOcclusionAt(xLess, yMore, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "BL";
					}
					else if (GetMapSymbolForOcclusionAt(xMore, yMore, levelSet, ref mapTokens, x, y) == null)
					{
						occlusionMap[x, y] = "BR";
					}

				}
			}			
			return occlusionMap;
		}
		/// <summary>
		/// Treats coordinates outside the map as empty (null), the same as a cleared cell.
		/// </summary>
		private static string GetMapSymbolForOcclusionAt(int x, int y, LevelSet levelSet, ref string[,] mapTokens, int sx, int sy)
		{
			if (x < 0 || x >= levelSet.LevelWidth) { return null; }
			if (y < 0 || y >= levelSet.LevelHeight) { return null; }
			return (mapTokens[x, y]);
		}

		/// <summary>
		/// Needs exactly LevelHeight row nodes, which LoadLevel checks beforehand. Each row must
		/// split on spaces into exactly LevelWidth tokens. The shadow map is filled while the tiles
		/// are placed, so shadow tiles can only be built after this loop.
		/// </summary>
		static void LoadLevelTilemap(LevelSet levelSet, LevelInfo level, XmlNodeList levelMapRowNodes)
		{
			byte[,] shadowMap = new byte[levelSet.LevelWidth, levelSet.LevelHeight];
			string[,] mapTokens = new string[levelSet.LevelWidth, levelSet.LevelHeight]; /* we store pre tokenised map so that we can process it */
			int row = 0;
			foreach (XmlNode rowNode in levelMapRowNodes)
			{
				string rowContent = rowNode.InnerText;
				string[] mapRowTokens = rowContent.Split(" ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				if (mapRowTokens.Length != levelSet.LevelWidth)
				{
					throw new ApplicationException(string.Format("Incorrect number of tokens in a row in level '{0}'", level.Id));
				}
				for (int column = 0; column < levelSet.LevelWidth; column++)
				{
					mapTokens[column, row] = mapRowTokens[column];
				}

				row++;
			}
			// Occlusion is processed before placement, so cleared cells are left out of the base
			// tile layer, and they stay 0 in the shadow map.
			string[,] occlusionMap = ProcessOccludedTiles(levelSet, ref mapTokens);
			level.PositionedOcclusionOverlayTiles.AddRange(BuildOcclusionMap(levelSet, occlusionMap));

			for (int y = 0; y < levelSet.LevelHeight; y++)
			{
				List<PositionedTile> tiles = new List<PositionedTile>();
				// Depth shrinks linearly from 1.0 at row 0 toward 1/height at the bottom row.
				float levelDepth = ((float)levelSet.LevelHeight - ((float)y)) /  (float)levelSet.LevelHeight;

				for (int x = 0; x < levelSet.LevelWidth; x++)
				{
					string mapSymbol = mapTokens[x, y];
					if (mapSymbol == null)
					{
						continue;
					}

					if (!levelSet.SymbolToTileInfoMap.ContainsKey(mapSymbol))
					{
						throw new ApplicationException(string.Format("TileInfo for map symbol '{0}' not found", mapSymbol));
					}

					TileInfo tileInfo = SelectTile(levelSet.SymbolToTileInfoMap[mapSymbol]);
					tiles.Add(new PositionedTile(x, y, levelDepth, 64f, 64f, tileInfo));
					// A cell casts a shadow only when its chosen variant's "castshadow" tag is
					// exactly "true".
					byte castShadow = tileInfo.GetTag("castshadow") == "true" ? (byte)1 : (byte)0;
					shadowMap[x, y] = castShadow;
                    // The postfix increment reports the count before this tile, so the first
                    // report is 0/total. Cleared cells never increment, so the tilemap can finish
                    // below its share of the total.
                    OnLoadingPercent(_levelElementsLoaded++ / _levelElementsToLoad);
				}
				level.PositionedTiles.AddRange(tiles.ToArray());
			}
			IEnumerable<PositionedTile> shadowTiles = BuildShadowMap(levelSet, shadowMap);
			level.PositionedShadowTiles.AddRange(shadowTiles);
		}

		/// <summary>
		/// Every level's first path is a grim_reaper placed at the origin with one DOWN waypoint
		/// and no tags. This lookup throws if the set defines no grim_reaper actor.
		/// </summary>
		private static void LoadLevelActors(LevelSet levelSet, LevelInfo level, XmlNodeList actorNodes)
		{
			ActorPathInfo gr = ActorPathInfo.MakeActorPathInfo(levelSet.ActorDefinitions[ActorDefinitionInfo.ActorTypeEnum.grim_reaper]);
			gr.WayPoints.Add(new ActorWayPoint(0, 0, 0, 0, ActorAction.DirectionOfTravel.DOWN, null));
			level.ActorPathInfo.Add(gr);
			foreach (XmlNode actorNode in actorNodes)
			{
				string type = actorNode.GetNodeAttributeValue("type").Replace("-", "_");
				ActorDefinitionInfo.ActorTypeEnum actorType = (ActorDefinitionInfo.ActorTypeEnum)Enum.Parse(typeof(ActorDefinitionInfo.ActorTypeEnum), type);
				if (!levelSet.ActorDefinitions.ContainsKey(actorType))
				{
					throw new ArgumentException(string.Format("Actor type '{0}' not defined", actorType));
				}
				Dictionary<string, string> actorTags = ReadTags(actorNode.GetNodeAttributeValue("tags"));
				ActorPathInfo actorPath = ActorPathInfo.MakeActorPathInfo(levelSet.ActorDefinitions[actorType], actorTags);

				string specificTint = actorNode.GetNodeAttributeValue("tint");
				if (specificTint != null)
				{
					actorPath.HasSpecificTint = true;
					actorPath.SpecificTint = specificTint.ColorFromHex();
				}
				else
				{
					actorPath.HasSpecificTint = false;
				}

				XmlNodeList wayPoints = actorNode.SelectNodes("waypoint");
				if (wayPoints.Count == 0)
				{
					throw new ArgumentException(string.Format("Actor Paths must have a minimum of one waypoint in level {0}", level.Id));
				}
				foreach (XmlNode wayPointNode in wayPoints)
				{
					// Waypoint text is "x,y". Coordinates after the second are ignored.
					string[] coordStr = wayPointNode.InnerText.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (coordStr.Length < 2)
					{
						throw new ArgumentException(string.Format("Not enough coordinates in waypoint in level {0}", level.Id));
					}
					float x = coordStr[0].ToSingleSafe();
					float y = coordStr[1].ToSingleSafe();
					string wait = wayPointNode.GetNodeAttributeValue("wait");
					// "*" makes the wait last int.MaxValue ticks. Any other value must parse as an
					// integer.
					int ticks = wait == "*" ? int.MaxValue : Convert.ToInt32(wait);
					// When the direction is absent or NONE, the "facing" attribute is used
					// instead; it too falls back to NONE.
					ActorAction.DirectionOfTravel direction = (ActorAction.DirectionOfTravel)Enum.Parse(typeof(ActorAction.DirectionOfTravel), wayPointNode.GetNodeAttributeValue("direction", "NONE").ToUpper());
					if (direction == ActorAction.DirectionOfTravel.NONE)
					{
						direction = (ActorAction.DirectionOfTravel)Enum.Parse(typeof(ActorAction.DirectionOfTravel), wayPointNode.GetNodeAttributeValue("facing", "NONE").ToUpper());
					}
					Dictionary<string, string> Tags = ReadTags(wayPointNode.GetNodeAttributeValue("tags"));
					actorPath.WayPoints.Add(ActorWayPoint.MakeActorWayPoint(x, y, ticks, direction, Tags));
				}

				level.ActorPathInfo.Add(actorPath);
				OnLoadingPercent(_levelElementsLoaded++ / _levelElementsToLoad);
			}

		}

		/// <summary>
		/// Reloads the set file on every call and needs exactly one level whose id matches. The
		/// finally block raises the finished event even when loading throws, so the started and
		/// finished events always come in pairs.
		/// </summary>
		public static LevelInfo LoadLevelFromFile(LevelSet levelSet, int LevelId)
		{
            XmlDocument doc = new XmlDocument();
            try
            {
                OnLoadingStarted();
                doc.Load(levelSet.Filename);
                System.Xml.XPath.XPathNavigator navigator = doc.CreateNavigator();
                string levelRootXPath = String.Format("levelset/levels/level[@id='{0}']", LevelId.ToString());
                System.Xml.XPath.XPathNodeIterator nodeIterator = navigator.Select(levelRootXPath);
                if (nodeIterator.Count != 1) throw new ApplicationException("Can't find unique node");
                XmlNode levelNode = new XmlNodesEnumerable(nodeIterator).ToArray()[0];
                return LoadLevel(levelSet, levelNode);
            }
            finally
            {
                OnLoadingFinished();
            }
		}

		/// <summary>
		/// Id and loadingInfo are read before any redirect, so they always come from the set file.
		/// All other attributes come from the redirected node when there is one.
		/// </summary>
		private static LevelInfo LoadLevel(LevelSet levelSet, XmlNode levelNode)
		{

			int levelId = levelNode.GetNodeAttributeValueAsInt("id");
			string LoadingInfo = levelNode.GetNodeAttributeValue("loadingInfo"); /* for 'loading screen' */
			string levelFilePath = levelNode.GetNodeAttributeValue("redirect");
			XmlDocument doc;
			if (levelFilePath != null) /* load level data from separate file */
			{ 
				doc = new XmlDocument();
				doc.Load(levelFilePath);
				levelNode = doc.SelectSingleNode("/level");
			}
			string name = levelNode.GetNodeAttributeValue("name");
			string levelHint = levelNode.GetNodeAttributeValue("hint", "");
			string levelTint = levelNode.GetNodeAttributeValue("tint", "FFFFFFFF");
			int optimalFootprintCount = levelNode.GetNodeAttributeValueAsInt("optimalFootprintCount");
			float timeLimit = levelNode.GetNodeAttributeValueAsFloat("time", 60.0f);

			/* Tilemap */
			XmlNodeList levelMapRowNodes = levelNode.SelectNodes("map/row");
			if (levelMapRowNodes.Count != levelSet.LevelHeight)
			{
				throw new ApplicationException(String.Format("Incorrect number of rows in level '{0}', id={1}", name, levelId));
			}

			LevelInfo level = new LevelInfo(levelSet, levelId, name, levelHint, optimalFootprintCount, timeLimit, levelTint.ColorFromHex(), LoadingInfo);

			XmlNodeList actorNodes = levelNode.SelectNodes("actors/actor");
			// One unit of work per map cell plus one per actor. For example, a 10×8 map with 3
			// actors gives a total of 83.
			_levelElementsToLoad = actorNodes.Count + (levelSet.LevelHeight * levelSet.LevelWidth);
			_levelElementsLoaded = 0;
			OnLoadingPercent(0.0f);
			// The order matters. The actors are loaded after the tile layers, and the navigator is
			// built last, from the tiles this level has placed.
			LoadLevelTilemap(levelSet, level, levelMapRowNodes);
			LoadLevelActors(levelSet, level, actorNodes);
            OnLoadingPercent(1.0f);
			BuildNavigationMap(levelSet, level);

			return level;
		}

		private static void BuildNavigationMap(LevelSet levelSet, LevelInfo level)
		{
			// Builds the navigator from the grid GetTagMapForCondition returns for the tag
			// "traversable" with the value "false", using the set's tile size in pixels.
			bool[,] collisionMap = level.GetTagMapForCondition("traversable", "false");
			level.Navigator = new LevelNavigator(collisionMap, levelSet.LevelTileSizeInPixels);
		}

		private static void LoadLevelIds(LevelSet levelSet, XmlNode levelSetNode)
		{
			// Ids are registered in document order; this method does not check for duplicates.
			XmlNodeList levelNodes = levelSetNode.SelectNodes("levels/level");
			foreach (XmlNode levelNode in levelNodes)
			{
				int Id = levelNode.GetNodeAttributeValueAsInt("id");
				levelSet.AddLevelId(Id);
			}
		}

		private static void LoadActorInterestRegister(LevelSet levelSet, XmlNode levelSetNode)
		{
			// "//" matches actor interest registers anywhere in the document, not just under the
			// level-set node.
			XmlNodeList interestRegisters = levelSetNode.SelectNodes("//actorInterestRegister/actor");
			foreach (XmlNode interestRegister in interestRegisters)
			{
				string name = interestRegister.GetNodeAttributeValue("class");
				ActorActionInterestRegister actorActionInterest = new ActorActionInterestRegister(name);
				XmlNodeList interestClasses = interestRegister.SelectNodes("class");
				foreach (XmlNode interestClass in interestClasses)
				{
					string interestorClassName = interestClass.InnerText;
					string action = interestClass.GetNodeAttributeValue("action");
					// Enum.Parse here is case-sensitive, so the action attribute must match an
					// ActionType name exactly.
					ActionType actionType = (ActionType)Enum.Parse(typeof(ActionType), action);
					actorActionInterest.AddActionInterest(actionType, interestorClassName);
				}
				levelSet.ActorActionInterests.AddActionInterestRegister(actorActionInterest);
			}
		}

		public static LevelSet LoadXmlLevelSet(string levelSetXmlFile)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				
				// Reads the dimensions in a separate pass that loads the same file again.
				LevelSetDimensions levelSetDimensions = LevelSetLoader.GetLevelSetDimensions(levelSetXmlFile); /* load w, h, levelTileSize */

				doc.Load(levelSetXmlFile);
				XmlNode levelSetNode = doc.SelectSingleNode("/levelset"); /*root node*/

				string name = levelSetNode.GetNodeAttributeValue("name");

				LevelSet levelSet = new LevelSet(name, levelSetXmlFile, levelSetDimensions);

				OnLoadingPercent(0.0f);
				LoadMusicAndSound(levelSet, levelSetNode);
				LoadFonts(levelSet, levelSetNode);
				LoadiPadBorder(levelSet, levelSetNode);
				// The tileset and actor definitions loaded here are what later level loads look up
				// map symbols and actor types in. Levels themselves are not loaded here; only
				// their ids are recorded.
				LoadTileset(levelSet, levelSetNode);
				LoadActorDefinitions(levelSet, levelSetNode);
				LoadActorInterestRegister(levelSet, levelSetNode);

				LoadLevelIds(levelSet, levelSetNode);
				OnLoadingPercent(1.0f);
				return levelSet;
			}
			finally
			{
			}
		}
		/// <summary>
		/// One generator shared by every tile choice across all levels.
		/// </summary>
		private static Random _rnd = new Random();

		/// <summary>
		/// Chooses a variant by cumulative probability. For example, with 0.2, 0.4 and 0.4 and a
		/// random value of 0.5, the running totals are 0.2 and then 0.6, so the second tile is
		/// chosen. Since NextDouble is below 1, the last tile is the fallback when the totals stay
		/// under the random value.
		/// </summary>
		static TileInfo SelectTile(List<TileInfo> TileList)
		{
			if (TileList.Count == 1) { return TileList[0]; }
			float randomValue = (float)_rnd.NextDouble();
			float previousProbability = 0.0f;
			foreach (TileInfo tile in TileList)
			{
				previousProbability += (float)tile.Probability;
				if (randomValue <= previousProbability)
				{
					return tile;
				}
			}
			/* shouldn't get here */
			return TileList.Last();
		}

		/// <summary>
		/// Despite the name, the values passed are fractions from 0.0 to 1.0, not percentages.
		/// </summary>
		public delegate void LoadingPercentHandler(float PercentLoaded);
		/// <summary>
		/// A static event, so its subscribers stay attached across every load until they are
		/// removed.
		/// </summary>
		public static event LevelSetLoader.LoadingPercentHandler LoadingPercentEvent;
		protected static void OnLoadingPercent(float PercentLoaded)
		{
			if (LoadingPercentEvent != null)
			{
				LevelSetLoader.LoadingPercentEvent(PercentLoaded);
			}
		}
        public delegate void LoadingStartedHandler();
        public static event LevelSetLoader.LoadingStartedHandler LoadingStartedEvent;
        protected static void OnLoadingStarted()
        {
            if (LoadingStartedEvent != null)
                LevelSetLoader.LoadingStartedEvent();
        }
        public delegate void LoadingFinishedHandler();
        public static event LevelSetLoader.LoadingFinishedHandler LoadingFinishedEvent;
        protected static void OnLoadingFinished()
        {
            if (LoadingFinishedEvent != null)
                LevelSetLoader.LoadingFinishedEvent();
        }
	}
}
