/*
 * Plain data classes with public fields and no behaviour, filled by the XML table readers and game
 * logic and read by UI code. GiftRankData holds a list of GiftPackData items and serves the
 * online, sign-in, open-server, level and VIP welfare rewards; which of Levels, Days and Time is
 * set depends on the table that built it. List fields are created with the object, so callers can
 * add to them without a null check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PublicClass
{
	//**************************		GiftRankData		***********************
	//礼包一行: 等级礼包/开服礼包/签到/在线奖励/VIP福利
	public class GiftRankData
	{
		public int Levels;
		public int Days;
		public int GetGift;				//1 已领取, 2 可领取, 3 未达到
		public int Time;				//在线奖励: 等待秒数
		/// <summary>
		/// Created with the object, so a row without goods has an empty list rather than null.
		/// </summary>
		public List<GiftPackData> GiftList=new List<GiftPackData>();
	}

	//**************************		GiftPackData		***********************
	//礼包里的一种物品
	public class GiftPackData
	{
		public int GoodsId;
		public int GoodsNum;
	}

	//**************************		PublicRewardData		***********************
	//奖励展示数据
	public class PublicRewardData
	{
		public int Id;
		public int Num;
		public int Level;				//品质
		public int ImageId;
		public string Name;
	}

	//**************************		Rwards		***********************
	//在线奖励的界面项
	public class Rwards
	{
		public int RwardId;
		public GameObject Rwardobj;
	}

	//**************************		RwardCeter		***********************
	//奖励中心一条
	public class RwardCeter
	{
		public int RwardId;
		public string Type;
		public string Des;
		public List<GiftPackData> GiftList=new List<GiftPackData>();
		public int FirstTime;
		public int FirstTime1;
		public int FirstTime2;
		public int LastTime;
	}

	//**************************		EquipmentData		***********************
	//装备/宝物
	public class EquipmentData
	{
		public int ImageID;
		public int IconID;
		public int Quality;
		public string EquipName;
		public int EquipQuaLevel;
		/// <summary>
		/// These numbers match the EQUIPTYPE values, so a Place can be cast to that enum.
		/// </summary>
		public int Place;				//1 头盔, 2 饰品, 3 武器, 4 铠甲, 5 兵书, 6 战马
		/// <summary>
		/// Unlike SelfEquipment.EquipmentID, which holds an equipment or treasure id, this field
		/// holds a lineup position.
		/// </summary>
		public int EquipmentID;			//穿戴者的阵容位置, 0 = 未穿戴
		public int EquipID;				//实例id
		public int EquipMainId;			//模板id
		public int GoodsLv;
	}

	//**************************		MilitaryGeneralData		***********************
	//武将
	public class MilitaryGeneralData
	{
		public int IconImageID;
		public string Name;
		public int Quality;
		public int GeneralBattle;		//阵容位置 1..6, 0 = 未上阵
		/// <summary>
		/// HRXmlMilitaryGeneral copies Id into this field when it reads the table.
		/// </summary>
		public int GeneralId;			//>= 99996 主角
		public int Id;
		public int Star;
		public int CardImageID;
		public int Camp;
		public int Lv;
		/// <summary>
		/// COR1ID..COR6ID are correlation ids that HRXmlMilitaryGeneral.GetCorrelationNameForID
		/// turns into names.
		/// </summary>
		public int COR1ID;
		public int COR2ID;
		public int COR3ID;
		public int COR4ID;
		public int COR5ID;
		public int COR6ID;
		/// <summary>
		/// Not filled by HRXmlMilitaryGeneral; it starts empty.
		/// </summary>
		public List<int> FettersList=new List<int>();
		public int HP;
		public int Atk;
		public int Def;
		public int MagDef;
	}

	//**************************		PropsData		***********************
	//道具
	public class PropsData
	{
		/// <summary>
		/// Used as the dictionary key in HRXmlProps.
		/// </summary>
		public int ItemID;
		public int Quality;
		public string Name;
		public int ImageID;
	}

	//**************************		BagData		***********************
	//背包物品
	public class BagData
	{
		public int GoodsType;			//3 兵书, 4 战马
		public int WhereId;				//穿戴者的阵容位置, 0 = 空闲
		public int Id;
		public int GoodsId;
		public int GoodsQuality;
		public int GoodsLv;
	}

	//**************************		VipDic		***********************
	//VIP等级经验 / 特权说明页
	public class VipDic
	{
		/// <summary>
		/// In HRXmlVip's threshold list, LevelsNum is the next level and LevelsExp the exp to reach
		/// it. In the page list, LevelsNum is the row's own level, Vipdic holds the Line texts and
		/// LevelsExp stays 0.
		/// </summary>
		public int LevelsNum;
		public int LevelsExp;
		public List<string> Vipdic=new List<string>();
	}

	//**************************		Recharge		***********************
	//充值项
	public class Recharge
	{
		public int IconId;
		public string Name;
		public string Description;
		public string Money;			//价格文字
		public int State;				//1 标签, 2 普通, 3 可购买, 4 月卡2已有, <0 月卡剩余-State天
		public int Gold;
		public string Type;
	}

	//**************************		SoulSystemData		***********************
	//命格
	public class SoulSystemData
	{
		/// <summary>
		/// Id identifies one owned soul, while SoulId is the template key used by HRXmlSoulSystem.
		/// </summary>
		public int Id;					//实例id
		public int SoulId;
		public int Stars;
		public string Name;
		public int ImageId;
		public int Type;				//9 = 无属性
		public int ExpNow;
		/// <summary>
		/// Set by GetRuleAttriDataByIdOnly to the exp needed from the current level to the next.
		/// </summary>
		public int ExpTotal;
		public int AllExp;
		public int Level;
		public int AttriId;
		/// <summary>
		/// Holds the template value, or in the merged result from GetRuleAttriDataByIdOnly that
		/// value times Level+1.
		/// </summary>
		public int AttriValue;
	}

	//**************************		XmlRuleAttributeData		***********************
	//命格表里的名字和图片
	public class XmlRuleAttributeData
	{
		public string Name;
		public int ImageId;
	}

	//**************************		LogicMailData		***********************
	//邮件
	public class LogicMailData
	{
		public int MailTypeId;			//20 请求, 21 已添加, 22 拒绝, 23 赠送体力, 25 PK, 26 排行
		/// <summary>
		/// Stored as a long because it holds whichever of the three ids the mail type uses.
		/// </summary>
		public long PlayerOrCombatOrUnionId;
		public List<string> ListContentParam=new List<string>();	//[0] = 对方名字
		public int Lv;
		public int MailId;
		public int Sex;					//1 男
	}

	//**************************		FriendData		***********************
	//好友
	public class FriendData
	{
		public long FriendId;
		public string FriendName;
		public int Quality;				//显示为等级
		public long Damage;				//战斗力
		public int Sex;					//1 男
		public int Online;				//1 在线
		public int IsEndurance;			//1 已赠送体力
	}

	//**************************		ArmyCorpDuplicateData		***********************
	//军团副本
	public class ArmyCorpDuplicateData
	{
		public long RoleID;
		public string RankName;
		public string RankCreatName;
		public string RankDuplicaName;
		public int RoleLevel;
		public int CombatNum;
		public int ArmyId;
		public int TeamId;
		public int Isleader;
		public long RoleCreatID;
		public int Sex;
		public int Stars;
		/// <summary>
		/// Key of HRXmlVip's dictionary; that reader fills only CopyId, Iconid, IconName and Siver,
		/// and the rank and team fields are set elsewhere.
		/// </summary>
		public int CopyId;
		public int State;
		public int TeamNum;
		public int Rankid;
		public string RankTime;
		public int RankNum;
		public int Iconid;
		public string IconName;
		public int Siver;
	}

	//**************************		DailyTasks		***********************
	//每日任务
	public class DailyTasks
	{
		public int DailyTasksId;		//1..12
		public int TaskProgress;
		public int TaskNum;
		public string TaskTitle;
		public int Integration;			//积分
		public string TaskTypes;
		public int Spriteid;
	}
}
