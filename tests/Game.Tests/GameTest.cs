using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: a fresh engine, an own persistent folder and a game server stand-in on a free port.
public abstract class GameTest : IDisposable
{
	protected readonly string mTempDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	protected GameServer.Server mServer;
	private readonly string mServerUrl;

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(mTempDir, "Persistent");
		// The stub data is copied so the server's writes never reach the project files, and every
		// test starts from the same data.
		Directory.CreateDirectory(Path.Combine(mTempDir, "Data", "Resource"));
		foreach (string file in Directory.GetFiles(Path.Combine(EngineLoop.ProjectRoot, "stubs", "GameServer", "Data"), "*.json"))
		{
			File.Copy(file, Path.Combine(mTempDir, "Data", Path.GetFileName(file)));
		}
		// Binding to port 0 lets the system pick a free port, which is then released for the
		// server.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		mServer = new GameServer.Server(port, Path.Combine(mTempDir, "Data"));
		mServer.Start();
		mServerUrl = string.Format("http://127.0.0.1:{0}/", port);
		// Reset only after mServerUrl is known, since Restart sets it.
		Restart();
	}

	// a fresh engine whose game talks to this test's server
	protected void Restart()
	{
		EngineLoop.ResetAll();
		// ResetAll also resets this singleton, so the URL has to be set again after every reset.
		HRServerManager.GetInstance().mServerUrl = mServerUrl;
	}

	// frames of 0.05 s until the condition holds
	protected static void RunUntil(Func<bool> condition, double timeoutSeconds = 10)
	{
		// The timeout is measured in wall time, not frames, because the replies come from the
		// server thread.
		DateTime end = DateTime.Now.AddSeconds(timeoutSeconds);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out");
			EngineLoop.Step(0.05f);
			// The short sleep gives the server thread time to answer between frames.
			Thread.Sleep(2);
		}
	}

	// until no request is in flight and the replies are handled
	protected static void RunUntilIdle()
	{
		RunUntil(() => EngineLoop.PendingRequests == 0);
		// A reply is handled on the frames after it arrives, so two more frames are run once
		// nothing is pending.
		RunFrames(2);
	}

	protected static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++) EngineLoop.Step(0.05f);
	}

	// the start and the login through the account panel, up to HRSceneLoginMain
	protected static void Login(string account)
	{
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		RunUntil(() => FindRoot("HRSceneAccountLogin") != null && FindRoot("HRSceneAccountLogin").transform.FindChild("PanelAccountLogin/InputPassword") != null);
		// The input fields exist before they are ready, so two frames pass before they are filled.
		RunFrames(2);
		FindRoot("HRSceneAccountLogin").GetComponentByLocalPath<UIInput>("PanelAccountLogin/InputAccount").value = account;
		FindRoot("HRSceneAccountLogin").GetComponentByLocalPath<UIInput>("PanelAccountLogin/InputPassword").value = "secret";
		Click("HRSceneAccountLogin", "PanelAccountLogin/BtnLogin");
		RunUntil(() => FindRoot("HRSceneLoginMain") != null);
		RunUntilIdle();
	}

	// opens a panel as the host does and waits until its view is built
	protected static T Open<T>(string probePath) where T : GTScene
	{
		// The scene may exist before its view is built, so this waits on probePath and then on the
		// first requests.
		T scene = (T)HRLogicMainUI.GetInstance().MainShowScene(typeof(T), ZalveFen.PANELTYPE.PanelBox, true, null, true);
		RunUntil(() => scene.transform.FindChild(probePath) != null);
		RunUntilIdle();
		return scene;
	}

	protected static bool Click(string root, string path)
	{
		return UICamera.Click(FindRoot(root).transform.FindChild(path).gameObject);
	}

	protected static string Text(string root, string path)
	{
		return FindRoot(root).GetComponentByLocalPath<UILabel>(path).text;
	}

	// a command typed into the host: what it prints
	protected static string Host(string line)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Program.Execute(line);
		Console.SetOut(console);
		// Trimmed so that the callers can compare against a single line.
		return output.ToString().Trim();
	}

	protected static GameObject FindRoot(string name)
	{
		return EngineLoop.GetRootObjects().Find(go => go.name == name);
	}

	public void Dispose()
	{
		// The engine is reset before the server stops, so no frame is left talking to it.
		EngineLoop.ResetAll();
		mServer.Stop();
		Directory.Delete(mTempDir, true);
	}
}
