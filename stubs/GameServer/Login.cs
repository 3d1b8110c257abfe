// Game server stand-in: the login messages (activation code, version, resources, account, server list).
// Data/Login.json: the server's version and update URL, the server list and the values of a new role; while it holds
// "Maintenance", the version check is refused with that text.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		private readonly Dictionary<string, Role> mRoles = new Dictionary<string, Role>();

		// an activation code is a licence-type check: the stand-in accepts none
		private string G_LOGIN_ACTIVECODE(Role role, Dictionary<string, string> d)
		{
			return Reply(null, 1, "Invalid activation code");
		}

		private string G_LOGIN_VERSION(Role role, Dictionary<string, string> d)
		{
			JsonNode data = Data("Login");
			if (data["Maintenance"] != null) return Reply(null, 1, (string)data["Maintenance"]);
			Version mine = Version.Parse((string)data["Version"]), client = Version.Parse(d["a"]);
			int type = mine <= client ? 0 : mine.Major > client.Major ? 2 : 1;
			return Reply(new JsonObject { ["a"] = type.ToString(), ["b"] = (string)data["UpdateUrl"] });
		}

		private string G_LOGIN_RESOURCE(Role role, Dictionary<string, string> d)
		{
			return Reply(ListResources());
		}

		// any non-empty account and password log in; a new account gets a new role
		private string G_LOGIN_ACCOUNT(Role role, Dictionary<string, string> d)
		{
			if (string.IsNullOrEmpty(d["a"]) || string.IsNullOrEmpty(d["b"])) return Reply(null, 1, "Account and password are required");
			if (!mRoles.TryGetValue(d["a"], out role))
			{
				JsonNode start = Data("Login")["Role"];
				role = new Role { RoleId = 10001 + mRoles.Count, Account = d["a"], Level = (int)start["Level"], Sex = (int)start["Sex"], Fight = (int)start["Fight"], VipExp = (int)start["VipExp"],
					BagNum = (int)start["BagNum"], BagMax = (int)start["BagMax"], Guides = (string)start["Guides"], AllowPayment = (int)start["AllowPayment"] == 1 };
				role.VipLevel = VipLevelOf(Data("Vip"), role.VipExp);
				mRoles.Add(d["a"], role);
			}
			mSessions[role.RoleId.ToString()] = role;
			return Reply(new JsonObject
			{
				["a"] = role.RoleId.ToString(), ["b"] = role.RoleId.ToString(), ["c"] = role.Account, ["d"] = role.Level.ToString(), ["e"] = role.Sex.ToString(),
				["f"] = role.VipLevel.ToString(), ["g"] = role.VipExp.ToString(), ["h"] = role.Fight.ToString(), ["i"] = "0", ["l"] = role.Guides, ["m"] = role.AllowPayment ? "1" : "0",
			});
		}

		private string G_LOGIN_SERVERLIST(Role role, Dictionary<string, string> d)
		{
			return role == null ? Reply(null, 1, "Not logged in") : Reply(Data("Login")["Servers"].DeepClone());
		}
	}
}
