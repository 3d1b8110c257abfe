// Game server stand-in (not the real game server): answers the client's requests over HTTP on 127.0.0.1.
// Resource update: GET res/list (the files of Data/Resource with their sizes), GET res/NAME (one file).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		private readonly HttpListener mListener = new HttpListener();
		private readonly string mDataDir;

		public Server(int port, string dataDir)
		{
			mDataDir = dataDir;
			mListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		}

		public void Start()
		{
			mListener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			mListener.Close();
		}

		private void Serve()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext context;
				try { context = mListener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(context); context.Response.Close(); }
				catch (Exception e) { Console.Error.WriteLine("GameServer: " + e.Message); context.Response.Abort(); }
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimStart('/');
			byte[] body;
			if (path == "res/list")
			{
				body = Encoding.UTF8.GetBytes(Reply(ListResources()));
			}
			else if (path.StartsWith("res/") && File.Exists(ResourcePath(path.Substring(4))))
			{
				body = File.ReadAllBytes(ResourcePath(path.Substring(4)));
			}
			else
			{
				context.Response.StatusCode = 404;
				return;
			}
			context.Response.OutputStream.Write(body, 0, body.Length);
		}

		// one envelope: {"st":{"cd":"0","dt":""},"da":...}, every value a string
		public static string Reply(JsonNode data, int code = 0, string detail = "")
		{
			JsonObject reply = new JsonObject();
			reply["st"] = new JsonObject { ["cd"] = code.ToString(), ["dt"] = detail };
			reply["da"] = data ?? new JsonObject();
			return reply.ToJsonString();
		}

		private string ResourcePath(string name)
		{
			return Path.Combine(mDataDir, "Resource", Path.GetFileName(Uri.UnescapeDataString(name)));
		}

		private JsonArray ListResources()
		{
			JsonArray list = new JsonArray();
			string dir = Path.Combine(mDataDir, "Resource");
			if (Directory.Exists(dir))
			{
				foreach (FileInfo file in new DirectoryInfo(dir).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal))
				{
					list.Add(new JsonObject { ["n"] = file.Name, ["s"] = file.Length.ToString() });
				}
			}
			return list;
		}
	}
}
