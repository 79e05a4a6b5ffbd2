// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The online service (Sce.PlayStation.Core.Services): signs the local user in at once, and answers requests in-process (JsonHelper.cs keeps the scores).
using System;
using System.Threading;

namespace Sce.PlayStation.Core.Services
{
	public enum NetworkState
	{
		Disconnected,
		Connected
	}

	public static class Network
	{
		private static NetworkState state = NetworkState.Disconnected;

		/// <summary>Signs the local user in at once: there is no server to ask.</summary>
		public static void AuthGetTicket()
		{
			state = NetworkState.Connected;
		}

		public static NetworkState State
		{
			get { return state; }
		}

		/// <summary>The signed-in user's name.</summary>
		internal static string UserName
		{
			get { return System.Environment.UserName; }
		}
	}

	/// <summary>A request to the service, answered in-process when its response is asked for.</summary>
	public class NetworkRequest : IDisposable
	{
		private readonly Func<string> answer;

		internal NetworkRequest(Func<string> answer)
		{
			this.answer = answer;
		}

		public NetworkResponse GetResponse()
		{
			return new NetworkResponse(answer());
		}

		/// <summary>Answers at once: the callback runs before this returns, with the request as AsyncState.</summary>
		public IAsyncResult BeginGetResponse(AsyncCallback callback)
		{
			Answered result = new Answered(this, GetResponse());
			if (callback != null)
			{
				callback(result);
			}
			return result;
		}

		public NetworkResponse EndGetResponse(IAsyncResult result)
		{
			return ((Answered)result).Response;
		}

		public void Dispose()
		{
		}

		private class Answered : IAsyncResult
		{
			private readonly object state;
			private readonly ManualResetEvent done = new ManualResetEvent(true);

			internal Answered(object state, NetworkResponse response)
			{
				this.state = state;
				Response = response;
			}

			internal NetworkResponse Response { get; private set; }
			public object AsyncState { get { return state; } }
			public WaitHandle AsyncWaitHandle { get { return done; } }
			public bool CompletedSynchronously { get { return true; } }
			public bool IsCompleted { get { return true; } }
		}
	}

	public class NetworkResponse : IDisposable
	{
		private readonly string body;

		internal NetworkResponse(string body)
		{
			this.body = body;
		}

		public NetworkStreamReader GetStreamReader()
		{
			return new NetworkStreamReader(body);
		}

		public void Dispose()
		{
		}
	}

	public class NetworkStreamReader : IDisposable
	{
		private readonly string body;

		internal NetworkStreamReader(string body)
		{
			this.body = body;
		}

		public string ReadToEnd()
		{
			return body;
		}

		public void Close()
		{
		}

		public void Dispose()
		{
		}
	}
}
