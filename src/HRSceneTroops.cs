/*
 * Scene type holding public fields for an id, an icon and a silver count, with no behaviour of its
 * own.
 */
using UnityEngine;

//**************************		HRSceneTroops		***********************
//军团副本的队伍界面

public class HRSceneTroops : GTScene {

	public int mDulipID;
	public int mIconID;
	public string mIconName;
	public int mSiverNum;
}
