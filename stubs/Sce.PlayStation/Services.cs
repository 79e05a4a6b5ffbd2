// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The online service (Sce.PlayStation.Core.Services): for now signed out, and requests answer with empty data.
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
		/// <summary>Asks to sign in. For now nothing happens: the user stays signed out.</summary>
		public static void AuthGetTicket()
		{
		}

		public static NetworkState State
		{
			get { return NetworkState.Disconnected; }
		}
	}

	/// <summary>A request to the service. For now its answer is empty.</summary>
	public class NetworkRequest : IDisposable
	{
		internal NetworkRequest()
		{
		}

		public NetworkResponse GetResponse()
		{
			return new NetworkResponse("");
		}

		/// <summary>Answers at once: the callback runs before this returns, with the request as AsyncState.</summary>
		public IAsyncResult BeginGetResponse(AsyncCallback callback)
		{
			IAsyncResult result = new Answered(this);
			if (callback != null)
			{
				callback(result);
			}
			return result;
		}

		public NetworkResponse EndGetResponse(IAsyncResult result)
		{
			return GetResponse();
		}

		public void Dispose()
		{
		}

		private class Answered : IAsyncResult
		{
			private readonly object state;
			private readonly ManualResetEvent done = new ManualResetEvent(true);

			internal Answered(object state)
			{
				this.state = state;
			}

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
