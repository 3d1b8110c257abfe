/*
 * Plain fields describing a role, including its VIP level and VIP exp, with no behaviour.
 */
namespace PublicClass
{
	//**************************		角色数据		***********************
	public class RoleData
	{
		public long RoleId;
		public string Name;
		public int Level;
		public int Sex;
		public int Fight;
		public int VipLevel;
		public int VipExp;
	}
}
