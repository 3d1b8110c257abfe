// Game server stand-in: the role's line-up (HRLogicArray). Data/Team.json: the starting generals (Battle > 0 = in the
// line-up), the fetters (a fetter is active when all its generals are in the line-up), the equipment (Place 1-4) and
// treasures (Place 5 book, 6 horse), each with its wearer (a general's Id, 0 = free).
// Line-up slots are 1..N without gaps, the main role (GeneralId >= 99996) first; a slot wears one item per Place.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class TeamGeneral
	{
		public int Id, GeneralId, Battle, Lv, Star, Camp, Quality, HP, Atk, Def, MagDef;
	}

	public class TeamItem
	{
		public int Id, GoodsId, Place, Lv, Wearer;
	}

	public partial class Role
	{
		public List<TeamGeneral> TeamGenerals;
		public List<TeamItem> TeamItems;
	}

	public partial class Server
	{
		private void FillTeam(Role role)
		{
			if (role.TeamGenerals != null) return;
			JsonNode data = Data("Team");
			role.TeamGenerals = data["Generals"].AsArray().Select(g => new TeamGeneral
			{
				Id = (int)g["Id"], GeneralId = (int)g["GeneralId"], Battle = (int)g["Battle"], Lv = (int)g["Lv"], Star = (int)g["Star"], Camp = (int)g["Camp"],
				Quality = (int?)g["Quality"] ?? 0, HP = (int)g["HP"], Atk = (int)g["Atk"], Def = (int)g["Def"], MagDef = (int)g["MagDef"],
			}).ToList();
			role.TeamItems = data["Equipment"].AsArray().Concat(data["Treasures"].AsArray()).Select(i => new TeamItem
			{
				Id = (int)i["Id"], GoodsId = (int)i["GoodsId"], Place = (int)i["Place"], Lv = (int)i["Lv"], Wearer = (int)i["Wearer"],
			}).ToList();
		}

		// the line-up: slot i + 1 holds LineUp(role)[i]
		private static List<TeamGeneral> LineUp(Role role)
		{
			return role.TeamGenerals.Where(g => g.Battle > 0 || g.GeneralId >= 99996).OrderBy(g => g.GeneralId >= 99996 ? 0 : 1).ThenBy(g => g.Battle).ToList();
		}

		private static int SlotOf(List<TeamGeneral> lineUp, int generalId)
		{
			return lineUp.FindIndex(g => g.Id == generalId) + 1;
		}

		private JsonArray ActiveFetters(List<TeamGeneral> lineUp, TeamGeneral general)
		{
			return new JsonArray(Data("Team")["Fetters"].AsArray()
				.Where(f => f["Generals"].AsArray().Any(n => (int)n == general.GeneralId) && f["Generals"].AsArray().All(n => lineUp.Any(g => g.GeneralId == (int)n)))
				.Select(f => (JsonNode)((int)f["Id"]).ToString()).ToArray());
		}

		private string G_ARRAY_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FillTeam(role);
			List<TeamGeneral> lineUp = LineUp(role);
			JsonArray generals = new JsonArray(lineUp.Select((g, i) => (JsonNode)new JsonObject
			{
				["a"] = g.Id.ToString(), ["b"] = g.GeneralId.ToString(), ["c"] = (i + 1).ToString(), ["d"] = g.Lv.ToString(), ["e"] = g.Star.ToString(),
				["f"] = g.Camp.ToString(), ["g"] = g.Quality.ToString(), ["h"] = g.HP.ToString(), ["i"] = g.Atk.ToString(), ["j"] = g.Def.ToString(),
				["k"] = g.MagDef.ToString(), ["l"] = string.Join("-", ActiveFetters(lineUp, g).Select(n => (string)n)),
			}).ToArray());
			return Reply(new JsonObject { ["a"] = generals, ["b"] = ItemRows(role, lineUp, true), ["c"] = ItemRows(role, lineUp, false) });
		}

		private static JsonArray ItemRows(Role role, List<TeamGeneral> lineUp, bool equipment)
		{
			return new JsonArray(role.TeamItems.Where(i => (i.Place <= 4) == equipment).Select(i => (JsonNode)new JsonObject
			{
				["a"] = i.Id.ToString(), ["b"] = i.GoodsId.ToString(), ["c"] = SlotOf(lineUp, i.Wearer).ToString(), ["d"] = i.Lv.ToString(),
			}).ToArray());
		}

		// puts the item on the general of the slot; the item of the same Place that general wore is freed
		private static void PutOn(Role role, TeamGeneral general, TeamItem item)
		{
			foreach (TeamItem worn in role.TeamItems.Where(i => i.Wearer == general.Id && i.Place == item.Place)) worn.Wearer = 0;
			item.Wearer = general.Id;
		}

		// a: slot, b: treasure id; a treasure worn in the line-up is refused, as one-key equip refuses worn equipment
		private string G_ARRAY_TREASURECHANGE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FillTeam(role);
			List<TeamGeneral> lineUp = LineUp(role);
			int slot, id;
			int.TryParse(d.GetValueOrDefault("a"), out slot);
			int.TryParse(d.GetValueOrDefault("b"), out id);
			TeamItem treasure = role.TeamItems.Find(i => i.Id == id && i.Place >= 5);
			if (slot < 1 || slot > lineUp.Count || treasure == null || SlotOf(lineUp, treasure.Wearer) != 0) return Reply(null, -1, "This treasure cannot be put on");
			PutOn(role, lineUp[slot - 1], treasure);
			return Reply(new JsonObject { ["a"] = slot.ToString(), ["b"] = id.ToString() }, 0, "Treasure put on");
		}

		// a: slot, b: free equipment ids (worn by no slot) joined with _, put on in order
		private string G_ARRAY_ONEKEYEQUIP(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FillTeam(role);
			List<TeamGeneral> lineUp = LineUp(role);
			int slot;
			int.TryParse(d.GetValueOrDefault("a"), out slot);
			List<TeamItem> items = (d.GetValueOrDefault("b") ?? "").Split('_').Select(s => role.TeamItems.Find(i => i.Id.ToString() == s && i.Place <= 4)).ToList();
			if (slot < 1 || slot > lineUp.Count || items.Any(i => i == null || SlotOf(lineUp, i.Wearer) != 0)) return Reply(null, -1, "This equipment cannot be put on");
			foreach (TeamItem item in items) PutOn(role, lineUp[slot - 1], item);
			return Reply(new JsonObject { ["a"] = slot.ToString(), ["b"] = d["b"] }, 0, "Equipment put on");
		}
	}
}
