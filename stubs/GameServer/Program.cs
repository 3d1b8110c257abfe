// Game server stand-in: start with [port] [data folder]; the port defaults to the one in Assets/Resources/Settings.txt.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string root = Directory.GetCurrentDirectory();
			while (root != null && !File.Exists(Path.Combine(root, "Assets", "Resources", "Settings.txt")))
			{
				root = Path.GetDirectoryName(root);
			}
			int port = args.Length > 0 ? int.Parse(args[0]) : SettingsPort(root);
			string dataDir = args.Length > 1 ? args[1] : Path.Combine(root ?? ".", "stubs", "GameServer", "Data");
			new Server(port, dataDir).Start();
			Console.WriteLine(string.Format("GameServer listening on 127.0.0.1:{0}, data {1}", port, dataDir));
			Thread.Sleep(Timeout.Infinite);
		}

		private static int SettingsPort(string root)
		{
			string line = File.ReadAllLines(Path.Combine(root, "Assets", "Resources", "Settings.txt")).First(l => l.StartsWith("ServerUrl="));
			return int.Parse(Regex.Match(line, @":(\d+)").Groups[1].Value);
		}
	}
}
