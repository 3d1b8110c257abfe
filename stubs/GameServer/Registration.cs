// Game server stand-in: the sign-in and award center of HRLogicRwardCenter, and the roast chicken of HRLogicMysteryShop.
// Data/Registration.json: the number of sign-in days, the awards waiting for a new role (goods "id-num_id-num", hours
// they are kept) and the roast-chicken meal times (hour from, hour to).
// Sign-in: one day a calendar day, in order; after the last day a new round starts. State 1 claimed, 2 claimable, 3 not yet.
// Roast chicken: eaten once in each meal time; state 0 not meal time, 1 can eat, 2 eaten.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public DateTime RegistrationStart;
		public int SignedDays;
		public DateTime LastSign;
		public readonly HashSet<int> AwardsTaken = new HashSet<int>();
		public DateTime LastRoastChicken;
	}

	public partial class Server
	{
		private void StartRegistration(Role role)
		{
			if (role.RegistrationStart == default(DateTime)) role.RegistrationStart = DateTime.Now;
			int days = (int)Data("Registration")["SignDays"];
			if (role.SignedDays >= days && role.LastSign.Date < DateTime.Today) role.SignedDays = 0;
		}

		private bool CanSign(Role role)
		{
			return role.LastSign.Date < DateTime.Today;
		}

		private string G_REGISTRATION_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			StartRegistration(role);
			int days = (int)Data("Registration")["SignDays"];
			IEnumerable<string> pairs = Enumerable.Range(1, days)
				.Select(day => day + "-" + (day <= role.SignedDays ? 1 : day == role.SignedDays + 1 && CanSign(role) ? 2 : 3));
			return Reply(new JsonObject { ["a"] = string.Join("_", pairs) });
		}

		private string G_REGISTRATION_CLICK(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			StartRegistration(role);
			int day;
			if (!int.TryParse(d["a"], out day) || day != role.SignedDays + 1 || !CanSign(role)) return Reply(null, -1, "Already signed in today");
			role.SignedDays = day;
			role.LastSign = DateTime.Now;
			return Reply(null);
		}

		private string G_REGISTRATION_CAN(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			StartRegistration(role);
			return CanSign(role) ? Reply(null) : Reply(null, 1, "Already signed in today");
		}

		// the awards still kept for the role: id and seconds left
		private Dictionary<JsonNode, int> Awards(Role role)
		{
			StartRegistration(role);
			int passed = (int)(DateTime.Now - role.RegistrationStart).TotalSeconds;
			return Data("Registration")["Awards"].AsArray()
				.Where(a => !role.AwardsTaken.Contains((int)a["Id"]) && (int)a["Hours"] * 3600 > passed)
				.ToDictionary(a => a, a => (int)a["Hours"] * 3600 - passed);
		}

		private string G_AWARD_CENTER_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonArray rows = new JsonArray();
			foreach (KeyValuePair<JsonNode, int> award in Awards(role))
			{
				rows.Add(new JsonObject
				{
					["a"] = award.Key["Id"].ToString(), ["b"] = (string)award.Key["Type"], ["c"] = (string)award.Key["Des"], ["d"] = (string)award.Key["Goods"],
					["e"] = role.RegistrationStart.ToString("yyyy-M-d"), ["f"] = award.Value.ToString(),
				});
			}
			return Reply(rows);
		}

		private string G_AWARD_CENTER_RECEIVE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int id;
			if (!int.TryParse(d["b"], out id) || !Awards(role).Keys.Any(a => (int)a["Id"] == id)) return Reply(null, -1, "This award cannot be claimed");
			role.AwardsTaken.Add(id);
			return Reply(null);
		}

		private string G_AWARD_CENTER_RECEIVE_ALL(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			List<int> ids = Awards(role).Keys.Select(a => (int)a["Id"]).ToList();
			if (ids.Count == 0) return Reply(null, -1, "No award to claim");
			role.AwardsTaken.UnionWith(ids);
			return Reply(null);
		}

		private int RoastChickenState(Role role)
		{
			DateTime now = DateTime.Now;
			JsonNode meal = Data("Registration")["RoastChickenHours"].AsArray().FirstOrDefault(h => (int)h[0] <= now.Hour && now.Hour < (int)h[1]);
			if (meal == null) return 0;
			return role.LastRoastChicken >= now.Date.AddHours((int)meal[0]) ? 2 : 1;
		}

		private string G_MYSTERYSHOP_ROASTCHICKEN_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = RoastChickenState(role).ToString() });
		}

		private string G_MYSTERYSHOP_ROASTCHICKEN_EAT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			if (RoastChickenState(role) != 1) return Reply(null, -1, "The roast chicken cannot be eaten now");
			role.LastRoastChicken = DateTime.Now;
			return Reply(null);
		}
	}
}
