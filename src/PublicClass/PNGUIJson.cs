/*
 * Parses plain-text atlas descriptions into border and sprite data for NGUI atlases, one record
 * per line with single-space-separated fields. LoadBorderData builds the name-to-border map that
 * LoadSpriteData then applies to sprites of the same name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PublicClass
{
	//**************************		PNGUIJson		***********************
	//图集文本: 边框 "sprite texture left bottom right top", 图块 "sprite x y width height"
	public static class PNGUIJson
	{
		public static Dictionary<string,Vector4> LoadBorderData(TextAsset text,out Dictionary<string,string> dicTexture)
		{
			Dictionary<string,Vector4> dicBorder=new Dictionary<string,Vector4>();
			dicTexture=new Dictionary<string,string>();
			foreach(string[] item in SplitLines(text,6)){
				// The key and value are both the texture name, so this map works as a set of the
				// texture names seen.
				dicTexture[item[1]]=item[1];
				// A sprite named on more than one line keeps the border of the last one.
				dicBorder[item[0]]=new Vector4(float.Parse(item[2]),float.Parse(item[3]),float.Parse(item[4]),float.Parse(item[5]));
			}
			return dicBorder;
		}

		public static void LoadSpriteData(UIAtlas atlas,TextAsset text,Dictionary<string,Vector4> borders)
		{
			foreach(string[] item in SplitLines(text,5)){
				UISpriteData data=new UISpriteData();
				data.name=item[0];
				data.x=int.Parse(item[1]);
				data.y=int.Parse(item[2]);
				data.width=int.Parse(item[3]);
				data.height=int.Parse(item[4]);
				Vector4 border;
				if(borders!=null&&borders.TryGetValue(data.name,out border)){
					// The Vector4 x, y, z and w hold left, bottom, right and top and are passed in
					// that order, with fractions truncated.
					data.SetBorder((int)border.x,(int)border.y,(int)border.z,(int)border.w);
				}
				atlas.spriteList.Add(data);
			}
		}

		public static void Load(BMFont font,string name,byte[] bytes)
		{
			Debug.Log(string.Format("PNGUIJson Load Font={0}/Bytes={1}",name,bytes==null?0:bytes.Length));
		}

		private static List<string[]> SplitLines(TextAsset text,int count)
		{
			List<string[]> list=new List<string[]>();
			if(text!=null){
				foreach(string line in text.text.Split('\n')){
					// Trim removes '\r'. Splitting on each single space makes empty fields where
					// spaces repeat, which shifts the columns. Lines with fewer fields than count,
					// blank lines among them, are skipped, and extra fields are ignored.
					string[] item=line.Trim().Split(' ');
					if(item.Length>=count){
						list.Add(item);
					}
				}
			}
			return list;
		}
	}
}
