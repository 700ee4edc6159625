// The game server's stand-in for tests: serves a copy of stubs/webdata over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

/// <summary>
/// Answers HTTP requests from a temporary folder that holds copies of the webdata files next to the
/// test binaries. Names in Failing get 500, names with no file get 404, and every requested path is
/// recorded.
/// </summary>
public sealed class WebServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	/// <summary>
	/// The GUID gives each instance its own folder, so concurrent servers never share files.
	/// </summary>
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "webdata-" + Guid.NewGuid().ToString("N"));
	public readonly HashSet<string> Failing = new HashSet<string>();
	public readonly List<string> Requested = new List<string>();
	public string Url { get; private set; }

	public WebServer()
	{
		Directory.CreateDirectory(Folder);
		foreach(string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "webdata")))
			File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
		// Random.Next excludes its upper bound, so the port falls between 20000 and 59999.
		int port = new Random().Next(20000, 60000);
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		// The loop runs on the thread pool until Dispose stops the listener, which makes
		// GetContextAsync throw and ends Serve.
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while(listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch(Exception) { return; }
			string name = context.Request.Url.AbsolutePath.TrimStart('/');
			// Requests are handled off the test thread, so Requested is locked while it is
			// appended to.
			lock(Requested) Requested.Add(name);
			string path = Path.Combine(Folder, name);
			if(Failing.Contains(name) || !File.Exists(path)) context.Response.StatusCode = Failing.Contains(name) ? 500 : 404;
			else
			{
				byte[] body = File.ReadAllBytes(path);
				context.Response.OutputStream.Write(body, 0, body.Length);
			}
			context.Response.Close();
		}
	}

	/// <summary>
	/// The file is created or overwritten, so later requests for that name get the new text.
	/// </summary>
	public void Write(string name, string text) { File.WriteAllText(Path.Combine(Folder, name), text); }

	public void Dispose() { listener.Stop(); }
}
