// Game server stand-in: the gift packs of HRLogicGiftPack. Data/GiftPack.json: the gift levels.
// Level gifts: state 1 claimed, 2 claimable (level reached), 3 not reached; a gift is claimed once.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public readonly HashSet<int> LevelGifts = new HashSet<int>();
	}

	public partial class Server
	{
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
