/*
 * Drives the sign-in and reward panels through a logged-in client against the test server. Before
 * each login, the test edits the server's JSON data files to set up its case. SetData rewrites a
 * file in the per-test Data folder by plain text replacement, so the from text must match the file
 * exactly. Post sends a form straight to the server's msg endpoint as another client would, and
 * returns the raw reply. It is used to check that a repeated claim is refused with cd -1, and to
 * act as a second role whose changes reach this client as pushes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using PublicClass;
using UnityEngine;
using Xunit;

// Sign-in and rewards (HRSceneRegistration, HRLogicRwardCenter, HRLogicMysteryShop), the server-open gifts
// (HRSceneOpenGift) and the army-corps teams of HRLogicGiftPack with the stand-in's pushes.
public class RegistrationTests : GameTest
{
	private const string Row = "PanelRegistration/PanelList/Items/";

	/// <summary>
	/// mIsRegustration is set after MainShowScene returns. Waiting for row 10 ensures at least
	/// eleven rows exist before anything is read.
	/// </summary>
	private static HRSceneRegistration OpenRegistration()
	{
		HRSceneRegistration scene = (HRSceneRegistration)HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneRegistration), ZalveFen.PANELTYPE.PanelBox, true, null, true);
		scene.mIsRegustration = true;
		RunUntil(() => scene.transform.FindChild(Row + "10/BtnSpritePanel") != null);
		RunUntilIdle();
		return scene;
	}

	private static string Sprite(string root, string path)
	{
		return FindRoot(root).GetComponentByLocalPath<UISprite>(path).spriteName;
	}

	// a message of another client (a second role) straight to the stand-in: the reply and its pushes
	private static string Post(string session, string message, string body)
	{
		using (HttpClient client = new HttpClient())
		{
			FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "m", message }, { "d", body }, { "s", session } });
			// The blocking Result waits for the reply on the test thread, and no client frames run
			// during that time.
			return client.PostAsync(HRServerManager.GetInstance().mServerUrl + "msg", form).Result.Content.ReadAsStringAsync().Result;
		}
	}

	private void SetData(string file, string from, string to)
	{
		string path = Path.Combine(mTempDir, "Data", file);
		File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
	}

	[Fact]
	public void TodaysSignInIsClaimedOnceAndTheMealAndMonthCardRowsOnce()
	{
		// Gives the logged-in account a month card of 30, so the month-card row can be claimed.
		SetData("GiftPack.json", "\"MonthCards\": {}", "\"MonthCards\": { \"alice\": 30 }");
		Login("alice");
		OpenRegistration();
		// Row 3 is the sign-in row; rows 1 and 2 are claimed below as the meal row and the
		// month-card row.
		Assert.Equal("Sign-in day 1", Text("HRSceneRegistration", Row + "3/BtnSpritePanel/LabelName"));
		Assert.Equal("label_138_1", Sprite("HRSceneRegistration", Row + "3/BtnSpritePanel/SepritGet"));
		Assert.True(FindRoot("HRSceneRegistration").transform.FindChild(Row + "4/BtnSpritePanel/LabelRmb").gameObject.activeSelf);
		// Without VIP exp, which the next test adds, row 0 shows its LabelRmb instead of a claim
		// mark.
		Assert.True(FindRoot("HRSceneRegistration").transform.FindChild(Row + "0/BtnSpritePanel/LabelRmb").gameObject.activeSelf);

		Click("HRSceneRegistration", Row + "3/BtnSpritePanel");
		RunUntil(() => FindRoot("HRSceneGetRewardList") != null && FindRoot("HRSceneGetRewardList").transform.FindChild("PanelGetOpenGift/PanelMove/Items/1") != null);
		RunFrames(2);
		Assert.Equal("1000", Text("HRSceneGetRewardList", "PanelGetOpenGift/PanelMove/Items/0/LabelNum"));
		Assert.Equal("label_138_2", Sprite("HRSceneRegistration", Row + "3/BtnSpritePanel/SepritGet"));
		Assert.False(Click("HRSceneRegistration", Row + "3/BtnSpritePanel"));
		// Posting the same claim with this client's session is refused with cd -1, so the server
		// has recorded the claim too.
		Assert.Contains("\"cd\":\"-1\"", Post(HRServerManager.GetInstance().mSession, "G_REGISTRATION_CLICK", "{\"a\":\"1\"}"));

		Click("HRSceneRegistration", Row + "1/BtnSpritePanel");
		// Both clicks are sent before any waiting; RunUntilIdle then waits for both replies.
		Click("HRSceneRegistration", Row + "2/BtnSpritePanel");
		RunUntilIdle();
		Assert.Equal("label_138_2", Sprite("HRSceneRegistration", Row + "1/BtnSpritePanel/SepritGet"));
		Assert.Equal("label_138_2", Sprite("HRSceneRegistration", Row + "2/BtnSpritePanel/SepritGet"));
		Assert.Contains("\"cd\":\"-1\"", Post(HRServerManager.GetInstance().mSession, "G_REQUEST_CARD_CLICK", "{}"));
		Assert.Contains("\"cd\":\"-1\"", Post(HRServerManager.GetInstance().mSession, "G_MYSTERYSHOP_ROASTCHICKEN_EAT", "{}"));
	}

	[Fact]
	public void VipWelfareIsClaimedOnceAndARoleWithoutMonthCardGetsTheTips()
	{
		// A VipExp of 100 makes the VIP-welfare row in row 0 claimable for this account.
		SetData("Login.json", "\"VipExp\": 0", "\"VipExp\": 100");
		Login("bob");
		OpenRegistration();
		Assert.Equal("label_138_1", Sprite("HRSceneRegistration", Row + "0/BtnSpritePanel/SepritGet"));
		Click("HRSceneRegistration", Row + "0/BtnSpritePanel");
		RunUntil(() => FindRoot("HRSceneGetRewardList") != null && FindRoot("HRSceneGetRewardList").transform.FindChild("PanelGetOpenGift/PanelMove/Items/1") != null);
		RunFrames(2);
		Assert.Equal("Iron Helmet", Text("HRSceneGetRewardList", "PanelGetOpenGift/PanelMove/Items/1/LabelName"));
		Assert.Equal("label_138_2", Sprite("HRSceneRegistration", Row + "0/BtnSpritePanel/SepritGet"));
		Assert.Contains("\"cd\":\"-1\"", Post(HRServerManager.GetInstance().mSession, "G_VIPDAILYWELFARE_CLICK", "{}"));

		// This account has no month card, so the month-card row shows LabelRmb, and clicking it
		// opens the tips instead of claiming.
		Assert.True(FindRoot("HRSceneRegistration").transform.FindChild(Row + "2/BtnSpritePanel/LabelRmb").gameObject.activeSelf);
		Click("HRSceneRegistration", Row + "2/BtnSpritePanel");
		RunUntil(() => FindRoot("HRScenesTips") != null && FindRoot("HRScenesTips").transform.FindChild("PanelPrompt/BtnEnter") != null);
		RunFrames(2);
		Assert.StartsWith("You have no month card", Text("HRScenesTips", "PanelPrompt/LabelText"));
	}

	[Fact]
	public void RowsAreBuiltAndTheWaitEndsWhenTheWelfareInitFails()
	{
		// the stand-in cannot read the welfare level: the VIP-welfare init fails, the others answer
		SetData("GiftPack.json", "\"VipWelfareLevel\": 1", "\"VipWelfareLevel\": \"one\"");
		Login("alice");
		OpenRegistration();
		// The rows still come from the inits that did answer, and the waiting panel is hidden even
		// though one init failed.
		Assert.Equal("Sign-in day 1", Text("HRSceneRegistration", Row + "3/BtnSpritePanel/LabelName"));
		Assert.False(FindRoot("HRSceneManager").transform.FindChild("PanelWaiting").gameObject.activeSelf);
	}

	[Fact]
	public void OnlineRewardCountsDownAndIsClaimableAtZero()
	{
		// Shortens the first online wait to one second.
		SetData("GiftPack.json", "\"OnlineWaits\": [ 60,", "\"OnlineWaits\": [ 1,");
		DateTime start = DateTime.Now;
		Login("alice");
		OpenRegistration();
		HRLogicGiftPack gifts = HRLogicGiftPack.GetInstance();
		// The countdown must read 0 and more than 1.5 s of real time must have passed, so the
		// shortened wait has also elapsed on the wall clock.
		RunUntil(() => gifts.GetLessTime() == 0 && DateTime.Now > start.AddSeconds(1.5));
		// Twenty-five frames of 0.05 s give the row time to refresh before its sprite is read.
		RunFrames(25);
		Assert.Equal("label_138_1", Sprite("HRSceneRegistration", Row + "10/BtnSpritePanel/SepritGet"));
		Click("HRSceneRegistration", Row + "10/BtnSpritePanel");
		RunUntil(() => FindRoot("HRSceneGetRewardList") != null);
		Assert.Equal(1, gifts.GetGiftPackNum());
		int next = gifts.GetLessTime();
		// The next wait is expected to be 120 s, or 119 if a second has already ticked.
		Assert.InRange(next, 119, 120);
		RunUntil(() => gifts.GetLessTime() < next);
		// The countdown drops by one per second, so once it changes it reads exactly next minus 1.
		Assert.Equal(next - 1, gifts.GetLessTime());
		RunFrames(21);
		// After about another second of frames, the row label shows 1 minute and fifty-odd seconds
		// left.
		Assert.StartsWith("Progress: 00:01:5", Text("HRSceneRegistration", Row + "10/BtnSpritePanel/LabelText"));

		HRLogicRwardCenter awards = HRLogicRwardCenter.GetInstance();
		awards.SendInitRwardCenter("");
		RunUntilIdle();
		int left = awards.GetLastTimeById(1);
		// Reward 1 is expected to have between 72 hours and 72 hours minus a minute left.
		Assert.InRange(left, 72 * 3600 - 60, 72 * 3600);
		RunUntil(() => awards.GetLastTimeById(1) < left);
		Assert.Equal(left - 1, awards.GetLastTimeById(1));
	}

	[Fact]
	public void SignInDaysAreReadAsDayDashStatePairs()
	{
		HRLogicRwardCenter center = HRLogicRwardCenter.GetInstance();
		// The notification is posted straight to the handler with a hand-made reply, so the server
		// is not involved.
		NotificationCenter.DefaultCenter().PostNotification(center, "ProcesInitRegistration",
			new ResultData { Result = 0, JsonData = "{\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":{\"a\":\"1-1_2-1_3-2_4-3_5-3_6-3_7-3\"}}" });
		List<GiftRankData> days = center.GetGiftRegistrationDataList();
		// Each underscore-separated pair is day-dash-state: the number before the dash is the day,
		// the one after is its state.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, days.ConvertAll(d => d.Days));
		Assert.Equal(new[] { 1, 1, 2, 3, 3, 3, 3 }, days.ConvertAll(d => d.GetGift));
		Assert.Equal(2, center.GetRegistrationDay());
	}

	[Fact]
	public void ServerOpenGiftOfTodayIsClaimedOnceAndAnIconShowsTheContents()
	{
		Login("alice");
		HRLogicGiftPack gifts = HRLogicGiftPack.GetInstance();
		// Before the claim there is one open gift, GetOpenGiftBol reads 0 and GetLevelGift reads
		// 1. After the claim the first two read 0 and -1.
		Assert.Equal(1, gifts.GetOpenGiftNum());
		Assert.Equal(0, gifts.GetOpenGiftBol());
		Assert.Equal(1, gifts.GetLevelGift());
		Open<HRSceneOpenGift>(Row + "6/BtnSpritePanel");
		Assert.Equal("Day 1 gift", Text("HRSceneOpenGift", Row + "0/BtnSpritePanel/LabelName"));
		Assert.True(FindRoot("HRSceneOpenGift").transform.FindChild(Row + "1/BtnSpritePanel/LabelRmb").gameObject.activeSelf);

		Click("HRSceneOpenGift", Row + "0/BtnSpritePanel");
		RunUntil(() => FindRoot("HRSceneGetRewardList") != null && FindRoot("HRSceneGetRewardList").transform.FindChild("PanelGetOpenGift/PanelMove/Items/1") != null);
		RunFrames(2);
		Assert.Equal("5000", Text("HRSceneGetRewardList", "PanelGetOpenGift/PanelMove/Items/0/LabelNum"));
		Assert.Equal("label_138_2", Sprite("HRSceneOpenGift", Row + "0/BtnSpritePanel/SepritGet"));
		Assert.False(Click("HRSceneOpenGift", Row + "0/BtnSpritePanel"));
		Assert.Equal(0, gifts.GetOpenGiftNum());
		Assert.Equal(-1, gifts.GetOpenGiftBol());
		// Sending the same open-gift claim again with this client's session is refused with cd -1.
		Assert.Contains("\"cd\":\"-1\"", Post(HRServerManager.GetInstance().mSession, "G_GIFTPACK_KF_RECEIVE", "{\"a\":\"0\",\"b\":\"1\"}"));

		// Clicking the icon of row 1 opens the contents popup and claims nothing.
		Click("HRSceneOpenGift", Row + "1/BtnSpritePanel/SpriteIcon");
		RunUntil(() => FindRoot("HRSceneGetOpenGift") != null && FindRoot("HRSceneGetOpenGift").transform.FindChild("PanelGetOpenGift/PanelMove/Items/1") != null);
		RunFrames(2);
		Assert.Equal("Gift contents", Text("HRSceneGetOpenGift", "PanelGetOpenGift/PanelBg/LabelText/LabelTitle"));
		Assert.Equal("3", Text("HRSceneGetOpenGift", "PanelGetOpenGift/PanelMove/Items/1/LabelNum"));
	}

	[Fact]
	public void ArmyCorpsTeamChangesOfASecondRoleReachTheClientAsPushes()
	{
		Login("alice");
		long alice = HRLogicRole.GetInstance().GetMainRoleData().RoleId;
		// A second account logs in through Post. Its session is da.a in the reply, and the same
		// string parses as that role's id.
		string bobSession = JsonDocument.Parse(Post("", "G_LOGIN_ACCOUNT", "{\"a\":\"bob\",\"b\":\"secret\"}")).RootElement.GetProperty("da").GetProperty("a").GetString();
		long bob = long.Parse(bobSession);
		HRLogicGiftPack gifts = HRLogicGiftPack.GetInstance();

		// Creates a team; the client then reads its own team id from GetRankID.
		gifts.SendCreatRank("", 1, 1);
		RunUntilIdle();
		int team = gifts.GetRankID();
		Assert.Equal(1, gifts.GetTrooRank());
		// A refresh posted by the second role comes back with a
		// G_ARMYCORPDUPLICATE_CREATETEAM_UPDATE push in that role's own reply.
		Assert.Contains("G_ARMYCORPDUPLICATE_CREATETEAM_UPDATE", Post(bobSession, "G_ARMYCORPDUPLICATE_TEAMEREFRESH", "{\"a\":\"" + team + "\"}"));

		Assert.Contains("\"cd\":\"0\"", Post(bobSession, "G_ARMYCORPDUPLICATE_JOINTEAM", "{\"a\":\"1\",\"b\":\"" + team + "\",\"c\":\"1\"}"));
		gifts.SendInitTroops("", 1);
		RunUntilIdle();
		// Members are compared by RoleID, or by RoleCreatID where RoleID is 0, in the order
		// creator then joined role.
		Assert.Equal(new[] { alice, bob }, gifts.GetRankList().ConvertAll(r => r.RoleID == 0 ? r.RoleCreatID : r.RoleID).ToArray());
		Assert.Equal(2, gifts.GetTroopList().Find(t => t.Rankid == team).RankNum);

		// The new order is the role ids joined by an underscore, here with the second role first.
		gifts.SendChangePlayerSecquence("", bob + "_" + alice);
		RunUntilIdle();
		Assert.Equal(new[] { bob, alice }, gifts.GetNewSequenceRankList().ConvertAll(r => r.RoleID).ToArray());
		// The creator keeps Isleader 1 after moving to the second place.
		Assert.Equal(1, gifts.GetNewSequenceRankList()[1].Isleader);
		// When the second role leaves, its reply carries the change-position push on its own line
		// after a newline.
		Assert.Contains("\nG_ARMYCORPDUPLICATE_CHANGEPOSITION_UPDATE ", Post(bobSession, "G_ARMYCORPDUPLICATE_LEAVETEAM", "{\"a\":\"" + team + "\",\"b\":\"1\"}"));

		// A fresh init shows the team back to one member and the copy's TeamNum at 1.
		gifts.SendInitArmyCorpDuplicate("", 1);
		RunUntilIdle();
		Assert.Equal(new[] { alice }, gifts.GetRankList().ConvertAll(r => r.RoleID == 0 ? r.RoleCreatID : r.RoleID).ToArray());
		Assert.Equal(1, gifts.GetTroopList().Find(t => t.Rankid == team).RankNum);
		Assert.Equal(1, gifts.GetArmyCorpDuplicateData().Find(c => c.CopyId == 1).TeamNum);

		gifts.SendInvitedPlayers("");
		RunUntilIdle();
		// The second role, now out of the team, is the first player that can be invited.
		Assert.Equal(bob, gifts.GetInvitedPlayersList()[0].RoleID);
		gifts.SendInvitedPlayersId("", bob);
		RunUntilIdle();
		// After the invite, the second role's next init reply carries the invite push.
		Assert.Contains("\nG_ARMYCORPDUPLICATE_INVITE_UPDATE ", Post(bobSession, "G_ARMYCORPDUPLICATE_INIT", "{\"a\":\"1\"}"));
	}
}
