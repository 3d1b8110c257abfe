/*
 * Drives the rule upgrade panel through its UI and checks what it shows and what the server keeps.
 * Each test logs in, sets the rule to upgrade on the HRLogicSoulSystem singleton and opens the
 * panel. It then picks grid cells by their shown index, confirms with the main UI's centre bottom
 * button, and reads labels, the preview sprite or the singletons' data. Reading again after the
 * init request is re-sent checks the server's copy as well as the client's.
 */
using System.Collections.Generic;
using System.Linq;
using PublicClass;
using UnityEngine;
using Xunit;

// The rule (soul) upgrade: HRSceneSoulUpLevel, HRLogicSoulSystem, HRXmlSoulSystem, SelfSoulUpLevel, HRSceneChoseSoul and
// the stand-in's rules (Data/Soul.json: 1 Wolf 2* Lv.1 with 50/120 exp, ... 8 Wind 4*, 9 Mountain 4* past the last level).
public class SoulTests : GameTest
{
	/// <summary>
	/// Name of the panel's root object, passed to FindRoot and Text.
	/// </summary>
	private const string Panel = "HRSceneSoulUpLevel";
	/// <summary>
	/// Path prefix of the group showing the rule being upgraded; the label paths below are appended
	/// to it.
	/// </summary>
	private const string Show = "PanelSoulUpLevel/AnchorCenterTop/GroupTop/PanelShow/";

	private static HRSceneSoulUpLevel OpenOn(int ruleId)
	{
		// The id goes on the singleton first, so it is already in place when the panel opens.
		HRLogicSoulSystem.GetInstance().GetIdOnly = ruleId;
		return Open<HRSceneSoulUpLevel>("PanelSoulUpLevel/AnchorCenterTop/GroupTop/PanelMove/Items/0/1/BtnSelect");
	}

	// the grid cell of the index-th rule shown (three a row; the row's first child is the hidden template "0")
	private static GameObject Cell(int index)
	{
		// Cells sit three to a row, so the row is index / 3: index 7 lands in row 2.
		Transform row = FindRoot(Panel).transform.FindChild("PanelSoulUpLevel/AnchorCenterTop/GroupTop/PanelMove/Items/" + index / 3);
		for (int i = 1; i < row.childCount; i++)
		{
			// Cells are matched by name, and an inactive cell of that name is passed over, so only
			// a shown cell counts.
			if (row.GetChild(i).name == index.ToString() && row.GetChild(i).gameObject.activeSelf) return row.GetChild(i).gameObject;
		}
		// Null means no shown cell has that index, which the first test uses to check that the
		// list shrank to five.
		return null;
	}

	private static void Pick(int index)
	{
		// Fails with a null reference if the cell is not shown, so picking a missing index ends
		// the test.
		UICamera.Click(Cell(index).transform.FindChild("BtnSelect").gameObject);
	}

	private static string Name(int index)
	{
		return Cell(index).GetComponentByLocalPath<UILabel>("LabelName").text;
	}

	private static bool Selected(int index)
	{
		return Cell(index).transform.FindChild("SpriteSelected").gameObject.activeSelf;
	}

	private static string AddLevel()
	{
		UILabel label = FindRoot(Panel).GetComponentByLocalPath<UILabel>(Show + "Group/LabelRuleAddLevel");
		// A disabled label reads as empty, so a check for no level gain does not depend on any
		// text the label kept.
		return label.enabled ? label.text : "";
	}

	private static string PromptText()
	{
		// Waits for the prompt, its label and a non-empty text, since a read any earlier could
		// return an empty text.
		RunUntil(() => FindRoot("HRScenePromptText") != null && FindRoot("HRScenePromptText").transform.FindChild("PanelPrompt/LabelText") != null && Text("HRScenePromptText", "PanelPrompt/LabelText") != "");
		return Text("HRScenePromptText", "PanelPrompt/LabelText");
	}

	private static void Confirm()
	{
		// Running until idle lets the devour request and its reply finish before the caller checks
		// anything.
		Click("HRLogicMainUI", "PanelMainUI/BottomBtnCenter");
		RunUntilIdle();
	}

	[Fact]
	public void UpgradeDevoursTheChosenRulesAndFollowsTheExpTable()
	{
		Login("alice");
		OpenOn(1);
		Assert.Equal("Wolf Rule", Text(Panel, Show + "AnchorCenter/LabelRuleName"));
		Assert.Equal("Exp: 50/120", Text(Panel, Show + "AnchorCenter/LabelpExp"));
		Assert.Equal("Tiger Rule", Name(7));

		// The picks are cells 7, 6 and 4, the Tiger, Tortoise and Crane rules of the sum below.
		Pick(7);
		Pick(6);
		Pick(4);
		Assert.True(Selected(4));
		Confirm();

		// 150 + 100 (Tiger) + 100 (Tortoise) + 200 (Crane) = 550 = 100 + 120 + 140 + 160 + 30
		Assert.Equal("[FFC800]Level: [-][E3DACE]Lv.4[-]", Text(Panel, Show + "Group/LabelRuleLevel"));
		// Past Lv.4, 30 exp is left toward the 180 that the next level needs.
		Assert.Equal("Exp: 30/180", Text(Panel, Show + "AnchorCenter/LabelpExp"));
		Assert.Equal("", AddLevel());
		Assert.Equal(new[] { "Mountain Rule", "Wind Rule", "Big Exp Rule", "Eagle Rule", "Small Exp Rule" },
			new[] { 0, 1, 2, 3, 4 }.Select(i => Name(i)));
		Assert.Null(Cell(5));

		// the server keeps it: the rules read again
		HRLogicSoulSystem.GetInstance().SendInitSoulSystem("");
		// Re-sending the init request reloads the rules from the server, so the checks below read
		// what it stored.
		RunUntilIdle();
		SoulSystemData wolf = HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(1);
		// Level, ExpNow, ExpTotal and AllExp match the Lv.4, 30/180 and 550 the panel showed.
		Assert.Equal(new[] { 4, 30, 180, 550 }, new[] { wolf.Level, wolf.ExpNow, wolf.ExpTotal, wolf.AllExp });
		// Nine rules before, three devoured: six are left.
		Assert.Equal(6, HRLogicSoulSystem.GetInstance().GetAllListSoulSystemData(false).Count);
	}

	[Fact]
	public void SelectionPreviewsTheExpAndLevelsAndKeepsToTheRuleStars()
	{
		Login("alice");
		HRSceneSoulUpLevel scene = OpenOn(1);
		// The fill is the current exp plus the chosen rules' exp over the current level's total,
		// so it can pass 1.
		UISprite preview = FindRoot(Panel).GetComponentByLocalPath<UISprite>(Show + "AnchorCenter/SpriteVirtualEXP");
		Pick(7);
		Assert.Equal("+1", AddLevel());
		// Tiger adds 100 to 50: 150 of 120 runs past the bar and gains one level.
		Assert.Equal(150f / 120, preview.fillAmount, 3);
		Pick(4);
		// Crane's 200 brings the total to 350: 120 reaches Lv.2, 140 more reaches Lv.3, and 90 is
		// left, so the gain is +2.
		Assert.Equal("+2", AddLevel());
		Pick(4);
		// A second pick on the same cell clears it, leaving only Tiger's +1.
		Assert.Equal("+1", AddLevel());

		// Eagle has 3 stars, the Wolf 2
		Pick(3);
		// The pick is refused: the cell stays unselected and the manager's warning label says why.
		Assert.False(Selected(3));
		Assert.Equal("A rule with more stars than this one cannot be devoured", Text("HRSceneManager", "PanelWarming/LabelText"));

		// Clearing the selection puts the preview back to the rule's own 50 of 120.
		Click(Panel, "PanelSoulUpLevel/AnchorCenterBottom/BtnCancelChoose");
		Assert.False(Selected(7));
		Assert.Equal("", AddLevel());
		Assert.Equal(50f / 120, preview.fillAmount, 3);
		Confirm();
		Assert.Equal("Choose the rules to devour first", Text("HRSceneManager", "PanelWarming/LabelText"));

		// auto choose: all rules of the chosen stars
		Click(Panel, "PanelSoulUpLevel/AnchorCenterBottom/BtnAutoChoose");
		// Waits until the star chooser has built its third star button.
		RunUntil(() => FindRoot("HRSceneChoseSoul") != null && FindRoot("HRSceneChoseSoul").transform.FindChild("PanelChoseSoul/PanelMove/Items/2/BtnStar") != null);
		// Two more frames let the buttons' labels be filled before they are read.
		RunFrames(2);
		Assert.Equal("1 stars", Text("HRSceneChoseSoul", "PanelChoseSoul/PanelMove/Items/0/BtnStar/LabelStar"));
		Click("HRSceneChoseSoul", "PanelChoseSoul/PanelMove/Items/0/BtnStar");
		Click("HRSceneChoseSoul", "PanelChoseSoul/BtnEnter");
		RunFrames(2);
		Assert.Null(FindRoot("HRSceneChoseSoul"));
		// Choosing 1 star selects the three 1-star rules, ids 2, 3 and 4.
		Assert.Equal(new[] { 2, 3, 4 }, HRLogicSoulSystem.GetInstance().GetSelectedRulesList.ConvertAll(r => r.Id).ToArray());
		Assert.True(Selected(5) && Selected(6) && Selected(7) && !Selected(4));
		// Those rules bring 300 exp, so the preview reads 50 + 300 = 350 over 120.
		Assert.Equal(350f / 120, preview.fillAmount, 3);
	}

	[Fact]
	public void FourStarRulesAndExpPastTheLastLevelAskFirst()
	{
		Login("alice");
		OpenOn(8);
		// Cell 0 is a rule of 4 stars or more, so confirming asks first instead of devouring.
		Pick(0);
		Confirm();
		Assert.Equal("A rule of 4 stars or more is chosen. Devour it anyway?", PromptText());
		Click("HRScenePromptText", "PanelPrompt/BtnCancel");
		RunUntilIdle();
		// Cancelling devours nothing: all nine rules remain.
		Assert.Equal(9, HRLogicSoulSystem.GetInstance().GetAllListSoulSystemData(false).Count);
		Close(Panel);

		// Mountain: Lv.50 with 59500 exp, 500 past the table's 59000
		OpenOn(9);
		Assert.Equal("[FFC800]Level: [-][E3DACE]Lv.50[-]", Text(Panel, Show + "Group/LabelRuleLevel"));
		// Cell 6 holds rule id 2, which is gone after the confirm below.
		Pick(6);
		Confirm();
		Assert.StartsWith("This rule already holds all the exp", PromptText());
		Click("HRScenePromptText", "PanelPrompt/BtnEnter");
		RunUntilIdle();
		Assert.Null(HRLogicSoulSystem.GetInstance().GetSoulSystemDataById(2));
		// The exp is still added, 59500 + 100 = 59600, while the level stays at 50.
		Assert.Equal(59600, HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(9).AllExp);
		Assert.Equal(50, HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(9).Level);
	}

	private static void Close(string root)
	{
		// The scene is destroyed through the scene manager, and two frames let the destruction
		// take effect before the next panel opens.
		ZalveFen.GTSceneManager.GetInstance().DestoryScene(FindRoot(root).GetComponent<GTScene>());
		RunFrames(2);
	}
}
