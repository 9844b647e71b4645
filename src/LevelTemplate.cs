/*
 * Holds a fixed table of thirty LevelTemplate entries, keyed "1" to "30", each with an exp value
 * that rises with the key from 18 to 3970. Dic fills the static msData dictionary on first use and
 * returns it. Lis and Tem each call Dic first, so either can be the first call. Tem joins its keys
 * with colons for one exact lookup, while Lis matches whole colon-separated prefixes and returns
 * every hit.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
public class LevelTemplate
{
	// 字典key
	public System.String key;
	// 时间
	public System.Single exp;
	// 字典表数据缓冲
	protected static Dictionary<string, LevelTemplate> msData = new Dictionary<string, LevelTemplate>();
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	// 根据key部分序列查询组合key,并返回所有匹配的配置
	public static List<LevelTemplate> Lis(params System.Object[] keys)
	{
		// 初始化标记
		Dic();
		// 组合key
		string key = string.Empty;
		// Every key part, including the last, is followed by a colon, so keys (1) becomes "1:".
		// Passing no keys leaves key empty, which matches every entry.
		foreach (System.Object k in keys)
		{
			key += k.ToString() + ":";
		}
		// 返回
		List<LevelTemplate> lis = new List<LevelTemplate>();
		foreach (KeyValuePair<string, LevelTemplate> pair in msData)
		{
			// Appending a colon to the stored key makes the test work by whole segments: for "1:",
			// entry "1" matches as "1:", but "10" does not, because "10:" does not start with
			// "1:".
			if ((pair.Key.ToString() + ":").StartsWith(key))
			{
				lis.Add(pair.Value);
			}
		}
		// Order follows the dictionary's enumeration; no match gives an empty list, never null.
		return lis;
	}
	// 获取字典-----
	public static Dictionary<string, LevelTemplate> Dic()
	{
		// 如果没有初始化过
		if (!msIsInit)
		{
			// 初始化标记
			msIsInit = true;
			// 数据信息
			LevelTemplate t;
			// [1]
			t = new LevelTemplate();
			// msIsInit is set before any row is added, so this block runs at most once; a repeated
			// key here would make Dictionary.Add throw.
			t.key = "1";
			t.exp = 18;
			msData.Add(t.key, t);
			// [2]
			t = new LevelTemplate();
			t.key = "2";
			t.exp = 58;
			msData.Add(t.key, t);
			// [3]
			t = new LevelTemplate();
			t.key = "3";
			t.exp = 115;
			msData.Add(t.key, t);
			// [4]
			t = new LevelTemplate();
			t.key = "4";
			t.exp = 180;
			msData.Add(t.key, t);
			// [5]
			t = new LevelTemplate();
			t.key = "5";
			t.exp = 265;
			msData.Add(t.key, t);
			// [6]
			t = new LevelTemplate();
			t.key = "6";
			t.exp = 360;
			msData.Add(t.key, t);
			// [7]
			t = new LevelTemplate();
			t.key = "7";
			t.exp = 460;
			msData.Add(t.key, t);
			// [8]
			t = new LevelTemplate();
			t.key = "8";
			t.exp = 571;
			msData.Add(t.key, t);
			// [9]
			t = new LevelTemplate();
			t.key = "9";
			t.exp = 684;
			msData.Add(t.key, t);
			// [10]
			t = new LevelTemplate();
			t.key = "10";
			t.exp = 807;
			msData.Add(t.key, t);
			// [11]
			t = new LevelTemplate();
			t.key = "11";
			t.exp = 930;
			msData.Add(t.key, t);
			// [12]
			t = new LevelTemplate();
			t.key = "12";
			t.exp = 1063;
			msData.Add(t.key, t);
			// [13]
			t = new LevelTemplate();
			t.key = "13";
			t.exp = 1201;
			msData.Add(t.key, t);
			// [14]
			t = new LevelTemplate();
			t.key = "14";
			t.exp = 1338;
			msData.Add(t.key, t);
			// [15]
			t = new LevelTemplate();
			t.key = "15";
			t.exp = 1490;
			msData.Add(t.key, t);
			// [16]
			t = new LevelTemplate();
			t.key = "16";
			t.exp = 1637;
			msData.Add(t.key, t);
			// [17]
			t = new LevelTemplate();
			t.key = "17";
			t.exp = 1784;
			msData.Add(t.key, t);
			// [18]
			t = new LevelTemplate();
			t.key = "18";
			t.exp = 1937;
			msData.Add(t.key, t);
			// [19]
			t = new LevelTemplate();
			t.key = "19";
			t.exp = 2101;
			msData.Add(t.key, t);
			// [20]
			t = new LevelTemplate();
			t.key = "20";
			t.exp = 2264;
			msData.Add(t.key, t);
			// [21]
			t = new LevelTemplate();
			t.key = "21";
			t.exp = 2423;
			msData.Add(t.key, t);
			// [22]
			t = new LevelTemplate();
			t.key = "22";
			t.exp = 2575;
			msData.Add(t.key, t);
			// [23]
			t = new LevelTemplate();
			t.key = "23";
			t.exp = 2746;
			msData.Add(t.key, t);
			// [24]
			t = new LevelTemplate();
			t.key = "24";
			t.exp = 2904;
			msData.Add(t.key, t);
			// [25]
			t = new LevelTemplate();
			t.key = "25";
			t.exp = 3068;
			msData.Add(t.key, t);
			// [26]
			t = new LevelTemplate();
			t.key = "26";
			t.exp = 3229;
			msData.Add(t.key, t);
			// [27]
			t = new LevelTemplate();
			t.key = "27";
			t.exp = 3409;
			msData.Add(t.key, t);
			// [28]
			t = new LevelTemplate();
			t.key = "28";
			t.exp = 3601;
			msData.Add(t.key, t);
			// [29]
			t = new LevelTemplate();
			t.key = "29";
			t.exp = 3798;
			msData.Add(t.key, t);
			// [30]
			t = new LevelTemplate();
			t.key = "30";
			t.exp = 3970;
			msData.Add(t.key, t);
			
		}
		// Returns the live dictionary itself, so changes made by callers are seen by later Lis and
		// Tem calls.
		return msData;
	}
	// 根据key查询一个配置
	public static LevelTemplate Tem(params System.Object[] keys)
	{
		Dic();
		// Requires at least one non-null key; Tem(3) looks up "3" and gets exp 115, while any key
		// outside 1 to 30 returns null.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		LevelTemplate tem;
		if (msData.TryGetValue(builder.ToString(), out tem))
			return tem;
		return null;
	}


}
