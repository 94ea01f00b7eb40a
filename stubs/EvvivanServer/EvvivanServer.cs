// Stand-in for the Evvivan portal's server (not the real one): an HttpListener on 127.0.0.1 that
// serves the profiles its caller adds, held in memory. It answers a POST with action
// player_get_profile and the hash of a known profile with the lines the game reads, joined by '\n':
// OK, hash, name, password, email, the achievements comma-separated, six empty lines, then a key line
// and a value line for each game-data pair. Anything else gets NOTOK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class EvvivanServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, string[]> profiles = new Dictionary<string, string[]>();

	public string url { get; private set; }

	public EvvivanServer(int port)
	{
		url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(Serve);
	}

	// A port on this machine that nothing listens on now.
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// gameData: key, value, key, value, ...
	public void AddProfile(string hash, string name, string password, string email, string[] achievements, params string[] gameData)
	{
		List<string> lines = new List<string> { "OK", hash, name, password, email, string.Join(",", achievements), "", "", "", "", "", "" };
		lines.AddRange(gameData);
		lock (profiles) profiles[hash] = lines.ToArray();
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			var fields = HttpUtility.ParseQueryString(body);
			string[] lines = null;
			if (context.Request.HttpMethod == "POST" && fields["action"] == "player_get_profile")
				lock (profiles) profiles.TryGetValue(fields["hash"] ?? "", out lines);
			byte[] reply = Encoding.UTF8.GetBytes(lines == null ? "NOTOK" : string.Join("\n", lines));
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
