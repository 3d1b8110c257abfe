//**************************		NoviceGuideType		***********************
//新手引导类型
public enum NoviceGuideType
{
	/// <summary>
	/// Set explicitly rather than counting from 0.
	/// </summary>
	USETYPE_REGISTRATION_GUIDE=1001,
}

//**************************		QUALITY_ID		***********************
//品质框类型
public enum QUALITY_ID
{
	EQUIPMENT=4,
}

//**************************		MAINUISUPERSCRIPT		***********************
//主界面角标
public enum MAINUISUPERSCRIPT
{
	/// <summary>
	/// Implicit values 0, 1 and 2; reordering the members changes any number stored or compared
	/// elsewhere.
	/// </summary>
	LEVELREWARD,
	REWARD,
	SERVERREWARD,
}

//**************************		ROLEICONTYPE		***********************
//角色图标类型
public enum ROLEICONTYPE
{
	LevelReward,
	ServerReward,
}

//**************************		MAINUITYPE		***********************
//主界面类型
public enum MAINUITYPE
{
	/// <summary>
	/// Implicit values 0, 1 and 2, so the member order is significant.
	/// </summary>
	Home,
	LineUp,
	Protagonist,
}

//**************************		EQUIPTYPE		***********************
//装备位置, 与 EquipmentData.Place 相同
public enum EQUIPTYPE
{
	/// <summary>
	/// Because the numbers match, EquipmentData.Place converts straight to this enum by a cast.
	/// </summary>
	Helmet=1,
	Jewelry=2,
	Weapon=3,
	Armor=4,
	Book=5,
	Horse=6,
}
