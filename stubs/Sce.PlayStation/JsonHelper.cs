// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The leaderboard helper (Sce.PlayStation.HighLevel.JsonHelper): a small in-process store keeps each user's best score per scoreboard and answers with JSON text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Sce.PlayStation.Core.Services;

namespace Sce.PlayStation.HighLevel.JsonHelper
{
	public enum NetworkServiceType
	{
		Leaderboard,
		FriendsLeaderboard
	}

	/// <summary>A period; its number is the type key of its rows in an answer ("f" for friends).</summary>
	public enum NetworkScoreboardType
	{
		Daily = 1,
		Weekly = 2,
		Monthly = 3,
		AllTime = 4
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
		/// <summary>The scores: per scoreboard token, each user's best. Shared with the thread pool, so locked.</summary>
		private static readonly Dictionary<string, Dictionary<string, long>> best = new Dictionary<string, Dictionary<string, long>>();

		public static void Initialize(string appId)
		{
		}

		/// <summary>Sends a score: it is kept when it beats the user's best on that scoreboard.</summary>
		public static NetworkRequest CreateRequest(NetworkSetRequestData data)
		{
			return new NetworkRequest(() =>
			{
				long score = long.Parse(data.score);
				lock (best)
				{
					Dictionary<string, long> users;
					if (!best.TryGetValue(data.scoreboardToken, out users))
					{
						users = new Dictionary<string, long>();
						best[data.scoreboardToken] = users;
					}
					long previous;
					if (!users.TryGetValue(Network.UserName, out previous) || score > previous)
					{
						users[Network.UserName] = score;
					}
				}
				return JsonSerializer.Serialize(new Dictionary<string, string> { { "result", "ok" } });
			});
		}

		/// <summary>
		/// Asks for rows: each requested token gets its rows, best first, under each requested
		/// period's key, or under "f" for the friends list. With one local user every list holds
		/// the same rows.
		/// </summary>
		public static NetworkRequest CreateRequest(NetworkGetRequestData data)
		{
			return new NetworkRequest(() =>
			{
				List<string> keys = data.serviceType == NetworkServiceType.FriendsLeaderboard
					? new List<string> { "f" }
					: data.scoreboardTypes.Select(t => ((int)t).ToString()).ToList();
				Dictionary<string, Dictionary<string, Dictionary<string, string>[]>> scoreboard = new Dictionary<string, Dictionary<string, Dictionary<string, string>[]>>();
				lock (best)
				{
					foreach (string token in data.scoreboardTokens)
					{
						Dictionary<string, long> users;
						best.TryGetValue(token, out users);
						Dictionary<string, string>[] rows = (users ?? new Dictionary<string, long>())
							.OrderByDescending(u => u.Value)
							.Select(u => new Dictionary<string, string> { { "user", u.Key }, { "score", u.Value.ToString() } })
							.ToArray();
						scoreboard[token] = keys.ToDictionary(k => k, k => rows);
					}
				}
				return JsonSerializer.Serialize(new Dictionary<string, object> { { "username", Network.UserName }, { "scoreboard", scoreboard } });
			});
		}

		/// <summary>Reads an answer's text back: the user and, per token and type key, the rows.</summary>
		public static NetworkResponseData Parse(string text)
		{
			NetworkResponseData data = new NetworkResponseData();
			using (JsonDocument document = JsonDocument.Parse(text))
			{
				JsonElement username, scoreboard;
				data.username = document.RootElement.TryGetProperty("username", out username) ? username.GetString() : "";
				if (document.RootElement.TryGetProperty("scoreboard", out scoreboard))
				{
					data.scoreboard = new Dictionary<string, Dictionary<string, NetworkResponseData.ScoreData[]>>();
					foreach (JsonProperty token in scoreboard.EnumerateObject())
					{
						data.scoreboard[token.Name] = token.Value.EnumerateObject().ToDictionary(type => type.Name, type => type.Value.EnumerateArray()
							.Select(row => new NetworkResponseData.ScoreData { user = row.GetProperty("user").GetString(), score = row.GetProperty("score").GetString() })
							.ToArray());
					}
				}
			}
			return data;
		}
	}
}
