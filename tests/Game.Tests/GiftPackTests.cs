/*
 * Drives the level-gift panel through a logged-in client against the test server, then tests the
 * main-UI frame and the goods lookups without a login. The gift test follows clicks from
 * HRSceneRankGift into the contents popup and the reward list. It then repeats the claims directly
 * through HRLogicGiftPack to check that the claim states do not change. The frame test records
 * which delegates fire when buttons are clicked and which panels survive later MainShowScene
 * calls.
 */
using System.Collections.Generic;
using PublicClass;
using UnityEngine;
using Xunit;

// The level gifts (HRSceneRankGift, HRLogicGiftPack, the contents popup), the main-UI frame and the goods tables.
public class GiftPackTests : GameTest
{
	/// <summary>
	/// Path prefix of each gift row in the panel's list; the number that follows is the row index.
	/// </summary>
	private const string Row = "PanelRegistration/PanelList/Items/";

	[Fact]
	public void LevelGiftIsClaimedOnceAndRowsAboveTheRoleLevelAreNot()
	{
		Login("alice");
		// Waiting for row 4 shows that the list is built, so at least five rows exist before
		// anything is read.
		Open<HRSceneRankGift>(Row + "4/BtnSpritePanel");
		Assert.Equal("Level gifts", FindRoot("HRLogicMainUI").GetComponentByLocalPath<UILabel>("PanelMainUI/GroupTop/LabelTitle").text);
		Assert.Equal("Level 10 gift", Text("HRSceneRankGift", Row + "0/BtnSpritePanel/LabelName"));
		// label_138_1 marks a row that can be claimed; after the claim the same sprite reads
		// label_138_2.
		Assert.Equal("label_138_1", FindRoot("HRSceneRankGift").GetComponentByLocalPath<UISprite>(Row + "0/BtnSpritePanel/SepritGet").spriteName);
		// Row 1 is above the role's level, so it shows its LabelRmb.
		Assert.True(FindRoot("HRSceneRankGift").transform.FindChild(Row + "1/BtnSpritePanel/LabelRmb").gameObject.activeSelf);

		// Clicking the icon only opens the contents popup and claims nothing; the row itself is
		// claimed later by clicking the row.
		Click("HRSceneRankGift", Row + "0/BtnSpritePanel/SpriteIcon");
		RunUntil(() => FindRoot("HRSceneGetOpenGift") != null && FindRoot("HRSceneGetOpenGift").transform.FindChild("PanelGetOpenGift/PanelMove/Items/0") != null);
		RunFrames(2);
		// mNum must equal the item count of the level-10 gift table, so every item gets a row in
		// the popup.
		Assert.Equal(HRXmlGiftPack.GetInstance().GetGiftPackDataforLevels(10).GiftList.Count, FindRoot("HRSceneGetOpenGift").GetComponent<HRSceneGetOpenGift>().mNum);
		Assert.Equal("Gold", Text("HRSceneGetOpenGift", "PanelGetOpenGift/PanelMove/Items/0/LabelName"));
		Click("HRSceneGetOpenGift", "PanelGetOpenGift/BtnEnter");
		RunFrames(1);

		Click("HRSceneRankGift", Row + "0/BtnSpritePanel");
		RunUntil(() => FindRoot("HRSceneGetRewardList") != null && FindRoot("HRSceneGetRewardList").transform.FindChild("PanelGetOpenGift/PanelMove/Items/0") != null);
		RunFrames(2);
		Assert.Equal("Gold", Text("HRSceneGetRewardList", "PanelGetOpenGift/PanelMove/Items/0/LabelName"));
		Assert.Equal("label_138_2", FindRoot("HRSceneRankGift").GetComponentByLocalPath<UISprite>(Row + "0/BtnSpritePanel/SepritGet").spriteName);
		// Once the row is claimed, clicking it again is no longer handled and returns false.
		Assert.False(Click("HRSceneRankGift", Row + "0/BtnSpritePanel"));

		// Neither direct request changes a state: level 10 keeps 1 after its claim, and level 20,
		// above the role level, stays at 3.
		HRLogicGiftPack.GetInstance().SendLevelGiftGet("ReturnGetRankGift", 10);
		RunUntilIdle();
		HRLogicGiftPack.GetInstance().SendLevelGiftGet("ReturnGetRankGift", 20);
		RunUntilIdle();
		Assert.Equal(1, HRLogicGiftPack.GetInstance().GetGiftRankDataList().Find(g => g.Levels == 10).GetGift);
		Assert.Equal(3, HRLogicGiftPack.GetInstance().GetGiftRankDataList().Find(g => g.Levels == 20).GetGift);

		// Closing the panel destroys it and hides the frame's PanelMainUI, because the panel was
		// opened together with the frame.
		Click("HRSceneRankGift", "PanelRegistration/BtnClose");
		RunFrames(2);
		Assert.Null(FindRoot("HRSceneRankGift"));
		Assert.False(FindRoot("HRLogicMainUI").transform.FindChild("PanelMainUI").gameObject.activeSelf);
	}

	[Fact]
	public void FrameButtonsCallTheirDelegatesAndMainUIPanelsReplaceEachOther()
	{
		HRLogicMainUI frame = HRLogicMainUI.GetInstance();
		List<string> clicks = new List<string>();
		// Each delegate receives the clicked GameObject, so the recorded names show which buttons
		// fired and in what order.
		frame.SetBottomBtnCenterState(true, "OK", go => clicks.Add(go.name));
		frame.SetTopButtonState(new List<LabButtonData> { new LabButtonData { BtnName = "Tab", BtnType = PUIImageButton.BTNTYPE.Downed, ClickCallback = go => clicks.Add(go.name) } });
		frame.SetBottomBtnState(true);
		frame.ShowPublicScene();
		Assert.True(Click("HRLogicMainUI", "PanelMainUI/BottomBtnCenter"));
		Assert.True(Click("HRLogicMainUI", "PanelMainUI/GroupTop/BtnTop1"));
		// Only one top button was defined, so BtnTop2 has no handler and its click returns false.
		Assert.False(Click("HRLogicMainUI", "PanelMainUI/GroupTop/BtnTop2"));
		Assert.Equal(new[] { "BottomBtnCenter", "BtnTop1" }, clicks);
		Assert.Equal("OK", Text("HRLogicMainUI", "PanelMainUI/BottomBtnCenter/Label"));

		// With the state false and a null callback, the center button no longer answers clicks.
		frame.SetBottomBtnCenterState(false, "", null);
		Assert.False(Click("HRLogicMainUI", "PanelMainUI/BottomBtnCenter"));

		// a panel of the main UI takes the place of the previous one, a pop-up does not; the frame goes with the last
		GTScene first = frame.MainShowScene(typeof(HRSceneLoading), ZalveFen.PANELTYPE.PanelBox, true);
		GTScene popup = frame.MainShowScene(typeof(HRSceneMailMailSystem), ZalveFen.PANELTYPE.PanelBox, false, null, true);
		GTScene second = frame.MainShowScene(typeof(HRSceneAcceptInvitation), ZalveFen.PANELTYPE.PanelBox, true);
		RunFrames(1);
		// The next frame destroys first, and UnityEngine's equality then reports it as null; the
		// pop-up stays alive.
		Assert.True(first == null);
		Assert.False(popup == null);
		Assert.True(FindRoot("HRLogicMainUI").transform.FindChild("PanelMainUI").gameObject.activeSelf);
		// Destroying the last main-UI panel hides the frame even though the pop-up is still open.
		ZalveFen.GTSceneManager.GetInstance().DestoryScene(second);
		RunFrames(2);
		Assert.False(FindRoot("HRLogicMainUI").transform.FindChild("PanelMainUI").gameObject.activeSelf);
	}

	[Fact]
	public void GoodsKindsAndImagesComeFromTheTables()
	{
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		// The table-loading coroutine runs on the HRSceneManager component. The wait ends once
		// general 1001 can be read from the tables.
		HRSceneManager.GetInstance().StartCoroutine(HRLogicLogin.GetInstance().DelayInitXmlDataLoadingStart());
		RunUntil(() => HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(1001) != null);
		HRLogicTips tips = HRLogicTips.GetInstance();
		// The kind comes from the id alone: 20001 is equipment, 30001 a treasure, 1001 a general
		// and 40001 props.
		Assert.Equal(TIPSTYPE.Equipment, tips.GetTipsTypeforID(20001));
		Assert.Equal(TIPSTYPE.Treasure, tips.GetTipsTypeforID(30001));
		Assert.Equal(TIPSTYPE.Generals, tips.GetTipsTypeforID(1001));
		Assert.Equal(TIPSTYPE.Props, tips.GetTipsTypeforID(40001));
		// A treasure's image comes from the IconID in the equipment table; a prop's image comes
		// from the ImageID in the props table.
		Assert.Equal(HRXmlEquipment.GetInstance().GetEquipmentDataforID(30001).IconID, tips.GetPropsImageIDForID(30001, 2));
		Assert.Equal(HRXmlProps.GetInstance().GetPropsDataForID(40001).ImageID, tips.GetPropsImageIDForID(40001, 2));
	}
}
