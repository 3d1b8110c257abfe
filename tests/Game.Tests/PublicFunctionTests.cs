/*
 * Unit tests of helpers that need no server and no frames. PublicFunction's JSON decoders split a
 * reply into its st status object and its da data. Its dictionary readers return defaults for
 * missing keys. The tests also cover the request encoder, GameObject lookups by path, PNGUIJson
 * sprite loading from text assets, and the name check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// PublicFunction's reply decoders and dictionary readers, the request encoder, the path and component lookups; PNGUIJson.
public class PublicFunctionTests
{
	[Fact]
	public void FlatDecoderReturnsStatusAndData()
	{
		Dictionary<string, string> data;
		// The decoder returns st, whose cd is read by JudgeDataOk and whose dt by JudgeDataDetail;
		// da comes back through the out parameter.
		Dictionary<string, string> st = PublicFunction.DecodeJson("{\"st\":{\"cd\":\"0\",\"dt\":\"ok\"},\"da\":{\"a\":\"5\",\"b\":\"x\"}}", out data);
		Assert.Equal(0, PublicFunction.JudgeDataOk(st));
		Assert.Equal("ok", PublicFunction.JudgeDataDetail(st));
		Assert.Equal(5, PublicFunction.GetIntFromDic(data, "a"));
		Assert.Equal("x", PublicFunction.GetStringFromDic(data, "b"));
		// A missing key reads as -1 for an int and as null for a string.
		Assert.Equal(-1, PublicFunction.GetIntFromDic(data, "c"));
		Assert.Null(PublicFunction.GetStringFromDic(data, "c"));

		// A reply with no da gives an empty data dictionary, and a leading space before the object
		// makes the decoder return an empty status.
		PublicFunction.DecodeJson("{\"st\":{\"cd\":\"-1\",\"dt\":\"\"}}", out data);
		Assert.Empty(data);
		Assert.Empty(PublicFunction.DecodeJson(" {\"st\":{\"cd\":\"0\"}}", out data));
	}

	[Fact]
	public void RowDecoderReadsEveryObjectOfTheArray()
	{
		Dictionary<int, Dictionary<string, string>> rows;
		PublicFunction.DecodeJson("{\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":[{\"n\":\"a\",\"s\":\"1\"},{\"n\":\"b\",\"s\":\"2\"}]}", out rows);
		Assert.Equal(2, rows.Count);
		// Rows are keyed by their array index, so key 1 is the second object.
		Assert.Equal("b", rows[1]["n"]);
		PublicFunction.DecodeJson("{\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":[]}", out rows);
		Assert.Empty(rows);
	}

	[Fact]
	public void ThreeLevelDecoderKeepsScalarsObjectsAndLists()
	{
		Dictionary<string, Dictionary<string, Dictionary<string, string>>> data;
		PublicFunction.DecodeJson("{\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":{\"a\":\"7\",\"o\":{\"x\":\"1\"},\"l\":[{\"id\":\"3\"},{\"id\":\"4\"}],\"e\":[]}}", out data);
		Assert.Equal(7, PublicFunction.GetIntFromDic(data, "a"));
		// A nested object is kept as an inner dictionary. A list becomes a dictionary keyed by
		// index strings such as "1", and an empty list becomes an empty dictionary.
		Assert.Equal("1", PublicFunction.GetStringFromDic(data, "o", "x"));
		Assert.Equal(2, PublicFunction.GetDicFromDic(data, "l").Count);
		Assert.Equal("4", PublicFunction.GetDicFromDic(data, "l")["1"]["id"]);
		Assert.Empty(PublicFunction.GetDicFromDic(data, "e"));
	}

	[Fact]
	public void MergedDecoderPutsStatusBeforeData()
	{
		Dictionary<string, string> dic = PublicFunction.DecodeJson("{\"st\":{\"cd\":\"0\",\"dt\":\"\"},\"da\":{\"cd\":\"9\",\"a\":\"1\"}}");
		// On a clash the status key wins: cd reads 0 from st, not 9 from da.
		Assert.Equal("0", dic["cd"]);
		Assert.Equal("1", dic["a"]);
	}

	[Fact]
	public void RequestBodyIsFlatJsonWithRecodedValues()
	{
		Dictionary<string, string> dic = new Dictionary<string, string> { { "a", "1" }, { "b", null }, { "c", "x:y,{z}" } };
		// A null value becomes an empty string. In the values, a colon and a comma become their
		// full-width forms and braces are dropped, so the flat JSON stays well formed.
		Assert.Equal("{\"a\":\"1\",\"b\":\"\",\"c\":\"x：y，z\"}", PublicFunction.TransToJson(dic));
	}

	[Fact]
	public void LocalPathFindsInactiveNodesAndGivesNullForMissingOnes()
	{
		GameObject root = new GameObject("Root");
		GameObject child = new GameObject("A");
		child.transform.parent = root.transform;
		child.AddComponent<UILabel>();
		child.SetActive(false);
		// The lookup finds the label even though its child object is inactive.
		Assert.NotNull(root.GetComponentByLocalPath<UILabel>("A"));
		Assert.Null(root.GetComponentByLocalPath<UILabel>("B"));
		Assert.Equal(4, 9.StarConditions());
	}

	[Fact]
	public void ComponentsAllListsTheObjectsOwnComponentOnce()
	{
		GameObject root = new GameObject("Root");
		UILabel own = root.AddComponent<UILabel>();
		GameObject child = new GameObject("A");
		child.transform.parent = root.transform;
		UILabel childLabel = child.AddComponent<UILabel>();
		// The root's own label comes first and appears exactly once, whether or not the second
		// argument is passed.
		Assert.Equal(new[] { own, childLabel }, PublicFunction.GetComponentsAll<UILabel>(root));
		Assert.Equal(new[] { own, childLabel }, PublicFunction.GetComponentsAll<UILabel>(root, true));
	}

	[Fact]
	public void SpriteDataTakesTheBordersOfItsSprite()
	{
		Dictionary<string, string> textures;
		Dictionary<string, Vector4> borders = PublicClass.PNGUIJson.LoadBorderData(new TextAsset("btn tex 1 2 3 4\n", null), out textures);
		UIAtlas atlas = new GameObject("tex").AddComponent<UIAtlas>();
		PublicClass.PNGUIJson.LoadSpriteData(atlas, new TextAsset("btn 0 0 20 10\nicon 20 0 8 8\n", null), borders);
		UISpriteData btn = atlas.spriteList[0];
		// The four border numbers are applied in the order left, bottom, right, top.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { btn.borderLeft, btn.borderBottom, btn.borderRight, btn.borderTop });
		// A sprite with no border line keeps zero borders.
		Assert.Equal(0, atlas.spriteList[1].borderLeft);
	}

	[Fact]
	public void NameCheckTakesLettersDigitsAndChinese()
	{
		Assert.True(PublicFunction.IsNumAndEnChAndChineseCh("ab12中文"));
		// A space makes the check fail.
		Assert.False(PublicFunction.IsNumAndEnChAndChineseCh("a b"));
	}
}
