using System.IO;
using System.Linq;
using PublicClass;
using UnityEngine;
using Xunit;

// The daily tasks (HRSceneDailyTasks, HRLogicDailyTasks, the go-to panels) and the server's tasks and points.
public class DailyTasksTests : GameTest
{
	private const string Panel = "HRSceneDailyTasks";
	/// <summary>
	/// Row ends in a slash so that a row index can be appended, as in Row + 0 + "/BtnSpritePanel".
	/// </summary>
	private const string Row = "PanelDailyTasks/PanelList/Items/";
	private const string Top = "PanelDailyTasks/PanelBack/AchorTop/";
	private const string Box = "HRSceneTaskRward";
	private const string Goods = "PanelTaskRward/PanelMove/Items/";

	private static void OpenTasks()
	{
		Login("alice");
		Open<HRSceneDailyTasks>(Row + "11/BtnSpritePanel");
	}

	private static void OpenBox(string box)
	{
		Click(Panel, Top + box);
		// The box only counts as open once its second goods row exists, so callers can read goods
		// rows 0 and 1 straight away.
		RunUntil(() => FindRoot(Box) != null && FindRoot(Box).transform.FindChild(Goods + "1") != null);
		RunFrames(2);
	}

	private static void Receive()
	{
		Click(Box, "PanelTaskRward/BtnEnter");
		RunUntilIdle();
	}

	private static PUIImageButton.BTNTYPE BtnGet(int row)
	{
		// A finished task's button reads Disabled and a task still to do reads Normal, which is
		// how the tests tell the two apart.
		return FindRoot(Panel).GetComponentByLocalPath<PUIImageButton>(Row + row + "/BtnSpritePanel/BtnGet").currentType;
	}

	[Fact]
	public void TasksShowPointsAndRowsAndTheBoxesTipsAndGoButtonsOpenTheirPanels()
	{
		OpenTasks();
		Assert.Equal("Daily tasks", FindRoot("HRLogicMainUI").GetComponentByLocalPath<UILabel>("PanelMainUI/GroupTop/LabelTitle").text);
		// 30 is the role's current points and 100 is the top tier, each wrapped in its own colour
		// tag.
		Assert.Equal("[00FF00]30/[-][FFFF00]100[-]", Text(Panel, Top + "LabelCurrentCredit"));
		Assert.Equal("Elite stages", Text(Panel, Row + "0/BtnSpritePanel/LabelDuplicate"));
		Assert.Equal("10", Text(Panel, Row + "0/BtnSpritePanel/LabelIntegration"));
		Assert.Equal("Clear 3 elite stages", Text(Panel, Row + "0/BtnSpritePanel/LabelTarget"));
		Assert.Equal("Progress: 1/3", Text(Panel, Row + "0/BtnSpritePanel/LabelSchedule"));
		Assert.Equal("Go", Text(Panel, Row + "0/BtnSpritePanel/BtnGet/LabelBtnTextGet"));
		Assert.Equal("Finished", Text(Panel, Row + "1/BtnSpritePanel/BtnGet/LabelBtnTextGet"));
		Assert.Equal(PUIImageButton.BTNTYPE.Disabled, BtnGet(1));

		// The tier marker's button raises a prompt with the current points over the maximum.
		Click(Panel, Top + "30-100/BtnGroup");
		RunUntil(() => FindRoot("HRScenePromptText") != null && FindRoot("HRScenePromptText").transform.FindChild("PanelPrompt/LabelText") != null);
		RunFrames(2);
		Assert.Equal("30/100", Text("HRScenePromptText", "PanelPrompt/LabelText"));

		// a go-to panel takes the daily tasks' place in the main UI
		Click(Panel, Row + "0/BtnSpritePanel/BtnGet");
		RunFrames(1);
		Assert.NotNull(FindRoot("HRSceneEliteDuplicate"));
		// The daily tasks panel is gone once the go-to panel replaces it, so it has to be opened
		// again below.
		Assert.Null(FindRoot(Panel));

		Open<HRSceneDailyTasks>(Row + "11/BtnSpritePanel");
		Click(Panel, "PanelDailyTasks/BtnClose");
		RunFrames(2);
		Assert.Null(FindRoot(Panel));
	}

	[Fact]
	public void PointsAreThoseOfTheFinishedTasksAtMostOneHundred()
	{
		string file = Path.Combine(mTempDir, "Data", "DailyTasks.json");
		// Every progress of 0 or 1 becomes 9, which finishes all the tasks. The test then expects
		// each progress to read back equal to its task count, and the points to stop at 100.
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"Progress\": 0", "\"Progress\": 9").Replace("\"Progress\": 1,", "\"Progress\": 9,"));
		Login("bob");
		HRLogicDailyTasks.GetInstance().SendInitDailyTasks("ReturnTest");
		RunUntilIdle();
		Assert.Equal(100, HRLogicDailyTasks.GetInstance().GetGottaPoints());
		// The server sends twelve tasks, with ids 1 to 12 in that order.
		Assert.Equal(Enumerable.Range(1, 12), HRLogicDailyTasks.GetInstance().GetDask().Select(t => t.DailyTasksId));
		Assert.All(HRLogicDailyTasks.GetInstance().GetDask(), t => Assert.Equal(t.TaskNum, t.TaskProgress));
	}

	[Fact]
	public void GoButtonIsFinishedExactlyWhenProgressReachesTheCount()
	{
		OpenTasks();
		// Row 0 gets 3, equal to its count ("Clear 3 elite stages"). Row 1 gets 4, and the test
		// expects it to show Go again, so only an exact match with the count counts as finished.
		HRLogicDailyTasks.GetInstance().GetDask()[0].TaskProgress = 3;
		HRLogicDailyTasks.GetInstance().GetDask()[1].TaskProgress = 4;
		// The task data was changed in place, so the list must redraw its rows before the buttons
		// reflect it.
		FindRoot(Panel).GetComponentByLocalPath<PUIWrapContent>("PanelDailyTasks/PanelList/Items").RefreshList();
		Assert.Equal(PUIImageButton.BTNTYPE.Disabled, BtnGet(0));
		Assert.Equal("Finished", Text(Panel, Row + "0/BtnSpritePanel/BtnGet/LabelBtnTextGet"));
		Assert.Equal(PUIImageButton.BTNTYPE.Normal, BtnGet(1));
		Assert.Equal("Go", Text(Panel, Row + "1/BtnSpritePanel/BtnGet/LabelBtnTextGet"));
	}

	[Fact]
	public void ARowReusedForTheUnfinishedWorldBossTaskCanBeStarted()
	{
		string file = Path.Combine(mTempDir, "Data", "DailyTasks.json");
		File.WriteAllText(file, File.ReadAllText(file).Replace("\"Progress\": 1, \"Icon\": 150010", "\"Progress\": 0, \"Icon\": 150010"));
		OpenTasks();
		Assert.Equal(PUIImageButton.BTNTYPE.Disabled, BtnGet(1));
		// the wrap list recycles the row of the finished task 2 for task 10
		PUIWrapContent wrap = FindRoot(Panel).GetComponentByLocalPath<PUIWrapContent>("PanelDailyTasks/PanelList/Items");
		// This calls the list's row callback by hand, as scrolling would, placing data index 9
		// (task 10) on the row that showed the finished task 2. The button must go back to Normal
		// instead of keeping task 2's Disabled state.
		wrap.updateItemCallback(FindRoot(Panel).transform.FindChild(Row + "1").gameObject, 9);
		Assert.Equal("Attack the world boss once", Text(Panel, Row + "1/BtnSpritePanel/LabelTarget"));
		Assert.Equal(PUIImageButton.BTNTYPE.Normal, BtnGet(1));
	}

	[Fact]
	public void TreasureHuntAndSoulCliffNeedLevel35()
	{
		OpenTasks();
		Click(Panel, Row + "5/BtnSpritePanel/BtnGet");
		// Below level 35 the click gives only a warning and no panel, as the two Null checks
		// confirm.
		Assert.Equal("Treasure hunt opens at level 35", Text("HRSceneManager", "PanelWarming/LabelText"));
		Click(Panel, Row + "6/BtnSpritePanel/BtnGet");
		Assert.Equal("The soul cliff opens at level 35", Text("HRSceneManager", "PanelWarming/LabelText"));
		Assert.Null(FindRoot("HRSceneAstrologyForum"));
		Assert.Null(FindRoot("HRSceneSoulClifford"));

		// Raising the level in the client's role data is enough for the same clicks to open both
		// panels.
		HRLogicRole.GetInstance().GetMainRoleData().Level = 35;
		Click(Panel, Row + "5/BtnSpritePanel/BtnGet");
		Click(Panel, Row + "6/BtnSpritePanel/BtnGet");
		Assert.NotNull(FindRoot("HRSceneAstrologyForum"));
		Assert.NotNull(FindRoot("HRSceneSoulClifford"));
	}

	[Fact]
	public void EachTaskKindOpensItsPanel()
	{
		// Listed in row order, so panels[i] is the panel that row i's Go button must open.
		string[] panels = { "HRSceneEliteDuplicate", "HRSceneNormalDuplicate", "HRSceneIndiana", "HRSceneArena", "HRSceneActivityDuplicatePass",
			"HRSceneAstrologyForum", "HRSceneSoulClifford", "HRSceneEquipment", "HRSceneTrialTower", "HRSceneWordBoss", "HRSceneFriend", "HRSceneFamousGeneral" };
		OpenTasks();
		HRLogicRole.GetInstance().GetMainRoleData().Level = 35;
		for (int i = 0; i < panels.Length; i++)
		{
			Click(Panel, Row + i + "/BtnSpritePanel/BtnGet");
			Assert.True(FindRoot(panels[i]) != null, panels[i]);
		}
		// An arena opened from a daily task is flagged as coming from an activity.
		Assert.True(FindRoot("HRSceneArena").GetComponent<HRSceneArena>().IsFromActivity);
	}

	[Fact]
	public void PointsBoxShowsItsTierPointsAndGoodsAndGivesThem()
	{
		OpenTasks();
		OpenBox("30-100/BtnPointsReceived");
		Assert.Equal("Box of 30 points", Text(Box, "PanelTaskRward/LabelTitle"));
		// The role holds 30 points, which exactly meets this 30-point tier.
		Assert.Equal("Progress: 30/30", Text(Box, "PanelTaskRward/LabelText"));
		Assert.Equal("Silver", Text(Box, Goods + "0/LabelName"));
		Assert.Equal("2", Text(Box, Goods + "1/LabelNum"));
		Receive();
		RunUntil(() => FindRoot("HRSceneGetRewardList").transform.FindChild("PanelGetOpenGift/PanelMove/Items/1") != null);
		Assert.Equal("Exp Potion", Text("HRSceneGetRewardList", "PanelGetOpenGift/PanelMove/Items/1/LabelName"));
		// After receiving, the box's get sprite switches to label_138_2.
		Assert.Equal("label_138_2", FindRoot(Box).GetComponentByLocalPath<UISprite>("PanelTaskRward/SepritGet").spriteName);
	}

	[Fact]
	public void BoxIsRefusedOnceReceivedAndAboveThePoints()
	{
		OpenTasks();
		OpenBox("30-100/BtnPointsReceived");
		Receive();
		// The second receive of the same box is refused with the warning checked below.
		Receive();
		Assert.Equal("This box has already been received", Text("HRSceneManager", "PanelWarming/LabelText"));
		Click(Box, "PanelTaskRward/BtnClose");
		RunFrames(2);
		// The 60-point tier is above the role's 30 points, so receiving it is refused.
		OpenBox("60-100/BtnPointsReceived1");
		Assert.Equal("Gold", Text(Box, Goods + "0/LabelName"));
		Receive();
		Assert.Equal("Not enough points for this box", Text("HRSceneManager", "PanelWarming/LabelText"));
		Assert.Equal(3, HRLogicDailyTasks.GetInstance().GetTaskRward().GetGift);
	}
}
