// Game server stand-in: one role of the game, kept in memory while the stand-in runs.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Role
	{
		public long RoleId;
		public string Account;
		public int Level;
		public int Sex;
		public int Fight;
		public int VipLevel;
		public int VipExp;
		public int BagNum;
		public int BagMax;
		public string Guides;
		public readonly List<string> Pushes = new List<string>();
	}
}
