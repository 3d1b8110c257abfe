// Game server stand-in: the friends (HRLogicFriend, HRLogicChat) and the friend mails (HRLogicMail): 20 request, 21 added,
// 22 refused, 23 stamina gift. Data/Friend.json: the other roles of the game besides the accounts, and the friends and
// mails a role starts with. Friendship goes both ways; a friend gets one gift a day.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class FriendMail
	{
		public int MailId;
		public int Type;
		public long From;
	}

	public partial class Role
	{
		public HashSet<long> Friends;			// null until the role first meets the friend messages
		public List<FriendMail> FriendMails;
		public readonly Dictionary<long, DateTime> FriendGifts = new Dictionary<long, DateTime>();	// friend -> day of the last gift
		public bool FriendOnline;				// roles of the data file; an account is online while it has a session
	}

	public partial class Server
	{
		private List<Role> mDataRoles;
		private int mFriendMailId;

		private IEnumerable<Role> FriendRoles()
		{
			if (mDataRoles == null)
			{
				mDataRoles = Data("Friend")["Roles"].AsArray().Select(r => new Role { RoleId = (long)r["Id"], Account = (string)r["Name"], Level = (int)r["Level"], Sex = (int)r["Sex"],
					Fight = (int)r["Fight"], FriendOnline = (int)r["Online"] == 1, Friends = new HashSet<long>(), FriendMails = new List<FriendMail>() }).ToList();
			}
			return mDataRoles.Concat(mRoles.Values);
		}

		private Role FriendRole(string id)
		{
			Role other = FriendRoles().FirstOrDefault(r => r.RoleId.ToString() == id);
			return other == null ? null : FriendState(other);
		}

		// the role's friends and mails, from the data file the first time
		private Role FriendState(Role role)
		{
			if (role.Friends != null) return role;
			JsonNode data = Data("Friend");
			role.Friends = new HashSet<long>();
			role.FriendMails = new List<FriendMail>();
			foreach (JsonNode id in data["Friends"].AsArray()) MakeFriends(role, FriendRole(id.ToString()), true);
			foreach (JsonNode mail in data["Mails"].AsArray()) AddFriendMail(role, (int)mail["Type"], FriendRole(mail["From"].ToString()));
			return role;
		}

		private void MakeFriends(Role a, Role b, bool friends)
		{
			if (friends) { a.Friends.Add(b.RoleId); b.Friends.Add(a.RoleId); }
			else { a.Friends.Remove(b.RoleId); b.Friends.Remove(a.RoleId); }
		}

		private void AddFriendMail(Role to, int type, Role from)
		{
			to.FriendMails.Add(new FriendMail { MailId = ++mFriendMailId, Type = type, From = from.RoleId });
		}

		private bool GaveToday(Role role, long friend)
		{
			DateTime day;
			return role.FriendGifts.TryGetValue(friend, out day) && day == DateTime.Today;
		}

		private JsonArray FriendRows(Role role, IEnumerable<Role> others)
		{
			return new JsonArray(others.Select(o => (JsonNode)new JsonObject
			{
				["a"] = o.RoleId.ToString(), ["b"] = o.Account, ["c"] = o.Level.ToString(), ["d"] = o.Fight.ToString(), ["e"] = o.Sex.ToString(),
				["f"] = o.FriendOnline || mSessions.ContainsValue(o) ? "1" : "0", ["g"] = GaveToday(role, o.RoleId) ? "1" : "0",
			}).ToArray());
		}

		// friend mails from number c on (b: 13 on opening the friend page, 2 the friend-mail tab: the same mails)
		private string G_MAIL_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			int from;
			int.TryParse(d["c"], out from);
			return Reply(new JsonArray(FriendState(role).FriendMails.Skip(from).Select(m =>
			{
				Role other = FriendRole(m.From.ToString());
				return (JsonNode)new JsonObject { ["a"] = m.MailId.ToString(), ["b"] = m.Type.ToString(), ["c"] = other.RoleId.ToString(), ["d"] = other.Account, ["e"] = other.Level.ToString(), ["f"] = other.Sex.ToString() };
			}).ToArray()));
		}

		private string G_FRIEND_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(FriendRows(role, FriendState(role).Friends.Select(id => FriendRole(id.ToString()))));
		}

		// roles that are neither the role nor its friends
		private string G_FRIEND_RECOMMEND(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FriendState(role);
			return Reply(FriendRows(role, FriendRoles().Where(o => o != role && !role.Friends.Contains(o.RoleId)).Take((int)Data("Friend")["Recommended"])));
		}

		private string G_FRIEND_SEARCH(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FriendState(role);
			return Reply(FriendRows(role, FriendRoles().Where(o => o != role && string.Equals(o.Account, d["a"].Trim(), StringComparison.OrdinalIgnoreCase))));
		}

		// the request becomes a mail (20) of the other role
		private string G_FRIEND_INVITE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			Role other = FriendRole(d["b"]);
			if (other == null || other == role) return Reply(null, 1, "No such player");
			if (FriendState(role).Friends.Contains(other.RoleId)) return Reply(null, 2, "Already friends");
			if (other.FriendMails.Any(m => m.Type == 20 && m.From == role.RoleId)) return Reply(null, 3, "The request was already sent");
			AddFriendMail(other, 20, role);
			return Reply(null);
		}

		// agree (b) or refuse a request: the mail goes, the other role gets mail 21 or 22
		private string FriendAnswer(Role role, Dictionary<string, string> d, bool agree)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			FriendMail mail = FriendState(role).FriendMails.FirstOrDefault(m => m.Type == 20 && m.MailId.ToString() == d["c"] && m.From.ToString() == d["b"]);
			if (mail == null) return Reply(null, 1, "No such request");
			Role other = FriendRole(d["b"]);
			role.FriendMails.Remove(mail);
			if (agree) MakeFriends(role, other, true);
			AddFriendMail(other, agree ? 21 : 22, role);
			return Reply(null);
		}

		private string G_FRIEND_AGREE(Role role, Dictionary<string, string> d)
		{
			return FriendAnswer(role, d, true);
		}

		private string G_FRIEND_REFUSE(Role role, Dictionary<string, string> d)
		{
			return FriendAnswer(role, d, false);
		}

		// stamina to a friend (a), once a day per friend: the friend gets mail 23
		private string G_FRIEND_GIVE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			Role other = FriendRole(d["a"]);
			if (other == null || !FriendState(role).Friends.Contains(other.RoleId)) return Reply(null, 1, "Not a friend");
			if (GaveToday(role, other.RoleId)) return Reply(null, 2, "Already given today");
			role.FriendGifts[other.RoleId] = DateTime.Today;
			AddFriendMail(other, 23, role);
			return Reply(null);
		}

		private string G_FRIEND_DELETE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			Role other = FriendRole(d["a"]);
			if (other == null || !FriendState(role).Friends.Contains(other.RoleId)) return Reply(null, 1, "Not a friend");
			MakeFriends(role, other, false);
			return Reply(null);
		}

		// one role's card (HRLogicChat)
		private string G_FRIEND_INFO(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			Role other = FriendRole(d["a"]);
			if (other == null) return Reply(null, 1, "No such player");
			return Reply(FriendRows(FriendState(role), new[] { other })[0].DeepClone());
		}
	}
}
