// Game server stand-in: the role's bag (number of items and capacity).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		private string G_BAG_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			return Reply(new JsonObject { ["a"] = role.BagNum.ToString(), ["b"] = role.BagMax.ToString() });
		}
	}
}
