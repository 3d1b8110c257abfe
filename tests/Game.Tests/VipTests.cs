/*
 * Covers the VIP panel, the privilege pages and payment. Buying a package creates an order but
 * leaves VIP unchanged until it is paid. A role may be barred from paying or may already hold a
 * month card, and receipts come back through the SDK object's PayCallBack message. Tests set
 * fields in Data/Login.json or Data/GiftPack.json before logging in, then click through the panels
 * and read labels, the waiting panel and the HRLogicVip singleton.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using PublicClass;
using UnityEngine;
using Xunit;

// VIP and recharge (HRSceneVip, HRSceneRecharge, HRLogicVip, the payment members of HRLogicLogin, the VIP stand-in).
public class VipTests : GameTest
{
	private const string Row = "PanelVip/PanelList/Items/";
	private const string Page = "PanelRecharge/PanelShow/Items/";

	private void SetNewRole(string key, int value)
	{
		// Edits the role template in Login.json, which only roles made after the edit see.
		string file = Path.Combine(mTempDir, "Data", "Login.json");
		JsonNode login = JsonNode.Parse(File.ReadAllText(file));
		login["Role"][key] = value;
		File.WriteAllText(file, login.ToJsonString());
	}

	private static bool Waiting()
	{
		// The manager's waiting panel is active while a purchase awaits its result.
		return FindRoot("HRSceneManager").transform.FindChild("PanelWaiting").gameObject.activeSelf;
	}

	private static string Warning()
	{
		return Text("HRSceneManager", "PanelWarming/LabelText");
	}

	private static Color Dot(string name)
	{
		// Colour of one page dot under the privilege pages; yellow marks the centred page.
		return FindRoot("HRSceneRecharge").GetComponentByLocalPath<UISprite>("PanelRecharge/PanelBack/Group/" + name).color;
	}

	[Fact]
	public void VipPanelShowsLevelAndPackagesAndAPurchaseStaysUnpaid()
	{
		Login("alice");
		Open<HRSceneVip>(Row + "5");
		Assert.Equal("VIP 0", Text("HRSceneVip", "PanelVip/PanelBack/Item0/LabelVIPLevel"));
		// With 0 exp and VIP 1 at 10, the label shows 0/10 and the text asks for 10.
		Assert.Equal("0/10", Text("HRSceneVip", "PanelVip/PanelBack/Item0/LabelVIPExp"));
		Assert.Equal("Recharge 10 to reach VIP 1", Text("HRSceneVip", "PanelVip/PanelBack/Item0/LabelText"));
		Assert.Equal("60 gold", Text("HRSceneVip", Row + "1/LabelName"));
		Assert.Equal("¥6", Text("HRSceneVip", Row + "1/LabelRmb"));

		Assert.True(Click("HRSceneVip", Row + "1"));
		RunUntilIdle();
		// The order id starts with the role id and a dash.
		Assert.StartsWith(HRLogicRole.GetInstance().GetMainRoleData().RoleId + "-", HRLogicVip.GetInstance().GetCurrentOrderId());
		Assert.True(Waiting());
		// Re-fetching VIP still reads level 0 and exp 0, because an order on its own pays nothing.
		HRLogicVip.GetInstance().SendInitVip(string.Empty);
		RunUntilIdle();
		Assert.Equal(0, HRLogicVip.GetInstance().GetVIPLevel());
		Assert.Equal(0, HRLogicVip.GetInstance().GetVIPExp());

		Assert.True(Click("HRLogicMainUI", "PanelMainUI/GroupTop/BtnTop3"));
		RunFrames(2);
		Assert.NotNull(FindRoot("HRSceneShop"));

		SetNewRole("AllowPayment", 0);
		HRLogicLogin.GetInstance().ClearCurrentAccount();
		// Clearing the account and restarting lets the next login make a new role from the edited
		// file.
		Restart();
		Login("bob");
		// The host reports no member of that name to set, so the role data written above is what
		// bars payment here.
		Assert.Equal("no member mAllowPaymentFlag", Host("open HRSceneVip HRLogicLogin.mAllowPaymentFlag=True"));
		RunUntil(() => FindRoot("HRSceneVip") != null && FindRoot("HRSceneVip").transform.FindChild(Row + "5") != null);
		RunUntilIdle();
		Assert.True(Click("HRSceneVip", Row + "1"));
		RunUntilIdle();
		// The purchase stops with a warning and no order id.
		Assert.Equal("This account cannot make payments", Warning());
		Assert.Equal(string.Empty, HRLogicVip.GetInstance().GetCurrentOrderId());
	}

	[Fact]
	public void AHeldMonthCardIsNotSoldAgain()
	{
		string file = Path.Combine(mTempDir, "Data", "GiftPack.json");
		// The edited gift data gives this account a month card with 30 days left.
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"MonthCards\": {}", "\"MonthCards\": { \"erin\": 30 }"));
		Login("erin");
		Open<HRSceneVip>(Row + "5");
		// Row 0 is the month card, so clicking it only warns.
		Assert.True(Click("HRSceneVip", Row + "0"));
		Assert.Equal("Your month card still has 30 days", Warning());
		Assert.Equal(string.Empty, HRLogicVip.GetInstance().GetCurrentOrderId());
	}

	[Fact]
	public void PrivilegePagesShowTheLevelAndTheCentredPageLightsItsDot()
	{
		// 350 exp reaches VIP 3; VIP 4 needs 500, so 150 remains, as the labels below read.
		SetNewRole("VipExp", 350);
		Login("carol");
		Open<HRSceneVip>(Row + "5");
		Assert.Equal("VIP 3", Text("HRSceneVip", "PanelVip/PanelBack/Item0/LabelVIPLevel"));
		Assert.True(Click("HRSceneVip", "PanelVip/BtnPrivilege"));
		// Waits for page 10, the eleventh, so that every page exists.
		RunUntil(() => FindRoot("HRSceneRecharge") != null && FindRoot("HRSceneRecharge").transform.FindChild(Page + "10") != null);
		RunFrames(2);
		Assert.Equal("VIP 3", Text("HRSceneRecharge", "PanelRecharge/PanelBack/LabelViPLevel"));
		Assert.Equal("350/500", Text("HRSceneRecharge", "PanelRecharge/PanelBack/LabelMoney"));
		Assert.Equal("Recharge 150 to reach VIP 4", Text("HRSceneRecharge", "PanelRecharge/PanelBack/LabelRechargeNum"));
		Assert.Equal("VIP 3 privileges (reached)", Text("HRSceneRecharge", Page + "3/LabelPrivilege"));
		Assert.Equal("VIP 4 privileges", Text("HRSceneRecharge", Page + "4/LabelPrivilege"));
		Assert.Equal("Recharge 500 to reach VIP 4", Text("HRSceneRecharge", Page + "4/LabelRecharge"));
		Assert.Equal("Shop refresh +1", Text("HRSceneRecharge", Page + "3/LabelDes3"));
		// Page 0 is centred first, so its dot is yellow.
		Assert.Equal(new Color(1, 1, 0, 1), Dot("0"));
		Assert.NotNull(FindRoot("HRSceneRecharge").transform.FindChild("PanelRecharge/PanelBack/Group/10"));

		// a swipe that ends with the third page centred
		Assert.Equal("", Host("drag 2/SpriteBack"));
		Assert.Equal(new Color(1, 1, 0, 1), Dot("2"));
		Assert.Equal(new Color(1, 1, 1, 1), Dot("0"));

		// BtnRecharge brings up a VIP panel, which takes the place of the one below; BtnClose closes the pages
		Assert.True(Click("HRSceneRecharge", "PanelRecharge/BtnRecharge"));
		RunUntilIdle();
		// Exactly one VIP panel remains, because the new one took the place of the one below.
		Assert.Equal(1, EngineLoop.GetRootObjects().Count(go => go.name == "HRSceneVip"));
		Assert.True(Click("HRSceneRecharge", "PanelRecharge/BtnClose"));
		RunFrames(2);
		Assert.Null(FindRoot("HRSceneRecharge"));
	}

	[Fact]
	public void APrivilegePageReusedForAShorterLevelKeepsNoLinesOfTheOther()
	{
		Login("alice");
		Open<HRSceneVip>(Row + "5");
		Assert.True(Click("HRSceneVip", "PanelVip/BtnPrivilege"));
		RunUntil(() => FindRoot("HRSceneRecharge") != null && FindRoot("HRSceneRecharge").transform.FindChild(Page + "10") != null);
		RunFrames(2);
		Assert.Equal("Shop refresh +1", Text("HRSceneRecharge", Page + "3/LabelDes3"));
		// the wrap list recycles the page of VIP 3 (three lines) for VIP 0 (two lines)
		GameObject page = FindRoot("HRSceneRecharge").transform.FindChild(Page + "3").gameObject;
		// Calling the wrap list's update callback with index 0 refills the VIP 3 page as VIP 0,
		// which is what the list does when it recycles a page.
		FindRoot("HRSceneRecharge").GetComponentByLocalPath<PUIWrapContent>("PanelRecharge/PanelShow/Items").updateItemCallback(page, 0);
		Assert.Equal("Sign-in rewards", page.GetComponentByLocalPath<UILabel>("LabelDes2").text);
		// The third line is cleared instead of keeping the VIP 3 text.
		Assert.Equal(string.Empty, page.GetComponentByLocalPath<UILabel>("LabelDes3").text);
	}

	[Fact]
	public void AReceiptTheServerDidNotIssueIsDroppedAndCloseEndsTheWait()
	{
		Login("dave");
		Open<HRSceneVip>(Row + "5");
		GTSdkInformation sdk = GTSdkInformation.GetInstance();
		// On the iOS app platform the purchase waits for a receipt through PayCallBack.
		sdk.SetPlatformType(PLATFORMTYPE.IOS_APP);
		Assert.True(Click("HRSceneVip", Row + "2"));
		RunUntilIdle();
		sdk.gameObject.SendMessage("PayCallBack", "receipt-1");
		sdk.gameObject.SendMessage("PayCallBack", "receipt-1");
		// The same receipt sent twice is kept only once.
		Assert.Equal(new[] { "receipt-1" }, sdk.GetListPayCallBackString());
		RunUntilIdle();
		// Once idle, the receipt has been sent and removed from the list.
		Assert.Empty(sdk.GetListPayCallBackString());
		Assert.Equal("The receipt was not issued by this server", Warning());
		// The refusal ends the wait and grants no VIP.
		Assert.False(Waiting());
		Assert.Equal(0, HRLogicVip.GetInstance().GetVIPLevel());

		// Platform 0 sends the purchase down the other path, where the wait lasts until a callback
		// arrives.
		sdk.SetPlatformType((PLATFORMTYPE)0);
		Assert.True(Click("HRSceneVip", Row + "2"));
		RunUntilIdle();
		Assert.True(Waiting());
		// A "Close" callback ends the wait at once without sending a request.
		sdk.gameObject.SendMessage("PayCallBack", "Close");
		Assert.Equal(0, EngineLoop.PendingRequests);
		Assert.False(Waiting());
		Assert.Equal("VIP 0", Text("HRSceneVip", "PanelVip/PanelBack/Item0/LabelVIPLevel"));
	}
}
