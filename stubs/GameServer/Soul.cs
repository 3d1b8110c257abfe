// Game server stand-in: the role's rules (souls) and their upgrade. Data/Soul.json: the starting rules (ids 1, 2, ...
// in order), the exp a devoured rule gives (by soul id) and the exp of each level (Base + Step * level, by type and
// stars; type 0 = any type), as in the client's HRXmlSoulSystem.xml. A rule keeps its total exp; its level follows it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class SoulRule
	{
		public int Id, SoulId, Type, Stars, Exp;
	}

	public partial class Role
	{
		public List<SoulRule> Souls;
	}

	public partial class Server
	{
		private const int SoulMaxLevel = 50;

		private string G_SOUL_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(SoulRows(role));
		}

		// a: the rule to upgrade, b: the rules it devours ("id_id_...")
		private string G_SOUL_UPLEVEL(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			List<SoulRule> souls = Souls(role);
			SoulRule rule = souls.Find(s => s.Id.ToString() == d["a"]);
			List<SoulRule> devoured = d["b"].Split('_').Select(id => souls.Find(s => s.Id.ToString() == id)).Distinct().ToList();
			if (rule == null || devoured.Contains(null) || devoured.Contains(rule)) return Reply(null, -1, "These rules cannot be devoured");
			JsonNode devourExp = Data("Soul")["DevourExp"];
			foreach (SoulRule s in devoured)
			{
				rule.Exp += (int)devourExp[s.SoulId.ToString()];
				souls.Remove(s);
			}
			return Reply(SoulRows(role));
		}

		private List<SoulRule> Souls(Role role)
		{
			if (role.Souls == null)
			{
				role.Souls = Data("Soul")["Rules"].AsArray().Select((n, i) => new SoulRule { Id = i + 1, SoulId = (int)n["SoulId"], Type = (int)n["Type"], Stars = (int)n["Stars"], Exp = (int)n["Exp"] }).ToList();
			}
			return role.Souls;
		}

		// one row a rule: a id, b soul id, c type, d stars, e level, f exp into that level, g total exp
		private JsonArray SoulRows(Role role)
		{
			JsonArray levelExp = Data("Soul")["LevelExp"].AsArray();
			JsonArray rows = new JsonArray();
			foreach (SoulRule s in Souls(role))
			{
				JsonNode table = levelExp.FirstOrDefault(n => (int)n["Type"] == s.Type && (int)n["Stars"] == s.Stars) ?? levelExp.FirstOrDefault(n => (int)n["Type"] == 0 && (int)n["Stars"] == s.Stars);
				int level = 0, exp = s.Exp;
				while (table != null && level < SoulMaxLevel && exp >= (int)table["Base"] + (int)table["Step"] * level)
				{
					exp -= (int)table["Base"] + (int)table["Step"] * level;
					level++;
				}
				rows.Add(new JsonObject { ["a"] = s.Id.ToString(), ["b"] = s.SoulId.ToString(), ["c"] = s.Type.ToString(), ["d"] = s.Stars.ToString(), ["e"] = level.ToString(), ["f"] = exp.ToString(), ["g"] = s.Exp.ToString() });
			}
			return rows;
		}
	}
}
