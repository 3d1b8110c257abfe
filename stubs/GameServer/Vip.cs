// Game server stand-in: VIP and recharge. Data/Vip.json: the exp needed for each VIP level (as in HRXmlVip.xml) and the
// recharge packages; the month-card package ("MonthCard") is offered to a role holding a month card as held (state: minus
// the days left). The VIP level is computed from the role's VIP exp. A purchase only creates an order: gold and VIP exp
// come when a payment platform confirms the order, and the stand-in has none, so every order stays unpaid. It is no store
// either and issues no receipts, so it refuses every receipt handed in.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public bool AllowPayment;
		public readonly Dictionary<string, string> Orders = new Dictionary<string, string>();	// order id -> package type, unpaid
	}

	public partial class Server
	{
		private int mOrderCount;

		// VIP level = number of levels whose exp the role has reached
		public static int VipLevelOf(JsonNode vip, int exp)
		{
			return vip["Levels"].AsArray().Count(n => exp >= (int)n);
		}

		private string G_VIP_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonNode vip = Data("Vip");
			role.VipLevel = VipLevelOf(vip, role.VipExp);
			JsonArray rows = new JsonArray();
			foreach (JsonNode p in vip["Packages"].AsArray())
			{
				rows.Add(new JsonObject { ["a"] = p["Icon"].ToString(), ["b"] = (string)p["Name"], ["c"] = (string)p["Description"], ["d"] = (string)p["Money"],
					["e"] = p["MonthCard"] != null && MonthCardRestDays(role) > 0 ? (-MonthCardRestDays(role)).ToString() : p["State"].ToString(), ["f"] = p["Gold"].ToString(), ["g"] = (string)p["Type"] });
			}
			return Reply(new JsonObject { ["a"] = role.VipLevel.ToString(), ["b"] = role.VipExp.ToString(), ["c"] = rows });
		}

		// an order for a package (gold and type must match one); gold 0 and type "0": an order id only, for a receipt to hand in
		private string G_VIP_FASTPAY(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			bool known = d["b"] == "0" && d["c"] == "0" || Data("Vip")["Packages"].AsArray().Any(p => (string)p["Type"] == d["c"] && p["Gold"].ToString() == d["b"]);
			if (!known) return Reply(null, 1, "Unknown recharge package");
			string orderId = role.RoleId + "-" + ++mOrderCount;
			role.Orders.Add(orderId, d["c"]);
			return Reply(new JsonObject { ["a"] = orderId });
		}

		// 1 = receipt refused for good (the client drops it), 2 = unknown order
		private string G_VIP_PAYMENTLOGIN(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			if (!role.Orders.ContainsKey(d["b"])) return Reply(null, 2, "Unknown order");
			return Reply(null, 1, "The receipt was not issued by this server");
		}
	}
}
