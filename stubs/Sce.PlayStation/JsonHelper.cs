// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The leaderboard helper (Sce.PlayStation.HighLevel.JsonHelper): for now requests answer with empty data.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Services;

namespace Sce.PlayStation.HighLevel.JsonHelper
{
	public enum NetworkServiceType
	{
		Leaderboard,
		FriendsLeaderboard
	}

	public enum NetworkScoreboardType
	{
		AllTime,
		Monthly,
		Weekly,
		Daily
	}

	/// <summary>Asks for scoreboard rows.</summary>
	public class NetworkGetRequestData
	{
		public NetworkServiceType serviceType;
		public string[] scoreboardTokens;
		public NetworkScoreboardType[] scoreboardTypes;
	}

	/// <summary>Sends a score to a scoreboard.</summary>
	public class NetworkSetRequestData
	{
		public string scoreboardToken;
		public string score;
	}

	/// <summary>A read answer: the signed-in user and, per scoreboard token and type key, the rows.</summary>
	public class NetworkResponseData
	{
		public struct ScoreData
		{
			public string user;
			public string score;
		}

		public string username;
		public Dictionary<string, Dictionary<string, ScoreData[]>> scoreboard;

		public int GetScoreCount(string token, string type)
		{
			ScoreData[] rows = Rows(token, type);
			return rows == null ? 0 : rows.Length;
		}

		public ScoreData GetScoreData(string token, string type, int index)
		{
			ScoreData[] rows = Rows(token, type);
			if (rows == null || index < 0 || index >= rows.Length)
			{
				return default(ScoreData);
			}
			return rows[index];
		}

		private ScoreData[] Rows(string token, string type)
		{
			Dictionary<string, ScoreData[]> types;
			ScoreData[] rows;
			if (scoreboard == null || token == null || type == null || !scoreboard.TryGetValue(token, out types) || !types.TryGetValue(type, out rows))
			{
				return null;
			}
			return rows;
		}
	}

	public static class JsonHelper
	{
		public static void Initialize(string appId)
		{
		}

		public static NetworkRequest CreateRequest(NetworkSetRequestData data)
		{
			return new NetworkRequest();
		}

		public static NetworkRequest CreateRequest(NetworkGetRequestData data)
		{
			return new NetworkRequest();
		}

		/// <summary>Reads an answer's text. For now every answer is empty: no user, no rows.</summary>
		public static NetworkResponseData Parse(string text)
		{
			NetworkResponseData data = new NetworkResponseData();
			data.username = "";
			return data;
		}
	}
}
