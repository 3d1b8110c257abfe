// Game server stand-in: the gift packs of HRLogicGiftPack. Data/GiftPack.json: the gift levels, the server-open days,
// the online-reward waits (seconds, the client's table HRXmlGiftPack Online Time), the accounts holding a month card
// (days), the VIP level of the daily welfare and the army corps (legion, team size, copies with their levels).
// Level gifts: state 1 claimed, 2 claimable (level reached), 3 not reached; a gift is claimed once.
// Server-open gifts: day N of the role (from its first login) and the days before it claimable, once each.
// Online reward: the next one after its wait since the login or the last one. Month card, VIP welfare: once a day.
// Army corps: teams of one legion (all roles); each change is pushed to the other roles (G_ARMYCORPDUPLICATE_*_UPDATE).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public readonly HashSet<int> LevelGifts = new HashSet<int>();
		public DateTime GiftStart;
		public readonly HashSet<int> OpenGifts = new HashSet<int>();
		public int OnlineCount;
		public DateTime OnlineSince;
		public int MonthCardDays;
		public DateTime MonthCardTaken;
		public DateTime VipWelfareTaken;
		public ArmyTeam Team;
		public int TeamsCreated;
		public int TeamsJoined;
	}

	public class ArmyTeam
	{
		public int Id;
		public int CopyId;
		public int DupliId;
		public DateTime Created;
		public Role Leader;
		public readonly List<Role> Members = new List<Role>();
	}

	public partial class Server
	{
		private readonly Dictionary<int, ArmyTeam> mTeams = new Dictionary<int, ArmyTeam>();
		private int mLastTeamId;

		private void StartGiftPack(Role role)
		{
			if (role.GiftStart != default(DateTime)) return;
			role.GiftStart = role.OnlineSince = DateTime.Now;
			JsonNode days = Data("GiftPack")["MonthCards"][role.Account];
			role.MonthCardDays = days == null ? 0 : (int)days;
		}

		// days left on the role's month card, 0 when it has none (or it expired)
		private int MonthCardRestDays(Role role)
		{
			StartGiftPack(role);
			return Math.Max(0, role.MonthCardDays - (DateTime.Today - role.GiftStart.Date).Days);
		}

		// 1 claimed today, 2 claimable, 3 no card (or expired)
		private int MonthCardState(Role role)
		{
			if (MonthCardRestDays(role) == 0) return 3;
			return role.MonthCardTaken.Date == DateTime.Today ? 1 : 2;
		}

		private string G_REQUEST_CARD_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = MonthCardState(role).ToString() });
		}

		private string G_REQUEST_CARD_CLICK(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			if (MonthCardState(role) != 2) return Reply(null, -1, "No month-card reward to claim");
			role.MonthCardTaken = DateTime.Now;
			return Reply(null);
		}

		// 1 claimed today, 2 claimable, 3 VIP level too low
		private int VipWelfareState(Role role)
		{
			if (role.VipLevel < (int)Data("GiftPack")["VipWelfareLevel"]) return 3;
			return role.VipWelfareTaken.Date == DateTime.Today ? 1 : 2;
		}

		private string G_VIPDAILYWELFARE_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = VipWelfareState(role).ToString() });
		}

		private string G_VIPDAILYWELFARE_CLICK(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			if (VipWelfareState(role) != 2) return Reply(null, -1, "No VIP welfare to claim");
			role.VipWelfareTaken = DateTime.Now;
			return Reply(null);
		}

		// seconds until the next online reward (rounded up); -1 when all are taken
		private int OnlineLeft(Role role)
		{
			StartGiftPack(role);
			JsonArray waits = Data("GiftPack")["OnlineWaits"].AsArray();
			if (role.OnlineCount >= waits.Count) return -1;
			return Math.Max(0, (int)Math.Ceiling((int)waits[role.OnlineCount] - (DateTime.Now - role.OnlineSince).TotalSeconds));
		}

		// sent at login: also pushes the numbers of claimable level and server-open gifts
		private string G_GIFTPACK_ZX_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int left = OnlineLeft(role);
			PushGiftPackUpdate(role, 1, Data("GiftPack")["LevelGifts"].AsArray().Count(n => (int)n <= role.Level && !role.LevelGifts.Contains((int)n)));
			PushGiftPackUpdate(role, 2, OpenGiftStates(role).Count(s => s == 2));
			return Reply(new JsonObject { ["a"] = role.OnlineCount.ToString(), ["b"] = Math.Max(0, left).ToString() });
		}

		// b = rewards already taken; one second of grace for the client's own countdown
		private string G_GIFTPACK_ZX_RECEIVE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int left = OnlineLeft(role);
			if (d["b"] != role.OnlineCount.ToString() || left < 0 || left > 1) return Reply(null, -1, "The online reward is not ready");
			role.OnlineCount++;
			role.OnlineSince = DateTime.Now;
			return Reply(null);
		}

		private void PushGiftPackUpdate(Role role, int type, int count)
		{
			role.Pushes.Add("G_GIFTPACK_UPDATE " + Reply(new JsonObject { ["a"] = type.ToString(), ["b"] = count.ToString() }));
		}

		// state of days 1..N: 1 claimed, 2 claimable (today or before), 3 not yet
		private List<int> OpenGiftStates(Role role)
		{
			StartGiftPack(role);
			int today = (DateTime.Today - role.GiftStart.Date).Days + 1;
			return Enumerable.Range(1, (int)Data("GiftPack")["OpenServerDays"]).Select(day => role.OpenGifts.Contains(day) ? 1 : day <= today ? 2 : 3).ToList();
		}

		private string G_GIFTPACK_KF_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = string.Join("-", OpenGiftStates(role).Select((state, i) => (i + 1) + "_" + state)) });
		}

		private string G_GIFTPACK_KF_RECEIVE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int day;
			List<int> states = OpenGiftStates(role);
			if (!int.TryParse(d["b"], out day) || day < 1 || day > states.Count || states[day - 1] != 2) return Reply(null, -1, "This gift cannot be claimed");
			role.OpenGifts.Add(day);
			PushGiftPackUpdate(role, 2, states.Count(s => s == 2) - 1);
			return Reply(new JsonObject { ["a"] = day.ToString() });
		}

		//****************************			army corps teams			*************************************

		private JsonNode Army()
		{
			return Data("GiftPack")["ArmyCorps"];
		}

		// a member (or a role that could be invited): the keys of every member row the client reads
		private JsonObject Member(Role role, ArmyTeam team)
		{
			JsonNode army = Army();
			return new JsonObject
			{
				["TeamID"] = team == null ? "0" : team.Id.ToString(), ["RoleID"] = role.RoleId.ToString(), ["RoleName"] = role.Account,
				["RoleLev"] = role.Level.ToString(), ["Fight"] = role.Fight.ToString(), ["ArmyID"] = army["ArmyId"].ToString(), ["ArmyName"] = (string)army["ArmyName"],
				["IsLeader"] = team != null && team.Leader == role ? "1" : "0", ["Sex"] = role.Sex.ToString(), ["Star"] = army["Star"].ToString(),
			};
		}

		private JsonArray Members(ArmyTeam team)
		{
			return new JsonArray(team == null ? new JsonNode[0] : team.Members.Select(m => (JsonNode)Member(m, team)).ToArray());
		}

		private void Push(IEnumerable<Role> roles, string message, JsonNode data)
		{
			string push = message + " " + Reply(data);
			foreach (Role other in roles) other.Pushes.Add(push);
		}

		private IEnumerable<Role> Others(Role role)
		{
			return mRoles.Values.Where(r => r != role).ToList();
		}

		private ArmyTeam FindTeam(Dictionary<string, string> d, string key)
		{
			int id;
			ArmyTeam team;
			return int.TryParse(d[key], out id) && mTeams.TryGetValue(id, out team) ? team : null;
		}

		// a = teams the role created on the copy, b = teams it joined to help; c = the copies with their team numbers
		private string G_ARMYCORPDUPLICATE_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonArray copies = new JsonArray();
			foreach (JsonNode copy in Army()["Copies"].AsArray())
			{
				copies.Add(new JsonObject { ["CopyID"] = copy["CopyId"].ToString(), ["State"] = role.Level >= (int)copy["Level"] ? "1" : "0",
					["TeamNum"] = mTeams.Values.Count(t => t.CopyId == (int)copy["CopyId"]).ToString() });
			}
			return Reply(new JsonObject { ["a"] = role.TeamsCreated.ToString(), ["b"] = role.TeamsJoined.ToString(), ["c"] = copies });
		}

		private string G_ARMYCORPDUPLICATE_ENTERINSTANCE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonArray rows = new JsonArray();
			foreach (ArmyTeam team in mTeams.Values.Where(t => t.DupliId.ToString() == d["a"]))
			{
				rows.Add(new JsonObject { ["TeamID"] = team.Id.ToString(), ["CreaterName"] = team.Leader.Account, ["CreateTime"] = team.Created.ToString("yyyy-MM-dd HH.mm"),
					["TeamerNum"] = team.Members.Count.ToString(), ["Sex"] = team.Leader.Sex.ToString(), ["ArmyName"] = (string)Army()["ArmyName"] });
			}
			return Reply(new JsonObject { ["a"] = rows });
		}

		private string G_ARMYCORPDUPLICATE_CREATETEAM(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int copy, dupli;
			if (role.Team != null || !int.TryParse(d["a"], out copy) || !int.TryParse(d["b"], out dupli)) return Reply(null, -1, "Already in a team");
			ArmyTeam team = new ArmyTeam { Id = ++mLastTeamId, CopyId = copy, DupliId = dupli, Created = DateTime.Now, Leader = role };
			team.Members.Add(role);
			mTeams.Add(team.Id, team);
			role.Team = team;
			role.TeamsCreated++;
			JsonNode army = Army();
			Push(Others(role), "G_ARMYCORPDUPLICATE_CREATETEAM_UPDATE", new JsonObject { ["a"] = army["ArmyId"].ToString(), ["b"] = copy.ToString(), ["c"] = role.RoleId.ToString(),
				["d"] = role.Account, ["e"] = team.Id.ToString(), ["f"] = "1", ["g"] = (string)army["ArmyName"], ["h"] = role.Fight.ToString(), ["i"] = "1", ["j"] = role.Sex.ToString() });
			return Reply(new JsonObject { ["b"] = copy.ToString(), ["c"] = role.RoleId.ToString(), ["d"] = role.Account, ["e"] = team.Id.ToString(), ["f"] = "1",
				["g"] = (string)army["ArmyName"], ["i"] = "1", ["j"] = role.Sex.ToString(), ["k"] = army["Star"].ToString() });
		}

		private string G_ARMYCORPDUPLICATE_JOINTEAM(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "b");
			if (team == null || role.Team != null || team.Members.Count >= (int)Army()["TeamMax"]) return Reply(new JsonObject { ["a"] = new JsonArray() }, -1, "This team cannot be joined");
			team.Members.Add(role);
			role.Team = team;
			role.TeamsJoined++;
			Push(Others(role), "G_ARMYCORPDUPLICATE_JOINTEAM_UPDATE", new JsonObject { ["b"] = team.Id.ToString(), ["c"] = role.RoleId.ToString(), ["d"] = "0",
				["f"] = role.Level.ToString(), ["g"] = role.Fight.ToString(), ["h"] = (string)Army()["ArmyName"], ["i"] = role.Account, ["j"] = team.Members.Count.ToString(),
				["k"] = role.Sex.ToString(), ["m"] = team.Leader.RoleId.ToString() });
			return Reply(new JsonObject { ["a"] = Members(team) });
		}

		// a member leaves (the leader disbands instead); pushed with the new number of members
		private string Leave(Role role, ArmyTeam team, Role member, string message)
		{
			team.Members.Remove(member);
			member.Team = null;
			Push(Others(role), message, new JsonObject { ["a"] = member.RoleId.ToString(), ["b"] = team.Id.ToString(), ["c"] = team.Members.Count.ToString() });
			return Reply(null);
		}

		private string G_ARMYCORPDUPLICATE_LEAVETEAM(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "a");
			if (team == null || role.Team != team || team.Leader == role) return Reply(null, -1, "The leader disbands the team");
			return Leave(role, team, role, "G_ARMYCORPDUPLICATE_LEAVETEAM_UPDATE");
		}

		private string G_ARMYCORPDUPLICATE_KICK(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "a");
			Role member = team == null ? null : team.Members.Find(m => m.RoleId.ToString() == d["b"]);
			if (team == null || team.Leader != role || member == null || member == role) return Reply(null, -1, "Only the leader kicks a member");
			return Leave(role, team, member, "G_ARMYCORPDUPLICATE_KICK_UPDATE");
		}

		private string G_ARMYCORPDUPLICATE_DISBANDTEAM(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "a");
			if (team == null) return Reply(null, 1, "The team is already disbanded");
			if (team.Leader != role) return Reply(null, -1, "Only the leader disbands the team");
			foreach (Role member in team.Members) member.Team = null;
			mTeams.Remove(team.Id);
			Push(Others(role), "G_ARMYCORPDUPLICATE_DISBANDTEAM_UPDATE", new JsonObject { ["a"] = team.Id.ToString() });
			return Reply(null);
		}

		// the members in order; none when the team is gone
		private string G_ARMYCORPDUPLICATE_TEAMEREFRESH(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(Members(FindTeam(d, "a")));
		}

		// b = the role ids in their new order, joined by "_" (the leader orders); every member gets the new order
		private string G_ARMYCORPDUPLICATE_CHANGEPOSITION(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "a");
			List<Role> order = team == null ? null : d["b"].Split('_').Select(id => team.Members.Find(m => m.RoleId.ToString() == id)).ToList();
			if (order == null || team.Leader != role || order.Count != team.Members.Count || order.Distinct().Count() != order.Count || order.Contains(null))
				return Reply(null, -1, "Only the leader orders the team");
			team.Members.Clear();
			team.Members.AddRange(order);
			Push(team.Members, "G_ARMYCORPDUPLICATE_CHANGEPOSITION_UPDATE", new JsonObject { ["a"] = Members(team) });
			return Reply(null);
		}

		// the roles of the legion not in a team
		private string G_ARMYCORPDUPLICATE_INVITEINIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = new JsonArray(Others(role).Where(r => r.Team == null).Select(r => (JsonNode)Member(r, null)).ToArray()) });
		}

		private string G_ARMYCORPDUPLICATE_INVITE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			ArmyTeam team = FindTeam(d, "a");
			Role other = mRoles.Values.FirstOrDefault(r => r.RoleId.ToString() == d["b"]);
			if (team == null || role.Team != team || other == null || other.Team != null) return Reply(null, -1, "This role cannot be invited");
			JsonNode army = Army();
			Push(new[] { other }, "G_ARMYCORPDUPLICATE_INVITE_UPDATE", new JsonObject { ["a"] = role.RoleId.ToString(), ["b"] = role.Account, ["c"] = role.Level.ToString(),
				["d"] = role.Fight.ToString(), ["e"] = army["ArmyId"].ToString(), ["f"] = (string)army["ArmyName"], ["g"] = team.CopyId.ToString(), ["h"] = team.Id.ToString(),
				["i"] = team.Members.Count.ToString() });
			return Reply(null);
		}
		private string G_GIFTPACK_DJ_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			IEnumerable<string> pairs = Data("GiftPack")["LevelGifts"].AsArray().Select(n => (int)n)
				.Select(level => level + "_" + (role.LevelGifts.Contains(level) ? 1 : level <= role.Level ? 2 : 3));
			return Reply(new JsonObject { ["a"] = string.Join("-", pairs) });
		}

		private string G_GIFTPACK_DJ_RECEIVE(Role role, Dictionary<string, string> d)
		{
			int level;
			if (role == null || !int.TryParse(d["b"], out level)) return Reply(null, 1, "Not logged in");
			bool known = Data("GiftPack")["LevelGifts"].AsArray().Any(n => (int)n == level);
			if (!known || level > role.Level || !role.LevelGifts.Add(level)) return Reply(null, -1, "This gift cannot be claimed");
			return Reply(new JsonObject { ["a"] = level.ToString() });
		}
	}
}
