/*
 * Enumerations shared under PublicClass for game type, platform, asset tag, update type, tip type,
 * soul-info opening way and role sex.
 */
namespace PublicClass
{
	//**************************		游戏类型		***********************
	public enum PUBLICGAMETYPE
	{
		MoKaTaiTan=1,
		FangKaiNaYaoJing=2,
	}

	//**************************		平台类型		***********************
	public enum PLATFORMTYPE
	{
		/// <summary>
		/// iOS values count up from 1, so IOS_IWY=2 through IOS_AS=11. Android restarts at 101, so
		/// Android_91=102 through Android_MZW=117. Inserting a member shifts every value after it.
		/// </summary>
		IOS_APP=1,
		IOS_IWY,
		IOS_91,
		IOS_PP,
		IOS_DJ,
		IOS_KY,
		IOS_TB,
		IOS_XY,
		IOS_IT,
		IOS_HM,
		IOS_AS,
		Android_IWY=101,
		Android_91,
		Android_UC,
		Android_MI,
		Android_360,
		Android_DJ,
		Android_DK,
		Android_OPPO,
		Android_VIVO,
		Android_AZ,
		Android_HW,
		Android_JL,
		Android_LX,
		Android_WDJ,
		Android_KP,
		Android_PPS,
		Android_MZW,
	}

	//**************************		公共资源标签		***********************
	public enum PUBLICASSETTYPE
	{
		/// <summary>
		/// Implicit values 0, 1 and 2 follow declaration order.
		/// </summary>
		DynamicFont1,
		DynamicFont2,
		PublicUI,
	}

	//**************************		版本更新类型		***********************
	public enum LOGINUPDATETYPE
	{
		None,
		Optional,
		Force,
	}

	//**************************		提示类型		***********************
	public enum TIPSTYPE
	{
		Equipment,
		Generals,
		Props,
		Treasure,
	}

	//**************************		打开命格信息的方式		***********************
	public enum OPENSOULINFOWAY
	{
		FromSoulList,
	}

	//**************************		角色性别		***********************
	public enum ROLESEXTYPE
	{
		/// <summary>
		/// Boy=1 matches the Sex value 1 that LogicMailData and FriendData treat as male.
		/// </summary>
		Boy=1,
		Girl=2,
	}
}
