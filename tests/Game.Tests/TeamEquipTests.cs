/*
 * Checks the line-up equipment panel against the server's line-up data: one-key equip, the
 * treasure change for a chosen general, the equipment picker, item ordering, locked avatar slots
 * and fetter colours. Tests may rewrite Data/Team.json or Data/Login.json before logging in. Each
 * test opens the panel once the line-up has arrived with the bag. Many results are read twice:
 * first from the panel's labels, then from the HRLogicEquipment and HRLogicBag singletons after
 * SendInitArray re-fetches the line-up, which shows that the server stored the change.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using PublicClass;
using UnityEngine;
using Xunit;

// The line-up equipment (HRSceneTeamEquip, HRLogicArray, HRLogicEquipment, HRLogicBag, HRLogicMilitaryGeneral, SelfEquipment)
// and the server's line-up (Team.cs, Data/Team.json).
public class TeamEquipTests : GameTest
{
	private const string Panel = "HRSceneTeamEquip";
	private const string Avatars = "PanelTeamEquip/AnchorCenterTop/GroupTop/GroupAvatar/";
	private const string Labels = "PanelTeamEquip/AnchorCenterBottom/GroupBottom/GroupLabels/";

	private static string Slot(string type)
	{
		// Reads the name label on a slot's button; an empty slot reads "".
		return Text(Panel, "PanelTeamEquip/GroupButtons/" + type + "/BtnEquipment/LabelName");
	}

	// after the login the line-up comes with the bag (HRLogicBag -> HRLogicArray)
	private static void OpenTeamEquip()
	{
		// Waits until the battle generals are known, then lets the rest of the login traffic
		// finish before the panel opens.
		RunUntil(() => HRLogicMilitaryGeneral.GetHRLogicMilitaryGeneral().GetGeneralsAreBattle(true).Count > 0);
		RunUntilIdle();
		Open<HRSceneTeamEquip>("PanelTeamEquip/AnchorCenterBottom/GroupBottom/BtnEquip");
	}

	// changes the server's data (Data/NAME.json) before the role is made
	private void EditData(string name, System.Action<JsonNode> edit)
	{
		// The file must be edited before Login, because the role is made from it at that point.
		string file = Path.Combine(mTempDir, "Data", name + ".json");
		JsonNode team = JsonNode.Parse(File.ReadAllText(file));
		edit(team);
		File.WriteAllText(file, team.ToJsonString());
	}

	[Fact]
	public void OneKeyEquipPutsTheBestFreeItemsOnAndASecondClickFindsNothingBetter()
	{
		Login("alice");
		OpenTeamEquip();
		Assert.Equal("alice", Text(Panel, "PanelTeamEquip/GroupCard/CardView/Items/1/BtnCard/LabelName"));
		Assert.Equal("Lv.15", Text(Panel, Avatars + "1/LabelLv"));
		Assert.Equal("HP: 1800", Text(Panel, Labels + "LabelLife"));
		Assert.Equal("Iron Helmet", Slot("Helmet"));
		Assert.Equal("", Slot("Jewelry"));

		Click(Panel, "PanelTeamEquip/AnchorCenterBottom/GroupBottom/BtnEquip");
		RunUntilIdle();
		Assert.Equal(new[] { "Bronze Helmet", "Silver Ring", "Short Sword", "Leather Armor", "Book of Rites", "Hex Mark" },
			new[] { Slot("Helmet"), Slot("Jewelry"), Slot("Weapon"), Slot("Armor"), Slot("Book"), Slot("Horse") });
		// The item it replaced, EquipID 1, now shows EquipmentID 0.
		Assert.Equal(0, HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1).Find(e => e.EquipID == 1).EquipmentID);

		System.Threading.Thread.Sleep(600); // BtnEquip ignores a second click within 0.5 s
		Click(Panel, "PanelTeamEquip/AnchorCenterBottom/GroupBottom/BtnEquip");
		RunUntilIdle();
		// The second click finds no better free item and only warns.
		Assert.Equal("Nothing better to put on", Text("HRSceneManager", "PanelWarming/LabelText"));

		// the bottom buttons open the team and the home panel in the main UI, in the place of this one
		Assert.True(Click("HRLogicMainUI", "PanelMainUI/BottomBtnLeft"));
		RunFrames(2);
		Assert.NotNull(FindRoot("HRSceneTeam"));
		Assert.Null(FindRoot(Panel));
		OpenTeamEquip();
		Assert.True(Click("HRLogicMainUI", "PanelMainUI/BottomBtnRight"));
		RunFrames(2);
		Assert.NotNull(FindRoot("HRSceneHome"));

		// the server kept it: the line-up fetched again
		HRLogicArray.GetInstance().SendInitArray(string.Empty);
		RunUntilIdle();
		// EquipID 7 and bag item 105 both read 1 after the re-fetch, so the one-key change reached
		// the server.
		Assert.Equal(1, HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1).Find(e => e.EquipID == 7).EquipmentID);
		Assert.Equal(1, HRLogicBag.GetHRLogicBag().GetListBag2Data().Find(b => b.Id == 105).WhereId);
	}

	[Fact]
	public void TreasureChangePutsTheBetterTreasuresOnTheSelectedGeneral()
	{
		Login("alice");
		OpenTeamEquip();
		// Avatar 4 selects the fourth general, and the slot labels switch to that general's items.
		Click(Panel, Avatars + "4");
		RunFrames(2);
		Assert.Equal("Zhang Fei", Text(Panel, "PanelTeamEquip/GroupCard/CardView/Items/4/BtnCard/LabelName"));
		Assert.Equal("Brown Horse", Slot("Horse"));
		Assert.Equal("", Slot("Book"));

		Click(Panel, "PanelTeamEquip/GroupButtons/Book/BtnEquipment");
		RunFrames(2);
		HRSceneSelectEquip picker = FindRoot("HRSceneSelectEquip").GetComponent<HRSceneSelectEquip>();
		// For the Book slot the picker gets no equipment list, only bag treasures in the order
		// 30003, 30002, 30001, plus the general's place and name.
		Assert.Null(picker.EquipmentList);
		Assert.Equal(new[] { 30003, 30002, 30001 }, picker.BagList.ConvertAll(b => b.GoodsId));
		Assert.Equal(4, picker.Location);
		Assert.Equal("Zhang Fei", picker.GeneralName);

		// the picker took the panel's place in the main UI: back to it
		OpenTeamEquip();
		Click(Panel, Avatars + "4");
		RunFrames(2);

		// With that general selected, the same button changes treasures rather than equipment.
		Click(Panel, "PanelTeamEquip/AnchorCenterBottom/GroupBottom/BtnEquip");
		RunUntilIdle();
		Assert.Equal("Book of Rites", Slot("Book"));
		Assert.Equal("Hex Mark", Slot("Horse"));
		Assert.Equal("Long Spear", Slot("Weapon"));
		Assert.Equal("Treasure put on", Text("HRSceneManager", "PanelWarming/LabelText"));
		// Bag item 104 is free again, WhereId 0, once the better treasures went on.
		Assert.Equal(0, HRLogicBag.GetHRLogicBag().GetListBag2Data().Find(b => b.Id == 104).WhereId);

		HRLogicArray.GetInstance().SendInitArray(string.Empty);
		RunUntilIdle();
		// After the re-fetch, 105 sits with general 4 and 104 stays free.
		Assert.Equal(4, HRLogicBag.GetHRLogicBag().GetListBag2Data().Find(b => b.Id == 105).WhereId);
		Assert.Equal(0, HRLogicBag.GetHRLogicBag().GetListBag2Data().Find(b => b.Id == 104).WhereId);
	}

	[Fact]
	public void ThePickerPutsAFreeItemOnAndTheServerRefusesOneAnotherGeneralWears()
	{
		Login("alice");
		OpenTeamEquip();
		Click(Panel, Avatars + "2");
		RunFrames(2);
		Click(Panel, "PanelTeamEquip/GroupButtons/Jewelry/BtnEquipment");
		// Waits for the third picker row, because the rows are built after the picker opens.
		RunUntil(() => FindRoot("HRSceneSelectEquip")?.transform.FindChild("PanelSelectEquip/Items/2") != null);
		// Each row joins name, level and wearer; an empty wearer marks a free item.
		Assert.Equal(new[] { "Jade Pendant|Lv.2|Guan Yu", "Phoenix Amulet|Lv.1|Zhang Fei", "Silver Ring|Lv.1|" }, new[] { "0", "1", "2" }.Select(i =>
			string.Join("|", new[] { "LabelName", "LabelLevel", "LabelWearer" }.Select(l => Text("HRSceneSelectEquip", "PanelSelectEquip/Items/" + i + "/BtnSelect/" + l)))));
		// The first row is worn by another general, so the server refuses it and the picker stays
		// open.
		Click("HRSceneSelectEquip", "PanelSelectEquip/Items/0/BtnSelect");
		RunUntilIdle();
		Assert.Equal("This equipment cannot be put on", Text("HRSceneManager", "PanelWarming/LabelText"));

		Click("HRSceneSelectEquip", "PanelSelectEquip/Items/2/BtnSelect");
		// Picking the free ring closes the picker and brings the panel back; the wait covers the
		// rebuild.
		RunUntil(() => FindRoot(Panel)?.transform.FindChild("PanelTeamEquip/GroupButtons") != null);
		RunUntilIdle();
		Assert.Equal("Silver Ring", Slot("Jewelry"));
		Assert.Null(FindRoot("HRSceneSelectEquip"));
		// Clicking a filled slot shows what is on it in a prompt instead of opening the picker.
		Click(Panel, "PanelTeamEquip/GroupButtons/Jewelry/BtnEquipment");
		RunUntil(() => FindRoot("HRScenePromptText")?.transform.FindChild("PanelPrompt/LabelText") != null);
		RunFrames(2);
		Assert.Equal("Equipment: Silver Ring", Text("HRScenePromptText", "PanelPrompt/LabelText"));
	}

	[Fact]
	public void TheBestItemIsOfHigherQualityThenLevelAndASlotHoldsOneItem()
	{
		// Three helmets: ids 1 and 2 share GoodsId 20002 at Lv.1 and Lv.5, and id 3 is 20001 at
		// Lv.9, worn by general 1.
		EditData("Team", team => team["Equipment"] = JsonNode.Parse("[{\"Id\":1,\"GoodsId\":20002,\"Place\":1,\"Lv\":1,\"Wearer\":0},"
			+ "{\"Id\":2,\"GoodsId\":20002,\"Place\":1,\"Lv\":5,\"Wearer\":0},{\"Id\":3,\"GoodsId\":20001,\"Place\":1,\"Lv\":9,\"Wearer\":1}]"));
		Login("alice");
		OpenTeamEquip();
		// The list order is 2, 1, 3: both 20002 items come before the Lv.9 20001, and Lv.5 comes
		// before Lv.1 between them.
		Assert.Equal(new[] { 2, 1, 3 }, HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1).ConvertAll(e => e.EquipID));

		Click(Panel, "PanelTeamEquip/AnchorCenterBottom/GroupBottom/BtnEquip");
		RunUntilIdle();
		Assert.Equal("Bronze Helmet", Slot("Helmet"));
		// One-key puts item 2 on and frees item 3; the values follow the list order above.
		Assert.Equal(new[] { 1, 0, 0 }, HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1).ConvertAll(e => e.EquipmentID));

		// two helmets for one slot in one request: the last one stays on, the others are free again
		HRLogicArray.GetInstance().SendOneKeyEquip("3_1", 2, string.Empty);
		RunUntilIdle();
		HRLogicArray.GetInstance().SendInitArray(string.Empty);
		RunUntilIdle();
		Assert.Equal(new[] { 1, 2, 0 }, HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1).ConvertAll(e => e.EquipmentID));
	}

	[Fact]
	public void EmptyAvatarSlotsShowTheLevelTheyOpenAt()
	{
		// Only the first general is kept, so every avatar slot after it is empty.
		EditData("Team", team => team["Generals"] = new JsonArray(team["Generals"][0].DeepClone()));
		EditData("Login", login => login["Role"]["Level"] = 4);
		Login("alice");
		OpenTeamEquip();
		Transform avatars = FindRoot(Panel).transform.FindChild(Avatars.TrimEnd('/'));
		// The first avatar sits at child 1 and is named "1", so slot i is child i.
		Assert.Equal("1", avatars.GetChild(1).name);
		// Slot 2 is empty and shows no level label, while slots 3 to 6 show the level they open
		// at, each above the role's 4.
		Assert.False(avatars.GetChild(2).gameObject.GetComponentByLocalPath<UILabel>("LabelLv").enabled);
		Assert.Equal(new[] { "Opens at Lv.5", "Opens at Lv.12", "Opens at Lv.16", "Opens at Lv.22" },
			new[] { 3, 4, 5, 6 }.Select(i => avatars.GetChild(i).gameObject.GetComponentByLocalPath<UILabel>("LabelLv").text));
	}

	[Fact]
	public void FettersTurnGreenWhenAllTheirGeneralsAreInTheLineUp()
	{
		// The two label colours: green for a fetter whose generals are all in the line-up, grey
		// otherwise.
		Color green = new Color(84 / 255f, 196 / 255f, 101 / 255f), grey = new Color(160 / 255f, 160 / 255f, 160 / 255f);
		Login("alice");
		OpenTeamEquip();
		Click(Panel, Avatars + "2");
		RunFrames(2);
		UILabel sworn = FindRoot(Panel).GetComponentByLocalPath<UILabel>(Labels + "LabelFetters1");
		Assert.Equal("Sworn Brothers", sworn.text);
		Assert.Equal(green, sworn.color);
		Assert.Equal("Lord and Minister", Text(Panel, Labels + "LabelFetters2"));
		Assert.Equal(grey, FindRoot(Panel).GetComponentByLocalPath<UILabel>(Labels + "LabelFetters2").color);
		// With general 1 selected, the first fetter label reads empty.
		Click(Panel, Avatars + "1");
		RunFrames(2);
		Assert.Equal("", Text(Panel, Labels + "LabelFetters1"));
	}
}
