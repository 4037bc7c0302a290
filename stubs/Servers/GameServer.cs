// Stand-in for the game's servers (frontiers, high scores, multiplayer uploads, bug reports): one
// small HTTP server on 127.0.0.1 that stores what is posted to a path and serves it back. A POST
// appends its body to the path's list; a GET answers the list as a JSON array. A score zip posted to
// scores/submit also goes, as its Name and Score, on the board that its score.json names.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Servers
{
	public class GameServer
	{
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, List<string>> store = new Dictionary<string, List<string>>();
		readonly Dictionary<string, List<byte[]>> bodies = new Dictionary<string, List<byte[]>>();

		/// <summary>Where the server answers, ending with a slash.</summary>
		public string baseUrl { get; }

		public GameServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			baseUrl = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(baseUrl);
		}

		public GameServer Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			return this;
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>What was posted to the path, oldest first.</summary>
		public List<string> Posted(string path)
		{
			lock (store)
			{
				return store.TryGetValue(path.Trim('/'), out var list) ? new List<string>(list) : new List<string>();
			}
		}

		/// <summary>The bodies posted to the path as sent (files such as zips), oldest first.</summary>
		public List<byte[]> PostedData(string path)
		{
			lock (store)
			{
				return bodies.TryGetValue(path.Trim('/'), out var list) ? new List<byte[]>(list) : new List<byte[]>();
			}
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string path = context.Request.Url.AbsolutePath.Trim('/');
				string answer;
				lock (store)
				{
					if (!store.TryGetValue(path, out var list))
					{
						list = store[path] = new List<string>();
					}
					if (context.Request.HttpMethod == "POST")
					{
						var body = new MemoryStream();
						context.Request.InputStream.CopyTo(body);
						list.Add(Encoding.UTF8.GetString(body.ToArray()));
						if (!bodies.ContainsKey(path)) bodies[path] = new List<byte[]>();
						bodies[path].Add(body.ToArray());
						if (path == "scores/submit") AddToBoard(body);
					}
					answer = "[" + string.Join(",", list) + "]";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		void AddToBoard(MemoryStream zip)
		{
			using (var archive = new ZipArchive(zip))
			using (JsonDocument score = JsonDocument.Parse(archive.GetEntry("score.json").Open()))
			{
				string board = "scores/" + score.RootElement.GetProperty("board").GetString();
				if (!store.ContainsKey(board)) store[board] = new List<string>();
				store[board].Add(JsonSerializer.Serialize(new { Name = score.RootElement.GetProperty("Name").GetString(), Score = score.RootElement.GetProperty("Score").GetString() }));
			}
		}
	}
}
