/*
 * Runs the start-up and login flow through the real scenes against the test server. One further
 * test uses a bare HttpListener to see how a raw reply is split into results. The base class
 * points Application.persistentDataPath at a per-test folder, so calling Restart inside a test
 * acts as a second launch with the same stored data. The helpers find scenes as root objects by
 * name and read UIInput fields by local path.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The login sequence (HRSceneLoginBg, the account panel, HRLogicLogin), the activation code and the network layer.
public class LoginTests : GameTest
{
	/// <summary>
	/// Collects the ResultData carried by each OnReply notification, in the order they arrive.
	/// </summary>
	private class Receiver : MonoBehaviour
	{
		public List<ResultData> mResults = new List<ResultData>();
		private void OnReply(Notification ev) { mResults.Add((ResultData)ev.data); }
	}

	/// <summary>
	/// Each test starts the game by adding this component, then waits for the scenes that the login
	/// flow opens.
	/// </summary>
	private static void Start()
	{
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
	}

	private static UIInput Input(string scene, string path)
	{
		return FindRoot(scene).GetComponentByLocalPath<UIInput>(path);
	}

	[Fact]
	public void AccountLoginOpensTheLoginMainAndIsStoredForTheNextStart()
	{
		Start();
		// The password field is the last part of the panel the test waits for before typing into
		// it.
		RunUntil(() => FindRoot("HRSceneAccountLogin") != null && Input("HRSceneAccountLogin", "PanelAccountLogin/InputPassword") != null);
		RunFrames(2);
		Input("HRSceneAccountLogin", "PanelAccountLogin/InputAccount").value = "alice";
		UICamera.Click(FindRoot("HRSceneAccountLogin").transform.FindChild("PanelAccountLogin/BtnLogin").gameObject);
		RunUntilIdle();
		// With no password, the login click does not get through: the account panel stays open and
		// HRSceneLoginMain never opens.
		Assert.NotNull(FindRoot("HRSceneAccountLogin"));
		Assert.Null(FindRoot("HRSceneLoginMain"));

		Input("HRSceneAccountLogin", "PanelAccountLogin/InputPassword").value = "secret";
		UICamera.Click(FindRoot("HRSceneAccountLogin").transform.FindChild("PanelAccountLogin/BtnLogin").gameObject);
		RunUntil(() => FindRoot("HRSceneLoginMain") != null);
		RunUntilIdle();
		Assert.Null(FindRoot("HRSceneAccountLogin"));
		Assert.Equal("alice", HRLogicLogin.GetInstance().GetCurrentAccount());
		// The level 15 and the positive RoleId come from the server's data for this account.
		Assert.Equal(15, HRLogicRole.GetInstance().GetMainRoleData().Level);
		Assert.True(HRLogicRole.GetInstance().GetMainRoleData().RoleId > 0);
		AssertServerRows();

		// After Restart the stored login is used, so the next start goes straight to
		// HRSceneLoginMain without showing the account panel.
		Restart();
		Start();
		RunUntil(() => FindRoot("HRSceneLoginMain") != null);
		RunUntilIdle();
		Assert.Null(FindRoot("HRSceneAccountLogin"));
		Assert.Equal("alice", HRLogicRole.GetInstance().GetMainRoleData().Name);
		AssertServerRows();
	}

	[Fact]
	public void StoredLoginHoldsNoPasswordInPlainText()
	{
		Login("alice");
		Assert.Equal("alice", HRLogicLogin.GetInstance().GetCurrentAccount());
		// PlayerPrefs are stored as PlayerPrefs.txt in the per-test persistent folder, and the
		// test reads that file as raw text.
		Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
	}

	[Fact]
	public void RefusedVersionCheckHidesTheWaitingAndItsPromptTriesAgain()
	{
		string login = Path.Combine(mTempDir, "Data", "Login.json");
		string data = File.ReadAllText(login);
		// Adding a Maintenance field just before Version in Login.json makes the version check
		// refuse, with that text as the message.
		File.WriteAllText(login, data.Replace("\"Version\"", "\"Maintenance\": \"Back at noon\", \"Version\""));
		Start();
		RunUntil(() => FindRoot("HRScenePromptText") != null && FindRoot("HRScenePromptText").transform.FindChild("PanelPrompt/LabelText") != null);
		RunFrames(2);
		Assert.Equal("Back at noon", Text("HRScenePromptText", "PanelPrompt/LabelText"));
		// The PanelWaiting under HRSceneManager must be hidden once the refusal prompt appears.
		Assert.False(FindRoot("HRSceneManager").transform.FindChild("PanelWaiting").gameObject.activeSelf);

		// Login.json is restored before BtnEnter is clicked, so the retried check passes and the
		// flow reaches the account panel.
		File.WriteAllText(login, data);
		Click("HRScenePromptText", "PanelPrompt/BtnEnter");
		RunUntil(() => FindRoot("HRSceneAccountLogin") != null);
	}

	// HRSceneLoginMain: one row per server of Login.json, its name and state
	private static void AssertServerRows()
	{
		// Rows are added over several frames, so the test waits for Items/1 before counting
		// exactly two.
		RunUntil(() => FindRoot("HRSceneLoginMain").transform.FindChild("PanelLoginMain/Items/1") != null);
		Assert.Equal(2, FindRoot("HRSceneLoginMain").transform.FindChild("PanelLoginMain/Items").childCount);
		Assert.Equal("S2 Dusk", Text("HRSceneLoginMain", "PanelLoginMain/Items/1/LabelName"));
		Assert.Equal("1", Text("HRSceneLoginMain", "PanelLoginMain/Items/1/LabelState"));
	}

	[Fact]
	public void ActivationCodesAreRefusedAndTheFourthRefusalEndsTheProgram()
	{
		// Setting mSetActiveCode makes the start go through the activation-code panel instead of
		// the account panel.
		HRServerManager.GetInstance().mSetActiveCode = true;
		Start();
		RunUntil(() => FindRoot("HRSceneLoginActiveCode") != null && Input("HRSceneLoginActiveCode", "PanelActiveCode/InputCode") != null);
		RunFrames(2);
		GameObject enter = FindRoot("HRSceneLoginActiveCode").transform.FindChild("PanelActiveCode/BtnEnter").gameObject;
		// An empty code is refused before any request is made: the call returns false, and the
		// click that follows leaves no request pending.
		Assert.False(HRLogicLogin.GetInstance().SendCheckGameActiveCode("", PublicGameData.LOGINACTIVECODESTATE.Activating, "x"));
		UICamera.Click(enter);
		Assert.Equal(0, EngineLoop.PendingRequests);

		Input("HRSceneLoginActiveCode", "PanelActiveCode/InputCode").value = "ABCD-1234";
		UICamera.Click(enter);
		RunUntilIdle();
		// While the code is refused, no role is logged in, so the host refuses to open the account
		// scene.
		Assert.Equal("no role is logged in", Host("open HRSceneAccountLogin"));
		Assert.Null(FindRoot("HRSceneAccountLogin"));
		// The typed code was the first refusal. Three more clicks send the same input again, and
		// EngineLoop reports quitting only after the fourth; the stored code is then empty.
		for (int i = 1; i < 4; i++)
		{
			Assert.False(EngineLoop.IsQuitting);
			UICamera.Click(enter);
			RunUntilIdle();
		}
		Assert.True(EngineLoop.IsQuitting);
		Assert.Equal("", HRLogicLogin.GetInstance().GetCurrentGameActiveCode());
	}

	[Fact]
	public void ReplyBecomesResultDataAndRidingPushesArePostedUnderTheirNames()
	{
		// Binding to port 0 lets the system pick a free port. The probe then releases it so
		// HttpListener can take it.
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		string form = null;
		new Thread(() =>
		{
			HttpListenerContext context = listener.GetContext();
			form = new StreamReader(context.Request.InputStream).ReadToEnd();
			// The first line of the body is the direct answer. Each further line holds a message
			// name, a space and that message's JSON.
			byte[] reply = Encoding.UTF8.GetBytes("{\"st\":{\"cd\":\"3\",\"dt\":\"no\"},\"da\":{}}\nG_GIFTPACK_UPDATE {\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":{\"a\":\"1\"}}\nG_OTHER {\"st\":{\"cd\":\"0\",\"dt\":\"\"}}");
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}).Start();
		HRServerManager.GetInstance().mServerUrl = url;
		// Registering G_GIFTPACK_UPDATE sends that push to OnReply. G_OTHER is not registered,
		// which is why exactly two results are expected.
		HRServerManager.GetInstance().AddMessageToDic("G_GIFTPACK_UPDATE", "OnReply", true);
		Receiver receiver = new GameObject("R").AddComponent<Receiver>();
		NotificationCenter.DefaultCenter().AddObserver(receiver, "OnReply");

		NotificationCenter.DefaultCenter().PostNotification(receiver, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_GIFTPACK_DJ_INIT, "OnReply", "{\"a\":\"7\"}"));
		RunUntil(() => receiver.mResults.Count == 2);
		listener.Close();
		Assert.Contains("m=G_GIFTPACK_DJ_INIT", form);
		// The first result takes cd as Result and dt as Detail, and keeps the first line unchanged
		// as JsonData.
		Assert.Equal(3, receiver.mResults[0].Result);
		Assert.Equal("no", receiver.mResults[0].Detail);
		Assert.Equal("{\"st\":{\"cd\":\"3\",\"dt\":\"no\"},\"da\":{}}", receiver.mResults[0].JsonData);
		Dictionary<string, string> push;
		PublicFunction.DecodeJson(receiver.mResults[1].JsonData, out push);
		Assert.Equal("1", push["a"]);

		HRServerManager.GetInstance().mServerUrl = url;
		// The listener is closed by now, so this request gets no answer, and the result delivered
		// is -100.
		NotificationCenter.DefaultCenter().PostNotification(receiver, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_GIFTPACK_DJ_INIT, "OnReply", "{}", false));
		RunUntil(() => receiver.mResults.Count == 3);
		Assert.Equal(-100, receiver.mResults[2].Result);
	}
}
