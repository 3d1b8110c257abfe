/*
 * Tests the framework pieces directly, with no game server. Each test builds GameObjects by hand
 * and advances time with EngineLoop.Step. The constructor calls EngineLoop.ResetAll first, so no
 * observer, scene or singleton carries over from one test into the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// NotificationCenter dispatch, GTScene init order and click wiring, the image button, the desktop GTSdkInformation.
public class FrameworkTests
{
	/// <summary>
	/// NotificationCenter finds these private methods by name only. The three forms cover a handler
	/// that takes a Notification, one that takes nothing, and one that takes a plain List payload.
	/// </summary>
	private class Observer : MonoBehaviour
	{
		public List<string> mCalls = new List<string>();
		private void WithEvent(Notification ev) { mCalls.Add("event:" + ev.data); }
		private void NoArgument() { mCalls.Add("none"); }
		private void WithList(List<int> list) { mCalls.Add("list:" + list.Count); }
	}

	/// <summary>
	/// Records each init hook as it runs, so the test can check that OnInitSceneData waits for both
	/// the opener and SetMsgOverFlag.
	/// </summary>
	private class OrderScene : GTScene
	{
		public List<string> mCalls = new List<string>();
		public bool mOpenerField;
		/// <summary>
		/// The prefab set here has the PanelLoadPrompt/BtnEnter child that the test clicks later.
		/// </summary>
		protected override void OnInitScenePath() { mCalls.Add("path"); SetScenePath("Local/PanelLoadPrompt.prefab", false); }
		/// <summary>
		/// Writing msg:True shows that mUI is already built when the message hook runs.
		/// </summary>
		protected override void OnInitMsgData() { mCalls.Add("msg:" + (mUI != null)); }
		/// <summary>
		/// The test sets mOpenerField only after ShowScene returns, so data:True proves this hook
		/// ran after the opener.
		/// </summary>
		protected override void OnInitSceneData() { mCalls.Add("data:" + mOpenerField); }
		protected override void OnClickUIButton(GameObject click) { mCalls.Add("click:" + click.name); }
		public void MsgOver() { SetMsgOverFlag(true); }
	}

	public FrameworkTests()
	{
		EngineLoop.ResetAll();
	}

	[Fact]
	public void NotificationsReachEveryHandlerFormOnce()
	{
		Observer observer = new GameObject("O").AddComponent<Observer>();
		NotificationCenter center = NotificationCenter.DefaultCenter();
		center.AddObserver(observer, "WithEvent");
		// The same handler is registered twice, yet event:3 is expected only once.
		center.AddObserver(observer, "WithEvent");
		center.AddObserver(observer, "NoArgument");
		center.AddObserver(observer, "WithList");
		// No method on the observer has this name, so posting it must add nothing and must not
		// throw.
		center.AddObserver(observer, "Missing");
		center.PostNotification(null, "WithEvent", 3);
		center.PostNotification(null, "NoArgument");
		center.PostNotification(null, "WithList", new List<int> { 1, 2 });
		center.PostNotification(null, "Missing");
		// A post with a null name is expected to reach no handler.
		center.PostNotification(null, null, 1);
		Assert.Equal(new[] { "event:3", "none", "list:2" }, observer.mCalls);

		// The destroy takes effect on the next Step. After that, a post must not reach the dead
		// observer, so the count stays at 3.
		Object.Destroy(observer.gameObject);
		EngineLoop.Step(0.05f);
		center.PostNotification(null, "WithEvent", 4);
		Assert.Equal(3, observer.mCalls.Count);
	}

	[Fact]
	public void SceneInitRunsInOrderAfterTheOpenerAndTheMessagesAndWiresButtons()
	{
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		OrderScene scene = ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(OrderScene), ZalveFen.PANELTYPE.PanelBox) as OrderScene;
		scene.mOpenerField = true;
		// Ten frames pass without MsgOver, so the data hook must still be waiting.
		for (int i = 0; i < 10; i++) EngineLoop.Step(0.05f);
		Assert.Equal(new[] { "path", "msg:True" }, scene.mCalls);

		scene.MsgOver();
		EngineLoop.Step(0.05f);
		Assert.Equal(new[] { "path", "msg:True", "data:True" }, scene.mCalls);
		Assert.True(UICamera.Click(scene.transform.FindChild("PanelLoadPrompt/BtnEnter").gameObject));
		Assert.Equal("click:BtnEnter", scene.mCalls[3]);

		ZalveFen.GTSceneManager.GetInstance().DestoryScene(scene);
		EngineLoop.Step(0.05f);
		// Once the scene is destroyed and a frame has run, UnityEngine's overloaded equality
		// reports the scene as null.
		Assert.True(scene == null);
	}

	[Fact]
	public void ImageButtonWithAnEmptyNormalSpriteGoesBackToItsOwnSprite()
	{
		GameObject btn = new GameObject("Btn");
		btn.AddComponent<UISprite>().spriteName = "btn_tab";
		PUIImageButton button = btn.AddComponent<PUIImageButton>();
		button.normalSprite = "";
		button.downedSprite = "btn_tab_d";
		button.currentType = PUIImageButton.BTNTYPE.Downed;
		// Going to Downed and back to Normal with an empty normalSprite should restore btn_tab,
		// the sprite the UISprite had before the button was added.
		button.currentType = PUIImageButton.BTNTYPE.Normal;
		Assert.Equal("btn_tab", btn.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void DesktopSdkNeverConfirmsAPayment()
	{
		GTSdkInformation sdk = GTSdkInformation.GetInstance();
		Assert.Equal(typeof(GTSdkInformation), sdk.GetType());
		// The desktop GTSdkInformation returns 0 from Payment and queues no callback string.
		Assert.Equal(0, sdk.Payment(6, "order1", "", "0", "gold"));
		Assert.Empty(sdk.GetListPayCallBackString());
	}
}
