/*
 * A set of static helpers for a Unity client that uses NGUI widgets. They check and split strings,
 * size UI textures, look up components, format times, read typed values out of string maps,
 * destroy children and escape or unescape text. The largest part decodes server replies:
 * TransJsonToCode turns each nested object or array into a quoted string, with its inner braces,
 * quotes, colons and commas replaced by the marker characters À, Á, Â, Ã and Ä. LitJson can then
 * read the reply as a flat string-to-string map, and TransCodeToJson restores a nested value so it
 * can be parsed again. The DecodeJson overloads split a reply into its "st" part and its "da"
 * part, and JudgeDataOk and JudgeDataDetail then read the "cd" and "dt" fields.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// The class is static so that it can declare the extension methods GetComponentByLocalPath and
/// StarConditions.
/// </summary>
public static class PublicFunction /// 公共函数类
{
    #region 字符串验证

    /// <summary> 是否为Email格式验证 </summary>
    public static bool IsEmail(string input)
    {
        //正则表达式中的内容表示方法可以自己阅读一些资料
        string temp = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        Regex regex = new Regex(temp);
        return regex.IsMatch(input);
    }
    /// <summary> 数字和字母匹配 </summary>
    public static bool IsNumAndEnCh(string input)
    {
        //正则表达式中的内容表示方法可以自己阅读一些资料
        string temp = @"^[A-Za-z0-9]+$";
        // The pattern allows ASCII letters and digits only, at least one of them. An empty string,
        // spaces, underscores and non-ASCII letters all return false, so "ab12" passes and "ab 12"
        // fails.
        Regex regex = new Regex(temp);
        return regex.IsMatch(input);
    }
    /// <summary> 数字和字母和中文匹配 </summary>
    public static bool IsNumAndEnChAndChineseCh(string input)
    {
        //正则表达式中的内容表示方法可以自己阅读一些资料
        string temp = @"^[A-Za-z0-9一-龥]+$";
        // Adds the CJK range 一 to 龥 (U+4E00 to U+9FA5) to the ASCII letters and digits.
        // Punctuation, spaces and full-width symbols still fail.
        Regex regex = new Regex(temp);
        return regex.IsMatch(input);
    }

    #endregion

    #region 字符串转换

    /// <summary> base解码(转码) </summary>
    public static string DecodeBase64String(string str)
    {
        // FromBase64String throws FormatException on malformed input, and this method does not
        // catch it.
        byte[] outputb = Convert.FromBase64String(str);
        // The bytes are read with Encoding.Default, so the text you get back depends on the
        // default encoding of the platform it runs on.
        return Encoding.Default.GetString(outputb);
    }
    #endregion

    #region 字符串拆分

    /// <summary>
    /// Keeps every piece that Split returns, including empty ones: "a,,b" with ',' gives ["a", "",
    /// "b"].
    /// </summary>
    public static List<string> GetListStringBySplitString(string splitStr, char c)
    {
        List<string> listStr = new List<string>();
        // Without this guard, an empty string would split into a list holding one empty element.
        // Here null or empty input gives an empty list.
        if (!string.IsNullOrEmpty(splitStr))
        {
            string[] tempList = splitStr.Split(c);
            for (int i = 0, length = tempList.Length; i < length; i++)
            {
                listStr.Add(tempList[i]);
            }
        }
        return listStr;
    }
    /// <summary>
    /// Each piece is parsed with int.TryParse, which accepts surrounding whitespace and a sign. A
    /// piece that fails to parse, including an empty one, is logged and skipped, so "1,x,3" gives
    /// [1, 3] plus one warning.
    /// </summary>
    public static List<int> GetListIntBySplitString(string splitStr, char c)
    {
        List<int> listStr = new List<int>();
        if (!string.IsNullOrEmpty(splitStr))
        {
            string[] tempList = splitStr.Split(c);
            for (int i = 0, length = tempList.Length; i < length; i++)
            {
                int num = 0;
                if (int.TryParse(tempList[i], out num))
                {
                    listStr.Add(num);
                }
                else
                {
                    Debug.LogWarning(string.Format("string is not int format={0}/splitStr={1}/c={2}", tempList[i], splitStr, c));
                }
            }
        }
        else
        {
            // Null or empty input returns an empty list and logs a warning, unlike the string
            // version, which stays silent.
            Debug.LogWarning(string.Format("Null/splitStr={0}/c={1}", splitStr, c));
        }
        return listStr;
    }
    #endregion

    #region 数据修改

    /// <summary>
    /// If either the widget or the texture is null, nothing changes, so the widget keeps whatever
    /// texture it had.
    /// </summary>
    public static void SetTextureImageAndSize(UITexture uiTex, Texture tex, bool snap, Vector2 size)
    {
        if (uiTex != null && tex != null)
        {
            uiTex.mainTexture = tex;
            PublicFunction.SetTextureSize(uiTex, snap, size);
        }
    }

    /// <summary>
    /// When snap is true and the widget has a texture, the texture's pixel size replaces size.
    /// Otherwise size is cast to int, which truncates toward zero: (100.9, 50.2) becomes 100 x 50.
    /// </summary>
    public static void SetTextureSize(UITexture uiTex, bool snap, Vector2 size)
    {
        if (uiTex != null)
        {
            if (snap && uiTex.mainTexture != null)
            {
                size = new Vector2(uiTex.mainTexture.width, uiTex.mainTexture.height);
            }
            uiTex.width = (int)size.x;
            uiTex.height = (int)size.y;
        }
    }
    #endregion

    #region 控件操作

    /// <summary>
    /// 找到某物体下相应的子物体的某控件
    /// </summary>
    public static T GetComponentByLocalPath<T>(this GameObject go, string localPath) where T : Component
    {
        // This extension form always asks the three-argument overload to log when nothing is
        // found.
        return GetComponentByLocalPath<T>(go, localPath, true);
    }
    /// <summary>
    /// With a null go, the whole scene is searched through GameObject.Find, which only finds active
    /// objects. Otherwise FindChild looks under go for a relative path that may contain slashes. An
    /// object with no children is not searched at all. If the object is found but has no T, the
    /// null from GetComponent is returned without a log.
    /// </summary>
    public static T GetComponentByLocalPath<T>(GameObject go, string localPath, bool needWarming) where T : Component
    {
        GameObject goBj = null;

        if (go == null)
        {
            goBj = GameObject.Find(localPath);
        }
        else if (go.transform.childCount > 0)
        {
            Transform tran = go.transform.FindChild(localPath);
            if (tran != null)
            {
                goBj = tran.gameObject;
            }
        }

        if (goBj == null)
        {
            if (needWarming)
            {
                // needWarming controls this log line only; the null is returned either way.
                Debug.Log(string.Format("GetComponentByLocalPath Null={0}", localPath));
            }
            return null;
        }
        return goBj.GetComponent<T>();
    }

    /// <summary>
    /// 获取本身及其子物体的某种控件的列表
    /// </summary>
    public static List<T> GetComponentsAll<T>(GameObject go) where T : Component
    {
        // In Unity, GetComponentsInChildren includes the object itself. So the root's own T is
        // added first here and then skipped in the loop below, which keeps the root's component at
        // index 0 without adding it twice.
        List<T> list = new List<T>();
        if (go != null)
        {
            T c = go.GetComponent<T>();
            if (c != null)
            {
                list.Add(c);
            }
            
            // This overload uses the parameterless GetComponentsInChildren, so components on
            // inactive children are left out.
            T[] childs = go.GetComponentsInChildren<T>();
            if (childs != null)
            {
                for (int i = 0, length = childs.Length; i < length; i++)
                {
                    T ele = childs[i];
                    // Only the single component returned by GetComponent is filtered out. A second
                    // T on the root still comes through from the children array.
                    if (ele != c)
                    {
                        list.Add(ele);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获取本身及其子物体的某种控件的列表
    /// true:返回全部
    /// false:不返回非Actice的控件
    /// </summary>
    public static List<T> GetComponentsAll<T>(GameObject go, bool includeInactive) where T : Component
    {
        // Works like the overload above, but includeInactive is passed on to Unity. The root's own
        // T is added no matter whether the root is active.
        List<T> list = new List<T>();
        if (go != null)
        {
            T c = go.GetComponent<T>();
            if (c != null)
            {
                list.Add(c);
            }

            // When includeInactive is true, components on inactive children are also returned.
            T[] childs = go.GetComponentsInChildren<T>(includeInactive);
            if (childs != null)
            {
                for (int i = 0, length = childs.Length; i < length; i++)
                {
                    T ele = childs[i];
                    if (ele != c)
                    {
                        list.Add(ele);
                    }
                }
            }
        }
        return list;
    }

    #endregion

    /// <summary>
    /// 判断某个点是否在某两点范围之内
    /// </summary>
    public static bool JudgePointIfInScall(Vector3 pos, Vector2 posLeftDown, Vector2 posRightUp)
    {
        try
        {
            // Both bounds are inclusive and z is ignored. For example, (5, 5, 9) lies within (0,
            // 0)-(5, 10). If the corners are swapped so that left is greater than right, the test
            // can only pass where the bounds are equal.
            if (pos.x >= posLeftDown.x && pos.x <= posRightUp.x
                && pos.y >= posLeftDown.y && pos.y <= posRightUp.y)
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return false;
    }

    #region 时间转换 和 缩放调整

    /// <summary>
    /// 把秒数转换成 时:分:秒 格式
    /// </summary>
    public static string TransTimeSecondIntToString(int second)
    {
        StringBuilder sb = new StringBuilder();
        try
        {
            // For 3725 seconds: hour = 1, minute = (3725 % 3600) / 60 = 125 / 60 = 2, sec = 5, so
            // the result is "01:02:05". Hours do not wrap at 24, so 90000 gives "25:00:00".
            int hour = second / 3600;
            int minute = second % 3600 / 60;
            int sec = second % 60;
            AppendTimePart(sb, hour);
            sb.Append(":");
            AppendTimePart(sb, minute);
            sb.Append(":");
            AppendTimePart(sb, sec);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return sb.ToString();
    }

    /// <summary>
    /// 把秒数转换成 时:分:秒 格式
    /// </summary>
    public static string TransTimeSecondIntToString(long second)
    {
        StringBuilder sb = new StringBuilder();
        try
        {
            // Same arithmetic as the int overload, using long division, for second counts beyond
            // the int range.
            long hour = second / 3600L;
            long minute = second % 3600L / 60L;
            long sec = second % 60L;
            AppendTimePart(sb, hour);
            sb.Append(":");
            AppendTimePart(sb, minute);
            sb.Append(":");
            AppendTimePart(sb, sec);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Pads values below 10 with a leading zero; larger values are written unchanged, so 100 hours
    /// shows as "100". The int overload reaches this method through implicit widening to long.
    /// </summary>
    private static void AppendTimePart(StringBuilder sb, long value)
    {
        if (value < 10L)
        {
            sb.Append("0");
        }
        sb.Append(value.ToString());
    }

    /// <summary>
    /// 把 时:分:秒 格式转换成秒数
    /// </summary>
    public static int ConvertTimeToSecond(string time)
    {
        // The input must contain at least three parts separated by colons. Fewer parts throw
        // IndexOutOfRangeException, and a null string throws, neither of them caught. Parts after
        // the third are ignored.
        string[] timeList = time.Split(':');
        int hour = 0;
        int minute = 0;
        int second = 0;
        // A part that fails to parse counts as 0, so "01:xx:05" gives 3605.
        int.TryParse(timeList[0], out hour);
        int.TryParse(timeList[1], out minute);
        int.TryParse(timeList[2], out second);
        // The inverse of TransTimeSecondIntToString: "01:02:05" gives 3600 + 120 + 5 = 3725.
        return hour * 3600 + minute * 60 + second;
    }

    /// <summary>
    /// 等比缩小物体的缩放，使其不超过目标缩放
    /// </summary>
    public static void AutoFixTransformScallToTarget(Transform tran, Vector3 targertScall)
    {
        // The scale is only ever reduced, never enlarged. x and y shrink by the same rate and z is
        // left alone. The y check runs on the scale that the x step already reduced.
        try
        {
            Vector3 scale = tran.localScale;
            if (scale.x > targertScall.x)
            {
                // For scale (4, 6) and target (2, 2): the x rate is 0.5, giving (2, 3). Then y is
                // 3 > 2, so the rate is 2/3, giving (1.33, 2).
                float rate = targertScall.x / scale.x;
                scale = new Vector3(scale.x * rate, scale.y * rate, scale.z);
            }
            if (scale.y > targertScall.y)
            {
                float rate = targertScall.y / scale.y;
                scale = new Vector3(scale.x * rate, scale.y * rate, scale.z);
            }
            tran.localScale = scale;
        }
        catch (Exception e)
        {
            // A null transform lands here and is only logged, so the caller gets no result and no
            // exception.
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
    }

    #endregion

    #region 服务器数据压缩后的解压 和 解压后数据处理

    /// <summary>
    /// 把JSON特殊字符替换成中文字符或去掉
    /// </summary>
    public static string TransCodeEnToCn(string code)
    {
        // Swaps JSON structural characters for full-width look-alikes, so the value can sit inside
        // hand-built JSON (see TransToJson) without ending a string or object. Null input returns
        // null.
        if (code == null)
        {
            return null;
        }
        code = code.Replace("{", "｛");
        code = code.Replace("}", "｝");
        code = code.Replace("[", "【");
        code = code.Replace("]", "】");
        code = code.Replace("\"", "“");
        code = code.Replace(":", "：");
        code = code.Replace(",", "，");
        // '+' becomes a space, and '#' and '$' are removed outright rather than replaced.
        code = code.Replace("+", " ");
        code = code.Replace("#", string.Empty);
        code = code.Replace("$", string.Empty);
        code = code.Replace("/*", "*");
        code = code.Replace("*/", "*");
        return code;
    }

    /// <summary>
    /// 反序列化JSON字符串
    /// </summary>
    public static Dictionary<string, string> JsonDeserializeObject(string jsonString)
    {
        // If parsing throws, the error is logged and this empty dictionary is returned. Callers
        // therefore always get a map and can call ContainsKey without a null check. The other
        // decoders flatten nested values into strings first, so that each value reaches this call
        // as a string.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        try
        {
            dic = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(jsonString);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogWarning("jsonString=" + jsonString + "/" + e.Message);
        }
        return dic;
    }

    /// <summary>
    /// 获取服务器字符串格式
    /// </summary>
    public static Dictionary<string, string> DecodeJsonResult(string jsonString)
    {
        // Returns only "cd" and "dt" from the "st" object and drops every other key. If "st" is
        // missing, the map is empty, and JudgeDataOk then reports -1.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        jsonString = TransJsonToCode(jsonString);
        Dictionary<string, string> dicTemp = JsonDeserializeObject(jsonString);
        if (dicTemp.ContainsKey("st"))
        {
            // The "st" value arrives with marker characters in place of its braces, quotes, colons
            // and commas. TransCodeToJson restores them before the second parse.
            Dictionary<string, string> dicSummary = JsonDeserializeObject(TransCodeToJson(dicTemp["st"]));
            foreach (string key in dicSummary.Keys)
            {
                if (key == "cd" || key == "dt")
                {
                    if (!dic.ContainsKey(key))
                    {
                        dic.Add(key, dicSummary[key]);
                    }
                }
            }
        }
        return dic;
    }

    /// <summary>
    /// 解压后数据处理
    /// </summary>
    public static Dictionary<string, string> DecodeJson(string jsonString)
    {
        // Returns a flat map. When "da" is present, every top-level value is decoded and merged,
        // not only the value of "da", and the first occurrence of a key wins. When neither "da"
        // nor "st" is present, or an exception occurs, the top-level map is returned as it is.
        Dictionary<string, string> dicReturn = new Dictionary<string, string>();
        jsonString = TransJsonToCode(jsonString);
        Dictionary<string, string> dic = JsonDeserializeObject(jsonString);        
        try
        {
            if (dic.ContainsKey("da"))
            {
                foreach (string bstring in dic.Values)
                {
                    // The loop stops at the first value, in enumeration order, that is null, "[]"
                    // or "{}". Values after it are not merged.
                    if (bstring == null || bstring == "[]" || bstring == "{}")
                    {
                        break;
                    }
                    Dictionary<string, string> dicTemp = JsonDeserializeObject(TransCodeToJson(bstring));
                    foreach (string key in dicTemp.Keys)
                    {
                        if (!dicReturn.ContainsKey(key))
                        {
                            dicReturn.Add(key, dicTemp[key]);
                        }
                    }
                }
                return dicReturn;
            }
            else if (dic.ContainsKey("st"))
            {
                // There is no empty-value check on this branch. A value that is not an object,
                // such as a plain number, parses to an empty map through JsonDeserializeObject's
                // catch and adds nothing.
                foreach (string sstring in dic.Values)
                {
                    Dictionary<string, string> dicTemp = JsonDeserializeObject(TransCodeToJson(sstring));
                    foreach (string key in dicTemp.Keys)
                    {
                        if (!dicReturn.ContainsKey(key))
                        {
                            dicReturn.Add(key, dicTemp[key]);
                        }
                    }
                }
                return dicReturn;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return dic;
    }

    /// <summary>
    /// 解压后数据处理
    /// </summary>
    public static Dictionary<string, string> DecodeJson(string jsonString, out Dictionary<int, Dictionary<string, string>> dicData)
    {
        // The returned map is the "st" object parsed flat. The out parameter holds each element of
        // the "da" array parsed flat, keyed by its position 0, 1, 2 and so on. When "da" is
        // missing, dicData stays empty.
        Dictionary<string, string> dicReturn = new Dictionary<string, string>();
        dicData = new Dictionary<int, Dictionary<string, string>>();
        jsonString = TransJsonToCode(jsonString);
        Dictionary<string, string> dic = JsonDeserializeObject(jsonString);
        if (dic.ContainsKey("st"))
        {
            string stSring = dic["st"];
            stSring = TransCodeToJson(stSring);
            dicReturn = JsonDeserializeObject(stSring);
        }

        if (dic.ContainsKey("da"))
        {
            dicData = new Dictionary<int, Dictionary<string, string>>();
            string daSring = dic["da"];
            daSring = TransCodeToJson(daSring);
            // TransJsonToList cuts the restored array text into one string per {...} element
            // before each element is parsed.
            List<string> listJsonString = TransJsonToList(daSring);
            if (listJsonString.Count > 0)
            {
                for (int m = 0; m < listJsonString.Count; m++)
                {
                    string json = listJsonString[m];
                    Dictionary<string, string> dicPerson = JsonDeserializeObject(json);
                    if (!dicData.ContainsKey(m))
                    {
                        dicData.Add(m, dicPerson);
                    }
                }
            }
        }
        return dicReturn;
    }

    /// <summary>
    /// 解压后数据处理,da为单层数据
    /// </summary>
    public static Dictionary<string, string> DecodeJson(string jsonString, out Dictionary<string, string> dicData)
    {
        // For replies whose "da" is a single object and not an array. "st" and "da" are both
        // parsed into flat maps, and a missing key leaves the matching dictionary empty.
        Dictionary<string, string> dicReturn = new Dictionary<string, string>();
        dicData = new Dictionary<string, string>();
        jsonString = TransJsonToCode(jsonString);
        Dictionary<string, string> dic = JsonDeserializeObject(jsonString);
        if (dic.ContainsKey("st"))
        {
            dicReturn = JsonDeserializeObject(TransCodeToJson(dic["st"]));
        }
        if (dic.ContainsKey("da"))
        {
            dicData = JsonDeserializeObject(TransCodeToJson(dic["da"]));
        }
        return dicReturn;
    }

    /// <summary>
    /// 解压后数据处理
    /// 第一层：是多条数据，以第一个关键词为关键字保存
    /// 第二层：是单条数据，以第二个关键词取第一条数据为关键字保存
    /// 第三层：是单条数据下的各种数据以第三个关键字为关键字保存
    /// </summary>
    public static Dictionary<string, string> DecodeJson(string jsonString, out Dictionary<string, Dictionary<string, Dictionary<string, string>>> dicData)
    {
        // The returned map is "st" parsed flat. dicData is filled with three levels from "da":
        // first-level key, then second-level key, then a third-level map. Scalars and object
        // members are stored as a value that is also its own key, and arrays as numbered elements.
        Dictionary<string, string> dicReturn = new Dictionary<string, string>();
        Dictionary<string, string> dicTemp = new Dictionary<string, string>();
        dicData = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        string summaryStr = string.Empty;
        string detailStr = string.Empty;
        jsonString = TransJsonToCode(jsonString);
        dicTemp = JsonDeserializeObject(jsonString);

        if (dicTemp.ContainsKey("st"))
        {
            string stSring = dicTemp["st"];
            summaryStr = TransCodeToJson(stSring);
            dicReturn = JsonDeserializeObject(summaryStr);
        }

        if (dicTemp.ContainsKey("da"))
        {
            string daSring = dicTemp["da"];
            detailStr = TransCodeToJson(daSring);
            // The restored "da" text is a full object, so it goes through TransJsonToCode a second
            // time. That turns each of its own nested values into a marker-encoded string, so the
            // flat parse below can read them.
            detailStr = TransJsonToCode(detailStr);
            dicTemp.Clear();
            dicTemp = JsonDeserializeObject(detailStr);
            foreach (string firstKey in dicTemp.Keys)
            {
                string firstValue = TransCodeToJson(dicTemp[firstKey]);
                // The branch depends only on whether a '[' appears anywhere in the restored value.
                // A '[' inside a plain string value also takes the array branch.
                if (!firstValue.Contains("["))
                {
                    Dictionary<string, Dictionary<string, string>> dicSecond = new Dictionary<string, Dictionary<string, string>>();
                    Dictionary<string, string> dicThird = new Dictionary<string, string>();
                    if (firstValue.Contains("{"))
                    {
                        // Object case: {"a":{"x":"5"}} gives dicData["a"]["x"] = {"5":"5"}. The
                        // value is stored as its own key, which is how GetStringFromDic(dic, key1,
                        // key2) reads it back.
                        dicThird = JsonDeserializeObject(firstValue);
                        foreach (string key in dicThird.Keys)
                        {
                            string list = dicThird[key];
                            Dictionary<string, string> dicThirdInfo = new Dictionary<string, string>();
                            dicThirdInfo.Add(list, list);
                            dicSecond.Add(key, dicThirdInfo);
                        }
                        dicData.Add(firstKey, dicSecond);
                    }
                    else
                    {
                        // Scalar case: "lv":"3" gives dicData["lv"]["3"] = {"3":"3"}, so
                        // GetIntFromDic(dic, "lv") returns 3 from the first second-level key.
                        dicThird.Add(firstValue, firstValue);
                        dicSecond.Add(firstValue, dicThird);
                        dicData.Add(firstKey, dicSecond);
                    }
                }
                else
                {
                    Dictionary<string, Dictionary<string, string>> dicSecond = new Dictionary<string, Dictionary<string, string>>();
                    List<string> listTemp = TransJsonToList(firstValue);
                    // A value of 5 characters or fewer, such as "[]" or "[{}]", is treated as an
                    // empty array and leaves an empty second level. Otherwise each element object
                    // is stored under "0", "1" and so on.
                    if (firstValue.Length > 5 && listTemp.Count > 0)
                    {
                        for (int m = 0; m < listTemp.Count; m++)
                        {
                            string sTemp = listTemp[m];
                            Dictionary<string, string> dicThird = new Dictionary<string, string>();
                            dicThird = JsonDeserializeObject(sTemp);
                            dicSecond.Add(m.ToString(), dicThird);
                        }
                    }
                    dicData.Add(firstKey, dicSecond);
                }
            }
        }
        return dicReturn;
    }

    /// <summary>
    /// 解压后数据处理
    /// 1.处理json字符串 ,{,},[,],这几个字符换
    /// 2.dic字典库是一层结果的词典库，控件服务器发来的二层，字典库的值如果是空话就跳出循环
    /// </summary>
    public static string TransJsonToCode(string jsonString)
    {
        // pos counts nesting depth below the outer object. A '{' at index 0 and a '}' at the last
        // index are copied unchanged, so the outer object stays valid JSON. Moving from depth 0 to
        // 1 opens a quote before the marker, and returning to 0 closes it. For example,
        // {"st":{"cd":"0"}} becomes {"st":"ÀÂcdÂÃÂ0ÂÁ"}.
        StringBuilder sbString = new StringBuilder();
        int pos = 0;
        try
        {
            for (int i = 0; i < jsonString.Length; i++)
            {
                if (i != 0 && jsonString[i] == '{')
                {
                    // A nested '{' becomes À at every depth. Only the object that starts at depth
                    // 1 is wrapped in quotes, so deeper objects stay inside that one string.
                    pos++;
                    if (pos == 1)
                    {
                        sbString.Append("\"À");
                    }
                    else
                    {
                        sbString.Append("À");
                    }
                }
                else if (i != jsonString.Length - 1 && jsonString[i] == '}')
                {
                    pos--;
                    if (pos == 0)
                    {
                        sbString.Append("Á\"");
                    }
                    else
                    {
                        sbString.Append("Á");
                    }
                }
                else if (jsonString[i] == '[')
                {
                    // Brackets are kept as they are, but an array at depth 1 is wrapped in quotes:
                    // "da":[{"a":"1"}] becomes "da":"[ÀÂaÂÃÂ1ÂÁ]".
                    pos++;
                    if (pos == 1)
                    {
                        sbString.Append("\"[");
                    }
                    else
                    {
                        sbString.Append("[");
                    }
                }
                else if (jsonString[i] == ']')
                {
                    pos--;
                    if (pos == 0)
                    {
                        sbString.Append("]\"");
                    }
                    else
                    {
                        sbString.Append("]");
                    }
                }
                else if (pos > 0 && jsonString[i] == '"')
                {
                    // At depth 0, quotes, colons and commas are left alone, so the top-level keys
                    // and separators still parse as JSON.
                    sbString.Append("Â");
                }
                else if (pos > 0 && jsonString[i] == ':')
                {
                    sbString.Append("Ã");
                }
                else if (pos > 0 && jsonString[i] == ',')
                {
                    sbString.Append("Ä");
                }
                else
                {
                    sbString.Append(jsonString[i]);
                }
            }
        }
        catch (Exception e)
        {
            // A null input throws on Length and ends up here, so an empty string is returned.
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }

        return sbString.ToString();
    }

    /// <summary>
    /// 解压后数据处理,把特定码转换成JSON相关字符
    /// </summary>
    public static string TransCodeToJson(string codeString)
    {
        // The reverse of the marker mapping in TransJsonToCode. Brackets were never encoded, so
        // they pass through. Null input gives an empty string. "ÀÂcdÂÃÂ0ÂÁ" becomes {"cd":"0"}.
        StringBuilder sbString = new StringBuilder();
        if (codeString == null)
        {
            return sbString.ToString();
        }
        try
        {
            for (int i = 0; i < codeString.Length; i++)
            {
                if (codeString[i] == 'À')
                {
                    sbString.Append('{');
                }
                else if (codeString[i] == 'Á')
                {
                    sbString.Append('}');
                }
                else if (codeString[i] == 'Â')
                {
                    sbString.Append('"');
                }
                else if (codeString[i] == 'Ã')
                {
                    sbString.Append(':');
                }
                else if (codeString[i] == 'Ä')
                {
                    sbString.Append(',');
                }
                else
                {
                    sbString.Append(codeString[i]);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }

        return sbString.ToString();
    }

    /// <summary>
    /// 解压后数据处理,把数组转换成单个字符串数据
    /// </summary>
    public static List<string> TransJsonToList(string jsonString)
    {
        // Collects each {...} segment from the text, dropping everything between segments, such as
        // the brackets and commas. Depth is not tracked, so each element has to be a flat object:
        // [{"a":"1"},{"b":"2"}] gives two strings. A null input is caught and returns an empty
        // list.
        List<string> list = new List<string>();
        int pos = 0;
        StringBuilder sbString = new StringBuilder();
        try
        {
            for (int i = 0; i < jsonString.Length; i++)
            {
                if (jsonString[i] == '{')
                {
                    pos = 1;
                    sbString.Append(jsonString[i]);
                }
                else if (jsonString[i] == '}')
                {
                    pos = 0;
                    sbString.Append(jsonString[i]);
                    // A fresh StringBuilder is used after each '}', so every segment starts empty.
                    list.Add(sbString.ToString());
                    sbString = null;
                    sbString = new StringBuilder();
                }
                else if (pos == 1)
                {
                    sbString.Append(jsonString[i]);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return list;
    }

    #region 获取服务器数据并解析

    /// <summary>
    /// 判断数据是否正确
    /// cd:(0成功、-1失败)
    /// </summary>
    public static int JudgeDataOk(Dictionary<string, string> dic)
    {
        // Returns the parsed "cd". A null map, a missing key or a non-numeric value all give -1,
        // because a FormatException from int.Parse is caught here. So a server "-1" cannot be told
        // apart from a missing "cd".
        try
        {
            if (dic != null)
            {
                if (dic.ContainsKey("cd"))
                {
                    return int.Parse(dic["cd"]);
                }
            }
        }
        catch(Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return -1;
    }

    /// <summary>
    /// 判断数据的具体信息
    /// dt:(文本字符串详细描述)
    /// </summary>
    public static string JudgeDataDetail(Dictionary<string, string> dic)
    {
        // A missing "dt" or a null map gives an empty string, not null. A present "dt" whose value
        // is null is returned as null.
        try
        {
            if (dic != null)
            {
                if (dic.ContainsKey("dt"))
                {
                    return dic["dt"];
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return string.Empty;
    }

    /// <summary>
    /// 判断数据是否正确
    /// cd:(0成功)
    /// dt:(文本字符串详细描述)
    /// </summary>
    public static int JudgeDataResultAndDetail(Dictionary<string, string> dic, out string detail)
    {
        // Both paths assign detail before returning, as the out parameter requires. The catch puts
        // the exception text in detail and returns -1.
        try
        {
            detail = JudgeDataDetail(dic);
            return JudgeDataOk(dic);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
            detail = string.Format("Catch={0}", e.Message);
            return -1;
        }
    }

    #endregion

    #region 通过字典获取数据

    /// <summary>
    /// A missing key logs a warning and returns null. A key that is present with a null value also
    /// returns null, but without the warning.
    /// </summary>
    public static string GetStringFromDic(Dictionary<string, string> dic, string key)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key))
            {
                return dic[key];
            }

        }
        Debug.LogWarning(string.Format("GetStringFromDic：Key={0}/字典为空或者关键字不存在！", key));
        return null;
    }

    /// <summary>
    /// A present key holding null or "" gives 0, and a present but unparsable value also gives 0
    /// through TryParse. Only a null map or a missing key gives -1 with a warning, so a stored "-1"
    /// looks the same as a missing key.
    /// </summary>
    public static int GetIntFromDic(Dictionary<string, string> dic, string key)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key))
            {
                if (dic[key] == null || dic[key] == string.Empty)
                {
                    return 0;
                }
                int temp = 0;
                int.TryParse(dic[key], out temp);
                return temp;
            }

        }
        Debug.LogWarning(string.Format("GetIntFromDic：Key={0}/字典为空或者关键字不存在！", key));
        return -1;
    }

    /// <summary>
    /// Same rules as GetIntFromDic, with long parsing.
    /// </summary>
    public static long GetLongFromDic(Dictionary<string, string> dic, string key)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key))
            {
                if (dic[key] == null || dic[key] == string.Empty)
                {
                    return 0;
                }
                long temp = 0;
                long.TryParse(dic[key], out temp);
                return temp;
            }

        }
        Debug.LogWarning(string.Format("GetLongFromDic：Key={0}/字典为空或者关键字不存在！", key));
        return -1;
    }

    /// <summary>
    /// Same rules as GetIntFromDic. float.TryParse uses the current culture's number format.
    /// </summary>
    public static float GetFloatFromDic(Dictionary<string, string> dic, string key)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key))
            {
                if (dic[key] == null || dic[key] == string.Empty)
                {
                    return 0;
                }
                float temp = 0;
                float.TryParse(dic[key], out temp);
                return temp;
            }

        }
        Debug.LogWarning(string.Format("GetFloatFromDic：Key={0}/字典为空或者关键字不存在！", key));
        return -1;
    }


    /// <summary>
    /// Reads the three-level map from the matching DecodeJson overload. With key2 null, it returns
    /// the first second-level key. Otherwise it returns the first third-level key under
    /// [key1][key2], which in that layout is the stored value. An empty inner map falls through to
    /// the warning and returns null.
    /// </summary>
    public static string GetStringFromDic(Dictionary<string, Dictionary<string, Dictionary<string, string>>> dic, string key1, string key2)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key1))
            {
                Dictionary<string, Dictionary<string, string>> dicTemp = dic[key1];
                if (key2 == null)
                {
                    foreach (string key in dicTemp.Keys)
                    {
                        return key;
                    }
                }
                else if (dicTemp.ContainsKey(key2))
                {
                    Dictionary<string, string> dicSecond = dicTemp[key2];
                    foreach (string key in dicSecond.Keys)
                    {
                        return key;
                    }
                }
            }
        }
        Debug.LogWarning(string.Format("GetStringFromDic：Key1={0}/Key2={1}/字典为空或者关键字不存在！", key1, key2));
        return null;
    }
    /// <summary>
    /// int.Parse throws FormatException on a non-numeric key, and this method does not catch it. A
    /// missing key returns 0 with a warning. For an array value, a null key2 gives the first
    /// element index, 0.
    /// </summary>
    public static int GetIntFromDic(Dictionary<string, Dictionary<string, Dictionary<string, string>>> dic, string key1, string key2)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key1))
            {
                Dictionary<string, Dictionary<string, string>> dicTemp = dic[key1];
                if (key2 == null)
                {
                    foreach (string key in dicTemp.Keys)
                    {
                        return int.Parse(key);
                    }
                }
                else if (dicTemp.ContainsKey(key2))
                {
                    Dictionary<string, string> dicSecond = dicTemp[key2];
                    foreach (string key in dicSecond.Keys)
                    {
                        return int.Parse(key);
                    }
                }
            }
        }
        Debug.LogWarning(string.Format("GetIntFromDic：Key1={0}/Key2={1}/字典为空或者关键字不存在！", key1, key2));
        return 0;
    }
    /// <summary>
    /// Meant for scalars decoded as "lv":"3", which return 3.
    /// </summary>
    public static int GetIntFromDic(Dictionary<string, Dictionary<string, Dictionary<string, string>>> dic, string key)
    {
        return GetIntFromDic(dic, key, null);
    }
    /// <summary>
    /// Returns the whole second level under key, or null with a warning.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> GetDicFromDic(Dictionary<string, Dictionary<string, Dictionary<string, string>>> dic, string key)
    {
        if (dic != null)
        {
            if (dic.ContainsKey(key))
            {
                return dic[key];
            }
        }
        Debug.LogWarning(string.Format("GetDicFromDic：Key={0}/字典为空或者关键字不存在！", key));
        return null;
    }
    #endregion

    #region 字符串自动拆分 和 对象自动销毁

    /// <summary>
    /// 根据#号拆分获取数据
    /// </summary>
    public static string GetStringFromText(string text, int index)
    {
        // Splits on '#' by default: "a#b#c" at index 1 gives "b". An index out of range gives an
        // empty string. A null text throws.
        return GetStringFromText(text, index, '#');
    }
    public static string GetStringFromText(string text, int index, char split)
    {
        string s = string.Empty;
        string[] strList = text.Split(split);
        if (index >= 0 && index < strList.Length)
        {
            s = strList[index];
            return s;
        }
        return s;
    }

    /// <summary>
    /// 根据#号拆分获取数据Int
    /// </summary>
    public static int GetIntFromText(string text, int index)
    {
        // An out-of-range index and an unparsable piece both give 0: "3#x#5" at index 1 gives 0.
        return GetIntFromText(text, index, '#');
    }
    public static int GetIntFromText(string text, int index, char split)
    {
        string[] strList = text.Split(split);
        if (index >= 0 && index < strList.Length)
        {
            int temp = 0;
            int.TryParse(strList[index], out temp);
            return temp;
        }
        return 0;
    }

    /// <summary>
    /// 把目标体下面的所有子物体全部销毁
    /// </summary>
    public static void DestoryTargeAllChildren(GameObject targe)
    {
        // A null targe throws on .transform before this check is reached.
        Transform tran = targe.transform;
        if (tran == null)
        {
            Debug.LogWarning("DestoryTargeChildren / tran is Null !");
            return;
        }
        if (tran.childCount > 0)
        {
            // Destroy is deferred until the end of the frame, so childCount stays the same while
            // the loop runs and indexing by i reaches every child. The children are still in the
            // hierarchy, and still counted, until that frame ends.
            for (int i = 0; i < tran.childCount; i++)
            {
                GameObject.Destroy(tran.GetChild(i).gameObject);
            }
        }
    }
    public static void DestoryTargeAllChildren(GameObject targe, GameObject go)
    {
        Transform tran = targe.transform;
        if (tran == null)
        {
            Debug.LogWarning("DestoryTargeChildren / tran is Null !");
            return;
        }
        if (tran.childCount > 0)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                GameObject childGo = tran.GetChild(i).gameObject;
                // The child equal to go is kept and all its siblings are destroyed. A null go
                // matches no child.
                if (!childGo.Equals(go))
                {
                    GameObject.Destroy(childGo);
                }
            }
        }
    }

    /// <summary>
    /// 把目标体下面的所有子物体全部销毁
    /// </summary>
    public static void DestoryTargeAllChildren(GameObject targe, GameObject go, GameObject go2)
    {
        Transform tran = targe.transform;
        if (tran == null)
        {
            Debug.LogWarning("DestoryTargeChildren / tran is Null !");
            return;
        }
        if (tran.childCount > 0)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                GameObject childGo = tran.GetChild(i).gameObject;
                // Keeps up to two children; a null go or go2 matches no child.
                if (childGo != go && childGo != go2)
                {
                    GameObject.Destroy(childGo);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 根据名称找相应的子游戏物体
    /// </summary>
    public static GameObject FindChildByNameInTager(GameObject targe, string Name)
    {
        // Only direct children are searched, with no recursion. The first child whose name equals
        // Name exactly, case included, is returned.
        Transform tran = targe.transform;
        if (tran == null)
        {
            return null;
        }
        for (int i = 0; i < tran.childCount; i++)
        {
            if (tran.GetChild(i).name == Name)
            {
                return tran.GetChild(i).gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// 计算两个物体的相对距离
    /// </summary>
    public static Vector3 CountVector3FromObj1ToObj2(GameObject obj1, GameObject obj2)
    {
        // Returns obj2's world position expressed in the local space of obj1's parent. It gets
        // this by briefly moving obj1 onto obj2, reading obj1's localPosition, and then putting
        // the saved localPosition back. If either object is null, it returns Vector3.zero.
        if (obj2 != null && obj1 != null)
        {
            Vector3 v1 = obj1.transform.localPosition;
            obj1.transform.position = obj2.transform.position;
            Vector3 v2 = obj1.transform.localPosition;
            // Restoring from the saved localPosition puts obj1 back exactly where it was before
            // the call returns.
            obj1.transform.localPosition = v1;
            return v2;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 拼接一个带有颜色的字符串
    /// </summary>
    public static string SetLabelColor(string colorFront, string label, string colorBehind)
    {
        // Plain concatenation with no validation. The front and back strings are expected to be
        // markup such as NGUI color tags, for example "[ff0000]" and "[-]".
        StringBuilder sb = new StringBuilder(colorFront);
        sb.Append(label);
        sb.Append(colorBehind);
        return sb.ToString();
    }


    /// <summary>
    /// 返回星级1 - 4
    /// </summary>
    public static int StarConditions(this int star)
    {
        // An extension on int that clamps to the range 1 to 4: 0 gives 1, 7 gives 4 and 3 stays 3.
        if (star < 1)
        {
            star = 1;
        }
        else if (star > 4)
        {
            star = 4;
        }
        return star;
    }

    /// <summary>
    /// 游戏物体是否位于拉条的 x=0/左右  y=1/上下 裁剪区域内
    /// </summary>
    public static bool GameObjectIsInCropArea(GameObject obj , Vector2 size ,UIPanel panel , int direction)
    {
        // In NGUI, baseClipRegion holds the centre in x and y and the size in z and w. The
        // object's box is worked out from its localPosition and the given size, centred on that
        // position.
        Vector2 panelPos = new Vector2(panel.baseClipRegion.x, panel.baseClipRegion.y);
        Vector2 panelSize = new Vector2(panel.baseClipRegion.z, panel.baseClipRegion.w);

        /// 物体右上左下 点的坐标
        Vector2 rightUp = new Vector2(obj.transform.localPosition.x + size.x / 2, obj.transform.localPosition.y + size.y / 2);
        Vector2 leftDown = new Vector2(obj.transform.localPosition.x - size.x / 2, obj.transform.localPosition.y - size.y / 2);

        /// 裁剪区右上左下 点的坐标
        float panelRight = panelPos.x + panelSize.x / 2;
        float panelLeft = panelPos.x - panelSize.x / 2;
        float panelUp = panelPos.y + panelSize.y / 2;
        float panelDown = panelPos.y - panelSize.y / 2;

        // The panel and object corners are all passed through the same main-camera
        // ScreenToWorldPoint call. Vector2 widens to Vector3 with z = 0, and the result is
        // narrowed back to Vector2.
        Vector2 panelRightUp = HRSceneManager.GetInstance().GetMainCamera().ScreenToWorldPoint(new Vector2(panelRight, panelUp));
        Vector2 panelLeftDown = HRSceneManager.GetInstance().GetMainCamera().ScreenToWorldPoint(new Vector2(panelLeft, panelDown));

        Vector2 objRightUp = HRSceneManager.GetInstance().GetMainCamera().ScreenToWorldPoint(rightUp);
        Vector2 objleftDown = HRSceneManager.GetInstance().GetMainCamera().ScreenToWorldPoint(leftDown);

        /// 用于处理上下滑动的物体
        if (panelRightUp.y < objRightUp.y ||
            panelLeftDown.y > objleftDown.y)
        {
            // Sticking out above or below causes a false result only when direction is 0.
            if (direction == 0)
            {
                return false;
            }
        }
        /// 用于处理左右滑动的物体
        if (panelRightUp.x < objRightUp.x ||
            panelLeftDown.x > objleftDown.x)
        {
            // Sticking out to the left or right causes a false result only when direction is 1.
            // Any other direction value always returns true.
            if (direction == 1)
            {
                return false;
            }
        }
        return true;

    }

    /// <summary>
    /// 计算过去的日期（如 2017-3-28 10:51:05）距今天的天数
    /// </summary>
    public static int DaysBetween(string stringPastDate)
    {
        DateTime PastDate;
        // If parsing fails, PastDate is DateTime.MinValue, so the result is a very large day
        // count. Parsing follows the current culture.
        DateTime.TryParse(stringPastDate, out PastDate);

        // The current side is built without a time of day, so it stands for midnight today. A past
        // time of 10:51 two calendar days ago therefore gives 1 day, not 2.
        string nowString = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day.ToString();

        DateTime NowDate;
        DateTime.TryParse(nowString, out NowDate);


        TimeSpan ComparedValue = NowDate - PastDate;

        // TimeSpan.Days truncates toward zero, so a past moment later today gives 0 or a negative
        // count.
        return ComparedValue.Days;
    }
    /// <summary>
    /// 输入物体所有子物体的 UIsprite  UILabel  UITexture  UIPanel   功能
    /// 到新物体的所有子物体的 UIsprite  UILabel  UITexture  UIPanel   功能上
    /// </summary>
    public static GameObject CopyComponent(GameObject incomplete, GameObject complete)
    {
        // Pairs the transforms of both hierarchies by their index in GetComponentsInChildren(true)
        // order, root first and inactive children included. So the two trees must have the same
        // shape, and complete must have at least as many transforms. Settings are copied from
        // complete into incomplete, and incomplete is returned.
        Transform[] tempTran = incomplete.GetComponentsInChildren<Transform>(true);
        Transform[] thisTran = complete.GetComponentsInChildren<Transform>(true);

        for (int i = 0, length = tempTran.Length; i < length; i++)
        {

            CopyComponentObj(tempTran[i].gameObject, thisTran[i].gameObject);
        }
        return incomplete;
    }
    /// <summary>
    /// Adds a UISprite or UILabel to incomplete for each kind that complete has, then copies the
    /// settings across. Both are added when complete has both. The null checks skip copying when
    /// AddComponent returns null.
    /// </summary>
    private static void CopyComponentObj(GameObject incomplete, GameObject complete)
    {

        UISprite thisSprite = null;
        UILabel thisLabel;

        UILabel temp = complete.GetComponent<UILabel>();
        UISprite tempSprite = complete.GetComponent<UISprite>();
        

       
        if (tempSprite != null)
        {
            thisSprite = incomplete.gameObject.AddComponent<UISprite>();
            if (thisSprite != null)
            {
                thisSprite.atlas = tempSprite.atlas;
                thisSprite.type = tempSprite.type;
                thisSprite.flip = tempSprite.flip;
                thisSprite.spriteName = tempSprite.spriteName;
                thisSprite.centerType = tempSprite.centerType;
                thisSprite.slicedFilled = tempSprite.slicedFilled;
                thisSprite.pivot = tempSprite.pivot;
                thisSprite.depth = tempSprite.depth;
                thisSprite.color = tempSprite.color;
                /// 之前控件有的就不能初始化，防止控件错乱
                thisSprite.width = tempSprite.width;
                thisSprite.height = tempSprite.height;
            }
        }
        if (temp != null)
        {
            thisLabel = incomplete.gameObject.AddComponent<UILabel>();
            if (thisLabel != null)
            {
                thisLabel.trueTypeFont = temp.trueTypeFont;
                thisLabel.bitmapFont = temp.bitmapFont;
                thisLabel.fontSize = temp.fontSize;
                thisLabel.material = temp.material;
                thisLabel.text = temp.text;
                thisLabel.overflowMethod = temp.overflowMethod;
                thisLabel.alignment = temp.alignment;
                thisLabel.keepCrispWhenShrunk = temp.keepCrispWhenShrunk;
                thisLabel.applyGradient = temp.applyGradient;
                thisLabel.gradientTop = temp.gradientTop;
                thisLabel.gradientBottom = temp.gradientBottom;
                thisLabel.effectStyle = temp.effectStyle;
                thisLabel.effectColor = temp.effectColor;
                thisLabel.effectDistance = temp.effectDistance;
                thisLabel.spacingX = temp.spacingX;
                thisLabel.spacingY = temp.spacingY;
                thisLabel.maxLineCount = temp.maxLineCount;
                thisLabel.color = temp.color;
                thisLabel.pivot = temp.pivot;
                thisLabel.depth = temp.depth;
                thisLabel.width = temp.width;
                thisLabel.height = temp.height;
            }
        }
    }

    /// <summary>
    /// 计算两个时间的间隔描述（最多显示7天）
    /// </summary>
    public static string DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        // ts is DateTime2 - DateTime1, so DateTime2 is the later time. For example, 1 day 5 hours
        // gives "1" plus the day suffix, 10 days is capped at "7", 3 hours 20 minutes gives "3"
        // plus the hour suffix, and 30 seconds gives "0" plus the minute suffix.
        string dateDiff = null;
        TimeSpan ts = DateTime2 - DateTime1;
        if (ts.Days >= 1)
        {
            if (ts.Days <= 7)
            {
                dateDiff = ts.Days.ToString() + PLocalization.Localize("UIMailDateDay");
            }
            else
            {
                dateDiff = "7" + PLocalization.Localize("UIMailDateDay");
            }
        }
        else if (ts.Hours >= 1)
        {
            dateDiff = ts.Hours.ToString() + PLocalization.Localize("UIMailDateHou");
        }
        else
        {
            dateDiff = ts.Minutes.ToString() + PLocalization.Localize("UIMailDateMin");
        }
        return dateDiff;
    }

    #endregion

    #region 编码转换 和 百分号问题 和 字典类型转换

    /// <summary>
    /// 将Unicode编码转换为系统的UTF-8编码
    /// </summary>
    /// <param name="unicodeString">Unicode字符串</param>
    /// <returns>System.Uri.EscapeUriString(unicodeString)</returns>
    public static string ConvertToUrlCode(string unicodeString)
    {
        // EscapeUriString percent-encodes spaces and non-ASCII characters as UTF-8 bytes, but
        // leaves URI-reserved characters such as ?, &, = and / untouched. It suits a whole URL but
        // not a single query value.
        return System.Uri.EscapeUriString(unicodeString);
    }
    /// <summary>
    /// 将Unicode编码转换为系统的UTF-8编码
    /// </summary>
    public static string ConvertToUrlEnCode(string unicodeString)
    {
        return WWW.EscapeURL(unicodeString);
    } 
    public static string RemoveXmlValueSpecialCharacters(string xmlValue)
    {
        // Only these three entities are converted; others, such as &amp; or &lt;, stay as they
        // are.
        var replaceString = xmlValue.Replace("&nbsp;", " ");
        replaceString = replaceString.Replace("&brvbar;", "|");
        replaceString = replaceString.Replace("&gt;", ">");
        return replaceString;
    }
    public static string DealReplaceJsonSpace(string content)
    {
        // Turns every '+' into a space, then puts '+' back into any date-time stamp that matches
        // four digits, two, two, optional whitespace, then hh:mm:ss. That way the space between
        // the date and the time comes out as '+', while other '+' signs stay spaces.
        string trimcontent = content.Trim().Replace("+", " ");
        Regex reg = new Regex("\\d{4}[-](\\d{2})[-]\\d{2}\\s*\\d{2}[:]\\d{2}[:]\\d{2}", RegexOptions.IgnoreCase);
        // Any whitespace in a matched stamp other than a plain space, such as a tab, is kept as it
        // is.
        return reg.Replace(trimcontent, OutPutMatch);
    }
    /// <summary>
    /// Used as the MatchEvaluator for the regex above; it only swaps the spaces in the matched
    /// text.
    /// </summary>
    public static string OutPutMatch(Match match)
    {
        string str = match.Value;
        str = str.Replace(" ", "+");
        return str;
    }

    #region 编码

    /// <summary>
    /// Unicode编码转换为中文
    /// </summary>
    /// <param name="unicodeString">Unicode编码(\u005C\u0075005C\u0075....)</param>
    /// <returns>返回中文</returns>
    public static string ConvertToChinese(string unicodeString)
    {
        if (string.IsNullOrEmpty(unicodeString))
        {
            return string.Empty;
        }
        string chineseString = unicodeString;
        try
        {
            //RegexOptions.IgnoreCase（忽略大小写）
            Regex regex = new Regex(@"\\u[0123456789abcdef]{4}", RegexOptions.IgnoreCase);
            MatchCollection matches = regex.Matches(unicodeString);
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];
                // String.Replace swaps every occurrence at once, so a repeated escape is handled
                // on its first match and later identical matches change nothing.
                chineseString = chineseString.Replace(match.Value, ConverUnicodeStringToChar(match.Value).ToString());
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return chineseString;
    }

    private static char ConverUnicodeStringToChar(string str)
    {
        char c = '\0';
        try
        {
            //指示字符串中的所有字符都表示一个十六进制数字
            c = (char)int.Parse(str.Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return c;
    }

    /// <summary>
    /// 将UTF-8的中文转化为gb2312编码
    /// </summary>
    /// <param name="str">UTF-8的中文</param>
    /// <returns>gb2312编码的中文</returns>
    public static string UTF8ToGB2312(string str)
    {
        // Walks the string and turns each %XX escape into one character whose code is that byte,
        // using Uri.HexUnescape, which also moves i forward. No multi-byte decoding is done. Null
        // input gives an empty string, and any exception gives null.
        try
        {
            if (str == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            int len = str.Length;
            int i = 0;
            while (i != len)
            {
                if (System.Uri.IsHexEncoding(str, i))
                {
                    sb.Append(System.Uri.HexUnescape(str, ref i));
                }
                else
                {
                    sb.Append(str[i++]);
                }
            }
            // '+' becomes a space after unescaping, so an escaped %2B also ends up as a space.
            return sb.ToString().Replace("+", " ");
        }
        catch
        {
            return null;
        }
    }

    #endregion

    #region 数据类型转换

    /// <summary>
    /// Joins the items with commas, without brackets or quoting: ["a", "b"] gives "a,b". A null
    /// list is caught and gives an empty string.
    /// </summary>
    public static string TransListToJson(List<string> list)
    {
        StringBuilder sbString = new StringBuilder();
        try
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sbString.Append(",");
                }
                sbString.Append(list[i]);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return sbString.ToString();
    }

    /// <summary>
    /// 将字典类型转换成string格式
    /// </summary>
    public static string TransToJson(Dictionary<string, string> dic)
    {
        // Builds a flat JSON object with every value written as a string. Braces are removed from
        // values, and TransCodeEnToCn makes quotes, colons, commas and brackets full-width, so
        // {"k":"a:b"} is written as {"k":"a：b"}. A null value becomes "". Keys are written without
        // escaping. A null dictionary is caught and logged.
        StringBuilder sbString = new StringBuilder("{");
        try
        {
            int pos = 0;
            foreach (string key in dic.Keys)
            {
                if (pos > 0)
                {
                    sbString.Append(",");
                }
                string str = dic[key];
                if (str == null)
                {
                    //生成Json结构
                    str = string.Empty;
                }
                else
                {
                    //消除特殊字符
                    str = str.Replace("{", string.Empty);
                    str = str.Replace("}", string.Empty);
                    str = TransCodeEnToCn(str);
                }

                //生成Json结构
                sbString.Append("\"");
                sbString.Append(key);
                sbString.Append("\":\"");
                sbString.Append(str);
                sbString.Append("\"");
                pos++;
            }
            //生成Json结构
            sbString.Append("}");
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Catch={0}", e.Message));
        }
        return sbString.ToString();
    }
    #endregion

    #endregion
}
