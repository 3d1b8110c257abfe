// Game server stand-in (not the real game server): answers the client's requests over HTTP on 127.0.0.1.
// Resource update: GET res/list (the files of Data/Resource with their sizes), GET res/NAME (one file).
// Messages: POST msg with the form fields m (message name), d (body: flat JSON), s (session); the reply is one
// envelope, then one line "MESSAGE envelope" for each push waiting for that role. Each message is answered by the
// method of this class named like it (partial files, one a feature), from the role of the session.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;
using System.Threading;

namespace GameServer
{
	public partial class Server
	{
		private readonly HttpListener mListener = new HttpListener();
		private readonly string mDataDir;
		private readonly Dictionary<string, Role> mSessions = new Dictionary<string, Role>();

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
			if (path == "msg")
			{
				string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				lock (mSessions) body = Encoding.UTF8.GetBytes(Message(HttpUtility.ParseQueryString(form)));
			}
			else if (path == "res/list")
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

		private string Message(System.Collections.Specialized.NameValueCollection form)
		{
			MethodInfo handler = GetType().GetMethod(form["m"] ?? "", BindingFlags.Instance | BindingFlags.NonPublic);
			Role role;
			mSessions.TryGetValue(form["s"] ?? "", out role);
			Dictionary<string, string> body = JsonSerializer.Deserialize<Dictionary<string, string>>(string.IsNullOrEmpty(form["d"]) ? "{}" : form["d"]);
			string reply = handler == null ? Reply(null, 1, "unknown message") : (string)handler.Invoke(this, new object[] { role, body });
			if (role == null) return reply;
			foreach (string push in role.Pushes) reply += "\n" + push;
			role.Pushes.Clear();
			return reply;
		}

		// data of one feature: Data/NAME.json
		private JsonNode Data(string name)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(mDataDir, name + ".json")));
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
			return Path.Combine(mDataDir, "Resource", Path.GetFileName(HttpUtility.UrlDecode(name)));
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
