using System.IO;
using System.Linq;
using PublicClass;
using UnityEngine;
using Xunit;

// The friends (HRSceneFriend, HRLogicFriend, the friend mails of HRLogicMail, the info popup of HRLogicChat).
public class FriendTests : GameTest
{
	/// <summary>
	/// Move holds the mail and friend rows, and List holds the recommended or found roles.
	/// </summary>
	private const string Move = "PanelFriendList/PanelMove/Items";
	private const string List = "PanelFriendList/PanelList/Items";

	// the active rows of a list: name label text -> row
	private static GameObject Row(string list, string name)
	{
		foreach (Transform row in FindRoot("HRSceneFriend").transform.FindChild(list))
		{
			// Rows are matched on the end of the label text, so anything in front of the name does
			// not matter.
			if (row.gameObject.activeSelf && row.gameObject.GetComponentByLocalPath<UILabel>("RoldInfo/Name").text.EndsWith(name)) return row.gameObject;
		}
		return null;
	}

	private static void ClickTab(string tab)
	{
		Click("HRSceneFriend", "PanelFriendList/PanelMenu/AnchorTop/" + tab);
		// First the replies, then three frames so the rows are rebuilt before the asserts read
		// them.
		RunUntilIdle();
		RunFrames(3);
	}

	private static void ClickRow(GameObject row, string button)
	{
		UICamera.Click(row.transform.FindChild(button).gameObject);
		RunUntilIdle();
		RunFrames(3);
	}

	private static string Bottom()
	{
		return Text("HRLogicMainUI", "PanelMainUI/GroupBottom/LabelText");
	}

	private int mLogins;

	// a fresh start without the stored login
	private void LoginAs(string account)
	{
		Restart();
		// A new persistent folder for each call leaves no stored login behind. The server is kept,
		// so its roles, mails and friends carry over.
		Application.persistentDataPath = Path.Combine(mTempDir, "Login" + ++mLogins);
		Login(account);
	}

	[Fact]
	public void RequestIsAgreedAndTheNewFriendIsGivenToAndDeletedFromItsInfo()
	{
		Login("alice");
		Open<HRSceneFriend>("PanelFriendList/PanelMenu");
		RunUntil(() => Row(Move, "Zhao Yun") != null);
		// The stub data gives alice three friend mails.
		Assert.Equal("Friend mail:3/100", Bottom());
		Assert.Equal("Guan Yu gave you stamina", Row(Move, "Guan Yu").GetComponentByLocalPath<UILabel>("RoldInfo/Info").text);

		ClickRow(Row(Move, "Zhao Yun"), "BtnAgree20003");
		Assert.Equal("Added", Row(Move, "Zhao Yun").GetComponentByLocalPath<UILabel>("BtnSmall3/Label").text);
		ClickRow(Row(Move, "Sun Shangxiang"), "BtnRefuse20004");
		Assert.Equal("Refused", Row(Move, "Sun Shangxiang").GetComponentByLocalPath<UILabel>("BtnSmall3/Label").text);

		ClickTab("BtnFriend3");
		// Agreeing to Zhao Yun's request raises the count from two friends to three.
		Assert.Equal("Friends:3/100", Bottom());
		GameObject zhao = Row(Move, "Zhao Yun");
		Assert.Equal("20", zhao.GetComponentByLocalPath<UILabel>("RoldInfo/Lv").text);
		Assert.Equal("head_boy", zhao.GetComponentByLocalPath<UISprite>("SpriteIcon").spriteName);
		ClickRow(zhao, "BtnAll");
		// A gift changes the button sprite and hides its stamina marker.
		Assert.Equal("label_130_4", zhao.GetComponentByLocalPath<UISprite>("BtnAll").spriteName);
		Assert.False(zhao.transform.FindChild("BtnAll/endurance").gameObject.activeSelf);

		ClickRow(zhao, "BtnMessage");
		RunUntil(() => FindRoot("HRSceneFriendInfo") != null && FindRoot("HRSceneFriendInfo").transform.FindChild("PanelFriendInfo/BtnDelete").gameObject.activeSelf);
		Assert.Equal("Zhao Yun", Text("HRSceneFriendInfo", "PanelFriendInfo/LabelName"));
		Click("HRSceneFriendInfo", "PanelFriendInfo/BtnDelete");
		RunUntilIdle();
		Assert.Null(FindRoot("HRSceneFriendInfo"));
		RunUntil(() => Row(Move, "Zhao Yun") == null);
		// Deleting from the info popup drops the count back to two.
		Assert.Equal("Friends:2/100", Bottom());

		ClickTab("BtnFriend1");
		// The agreed and the refused requests no longer count as mails, so 3 falls to 1.
		Assert.Equal("Friend mail:1/100", Bottom());
	}

	[Fact]
	public void TabsSwitchBetweenTheMailsTheRecommendedOrFoundRolesAndTheFriends()
	{
		Login("alice");
		Open<HRSceneFriend>("PanelFriendList/PanelMenu");
		RunUntil(() => Row(Move, "Zhao Yun") != null);
		GameObject search = FindRoot("HRSceneFriend").transform.FindChild("PanelFriendList/PanelMenu/AnchorTop/Search").gameObject;
		ClickTab("BtnFriend2");
		Assert.True(search.activeSelf);
		Assert.False(FindRoot("HRSceneFriend").transform.FindChild("PanelFriendList/PanelMove").gameObject.activeSelf);
		Assert.Equal(new[] { "Zhao Yun", "Sun Shangxiang", "Zhang Fei", "Xiao Qiao" }, HRLogicFriend.GetInstance().GetListFriends2().Select(f => f.FriendName));
		Assert.NotNull(Row(List, "Xiao Qiao"));

		Click("HRSceneFriend", "PanelFriendList/PanelMenu/AnchorTop/Search/BtnSearch");
		Assert.Equal("Please enter a nickname first", Text("HRSceneManager", "PanelWarming/LabelText"));
		// Lower case still finds "Zhang Fei", so the search ignores case.
		search.GetComponentByLocalPath<UIInput>("InputMessage").value = "zhang fei";
		ClickTab("Search/BtnSearch");
		Assert.Equal(new[] { "Zhang Fei" }, HRLogicFriend.GetInstance().GetListFriends2().Select(f => f.FriendName));
		Assert.Null(Row(List, "Xiao Qiao"));
		ClickRow(Row(List, "Zhang Fei"), "BtnSmall3");
		// Once the invitation is sent, that row's button is disabled.
		Assert.Equal(PUIImageButton.BTNTYPE.Disabled, Row(List, "Zhang Fei").GetComponentByLocalPath<PUIImageButton>("BtnSmall3").currentType);
		search.GetComponentByLocalPath<UIInput>("InputMessage").value = "Nobody";
		ClickTab("Search/BtnSearch");
		Assert.Empty(HRLogicFriend.GetInstance().GetListFriends2());
		Assert.Equal("Nothing found", Text("HRSceneManager", "PanelWarming/LabelText"));

		ClickTab("BtnFriend3");
		Assert.False(search.activeSelf);
		Assert.NotNull(Row(Move, "Diao Chan"));
		// Nothing was agreed in this test, so Zhao Yun is not a friend here.
		Assert.Null(Row(Move, "Zhao Yun"));
	}

	[Fact]
	public void AFriendGetsOneGiftADay()
	{
		Login("alice");
		HRLogicFriend friends = HRLogicFriend.GetInstance();
		long me = HRLogicRole.GetInstance().GetMainRoleData().RoleId;
		friends.SendFriendsInit("ReturnFriends", true);
		RunUntilIdle();
		FriendData guan = friends.GetListFriends().Find(f => f.FriendName == "Guan Yu");
		Assert.Equal(0, guan.IsEndurance);
		// guan is read again after the reply, so the reply must update this same object.
		friends.SetDownFriendData(guan);
		friends.GivingFriendGoods(guan.FriendId, me, 0, "ReturnGive");
		RunUntilIdle();
		Assert.Equal(1, guan.IsEndurance);
		friends.GivingFriendGoods(guan.FriendId, me, 0, "ReturnGive");
		RunUntilIdle();
		// A second gift on the same day is refused with a warning.
		Assert.Equal("Already given today", Text("HRSceneManager", "PanelWarming/LabelText"));
		friends.SendFriendsInit("ReturnFriends", true);
		RunUntilIdle();
		// Read back from the server: Guan Yu keeps 1, and the other friend still has 0.
		Assert.Equal(new[] { 1, 0 }, friends.GetListFriends().Select(f => f.IsEndurance));
	}

	[Fact]
	public void ARequestBecomesAMailOfTheOtherRoleAndAgreeingMakesBothFriends()
	{
		Login("alice");
		// alice logs in first so that her role exists when bob searches for it.
		LoginAs("bob");
		HRLogicFriend.GetInstance().SendFriendsSendFriendSearch("ReturnSearch", "alice");
		RunUntilIdle();
		FriendData alice = HRLogicFriend.GetInstance().GetListFriends2().Single();
		HRLogicFriend.GetInstance().SendFriendsSendFriendInvitation("ReturnInvite", 0, alice.FriendId, "");
		RunUntilIdle();

		LoginAs("alice");
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnMails", 2, 0);
		RunUntilIdle();
		LogicMailData request = HRLogicMail.GetInstance().GetListMailData().Single(m => m.ListContentParam[0] == "bob");
		// An open request has mail type 20. After agreeing it is 21, as the asserts below check.
		Assert.Equal(20, request.MailTypeId);
		HRLogicFriend.GetInstance().SendFriendAgreeToInvite(alice.FriendId, request.PlayerOrCombatOrUnionId, "ReturnAgree", request.MailId);
		RunUntilIdle();
		Assert.Equal(21, request.MailTypeId);
		HRLogicFriend.GetInstance().SendFriendsInit("ReturnFriends", true);
		RunUntilIdle();
		Assert.Contains(HRLogicFriend.GetInstance().GetListFriends(), f => f.FriendName == "bob" && f.Online == 1);
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnMails", 2, 0);
		RunUntilIdle();
		// Once both are friends, alice's mail list no longer holds bob's request.
		Assert.DoesNotContain(HRLogicMail.GetInstance().GetListMailData(), m => m.ListContentParam[0] == "bob");

		LoginAs("bob");
		HRLogicFriend.GetInstance().SendFriendsInit("ReturnFriends", true);
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnMails", 2, 0);
		RunUntilIdle();
		Assert.Contains(HRLogicFriend.GetInstance().GetListFriends(), f => f.FriendName == "alice");
		// bob's own copy of the exchange is kept with type 21.
		Assert.Equal(21, HRLogicMail.GetInstance().GetListMailData().Single(m => m.ListContentParam[0] == "alice").MailTypeId);
	}
}
