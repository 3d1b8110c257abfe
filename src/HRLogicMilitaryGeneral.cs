/*
 * Holds line-up generals loaded from the line-up reply. SetListGeneralData rebuilds the list from
 * server rows, and GetGeneralsAreBattle filters it and fills display fields in place from the
 * general table, using the main role's name for ids of 99996 and above or ids missing from the
 * table.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicMilitaryGeneral		***********************
//武将: 上阵武将(阵容位置1..N, 主角在内), 由HRLogicArray的阵容数据填入

public class HRLogicMilitaryGeneral : GTLogic {

	private static HRLogicMilitaryGeneral mInstance;
	private List<MilitaryGeneralData> mListGeneralData=new List<MilitaryGeneralData>();

	public static HRLogicMilitaryGeneral GetHRLogicMilitaryGeneral(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicMilitaryGeneral>();
		}
		return mInstance;
	}

	//isBattle: 只要上阵的; 名字/品质/图标/羁绊取自武将表, 主角(99996起, 表中无羁绊)取主角名
	public List<MilitaryGeneralData> GetGeneralsAreBattle(bool isBattle){
		List<MilitaryGeneralData> list=new List<MilitaryGeneralData>();
		foreach(MilitaryGeneralData data in mListGeneralData){
			// GeneralBattle is the line-up slot; 0 or less is dropped only when isBattle is true.
			if(isBattle && data.GeneralBattle<=0){
				continue;
			}
			MilitaryGeneralData table=HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(data.GeneralId);
			// Fields are written into the stored objects, so the returned list and later calls see
			// them.
			if(table!=null && data.GeneralId<99996){
				data.Name=table.Name;
				data.Quality=table.Quality;
				data.IconImageID=table.IconImageID;
				data.CardImageID=table.IconImageID;
				data.COR1ID=table.COR1ID;
				data.COR2ID=table.COR2ID;
				data.COR3ID=table.COR3ID;
				data.COR4ID=table.COR4ID;
				data.COR5ID=table.COR5ID;
				data.COR6ID=table.COR6ID;
			}else{
				// Other fields keep their server values, including Quality from row g.
				data.Name=HRLogicRole.GetInstance().GetMainRoleData().Name;
			}
			list.Add(data);
		}
		return list;
	}

	//行: a 实例id, b 武将id, c 阵容位置, d 等级, e 星级, f 阵营, g 品质(主角), h 生命, i 攻击, j 物防, k 法防, l 已激活的羁绊(-连接)
	public void SetListGeneralData(Dictionary<string,Dictionary<string,string>> rows){
		mListGeneralData.Clear();
		if(rows==null){
			return;
		}
		foreach(Dictionary<string,string> row in rows.Values){
			MilitaryGeneralData data=new MilitaryGeneralData();
			data.Id=PublicFunction.GetIntFromDic(row,"a");
			data.GeneralId=PublicFunction.GetIntFromDic(row,"b");
			data.GeneralBattle=PublicFunction.GetIntFromDic(row,"c");
			data.Lv=PublicFunction.GetIntFromDic(row,"d");
			data.Star=PublicFunction.GetIntFromDic(row,"e");
			data.Camp=PublicFunction.GetIntFromDic(row,"f");
			data.Quality=PublicFunction.GetIntFromDic(row,"g");
			data.HP=PublicFunction.GetIntFromDic(row,"h");
			data.Atk=PublicFunction.GetIntFromDic(row,"i");
			data.Def=PublicFunction.GetIntFromDic(row,"j");
			data.MagDef=PublicFunction.GetIntFromDic(row,"k");
			string fetters=PublicFunction.GetStringFromDic(row,"l");
			// Split on '-': "3-7" gives 3 and 7; an empty or missing value leaves FettersList at
			// MilitaryGeneralData's default.
			if(!string.IsNullOrEmpty(fetters)){
				data.FettersList=PublicFunction.GetListIntBySplitString(fetters,'-');
			}
			mListGeneralData.Add(data);
		}
	}
}
