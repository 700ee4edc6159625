// Stand-in for Unity's WWW (a real HTTP GET through HttpClient, yieldable in a coroutine) and Ping
// (sends nothing to the address named: done after a frame unless the host says the network is unreachable).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string failure;
		bool finished;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			request = client.GetAsync(url);
		}

		void Finish()
		{
			if(finished || !request.IsCompleted) return;
			finished = true;
			try
			{
				HttpResponseMessage response = request.Result;
				body = response.Content.ReadAsByteArrayAsync().Result;
				if(!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch(AggregateException ex)
			{
				failure = ex.InnerException?.Message ?? ex.Message;
				body = new byte[0];
			}
		}

		// While a coroutine waits on this download, a frame lasts as long in real time as it does in game time.
		internal void WaitFrame()
		{
			if(!request.IsCompleted) request.Wait(TimeSpan.FromSeconds(Math.Max(Time.frameDelta, 0.001f)));
		}

		public bool isDone { get { Finish(); return finished; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return body; } }
		public string text { get { Finish(); return body == null ? "" : System.Text.Encoding.UTF8.GetString(body); } }
		public Texture2D texture { get { Finish(); return new Texture2D(1, 1) { name = url }; } }

		public void Dispose() { }
	}

	public class Ping
	{
		readonly int frame;

		public string ip { get; private set; }

		public Ping(string address)
		{
			ip = address;
			frame = Engine.FrameCount;
		}

		public bool isDone
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable && Engine.FrameCount > frame; }
		}

		public int time { get { return isDone ? 1 : -1; } }
	}
}
