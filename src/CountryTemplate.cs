/*
 * Holds a fixed table of 76 country rows and serves lookups over it. Each row has a key such as
 * "country_001", a Chinese and an English name, an icon name and an integer score. Lis, Tem and
 * Dic all share one static dictionary, msData. Dic fills it on its first call behind the msIsInit
 * flag, and both Lis and Tem call Dic before reading, so callers need no separate setup step. Tem
 * joins its arguments with ":" and looks up one exact key, returning null on a miss. Lis appends
 * ":" after every argument and returns each row whose key plus ":" starts with that prefix.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Each instance is one row of the table. In the shown code, rows are created only inside Dic.
/// Lookups hand out the stored object itself, so changing a field of a returned row changes what
/// every later Lis, Tem or Dic caller sees.
/// </summary>
public class CountryTemplate
{
    /// <summary>
    /// Lookup key for the row. Dic stores each row in msData under exactly this string, so the
    /// field and the dictionary key agree for every built-in row. Every built-in value is
    /// "country_" followed by three digits and contains no ":", so each key is a single segment for
    /// Lis and Tem.
    /// </summary>
    public string key;
    
    /// <summary>
    /// 中文名字
    /// </summary>
    public string Chinesename;
    
    /// <summary>
    /// 英文名字
    /// </summary>
    public string Englishname;
    
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;
    
    /// <summary>
    /// 分数
    /// </summary>
    public int Score;
    

    /// <summary>
    /// Returns every row whose key matches the arguments as whole leading ":"-separated segments.
    /// Lis("country_001") builds "country_001:" and matches only that row. Lis("country") builds
    /// "country:" and matches none of the 76 rows, because no key has "country" as a whole segment;
    /// the underscore after it is not a separator.
    /// </summary>
    public static List<CountryTemplate> Lis(params object[] keys)
    {
        // Fills the table before scanning it. Without this call, a Lis made before any Dic or Tem
        // call would scan an empty dictionary and return an empty list.
        Dic();
        // Prefix built from the arguments. With no arguments it stays empty, StartsWith with an
        // empty string is true for every key, and Lis() returns all 76 rows.
        string lKey = string.Empty;
        foreach (object k in keys)
        {
            // Every argument, the last one included, gets a trailing ":". A null argument throws
            // NullReferenceException here from ToString. An argument whose text already contains
            // ":" just adds segments, so Lis("a:b") and Lis("a", "b") both build "a:b:".
            lKey += k.ToString() + ":";
        }
        // A new list is made on each call, so callers may add to or remove from it without
        // touching msData. The rows inside it are still the shared instances.
        List<CountryTemplate> lList = new List<CountryTemplate>();
        // Scans every entry on each call. Results come out in the dictionary's enumeration order,
        // which this method does not sort by key or by Score.
        foreach (var kvp in msData)
        {
	        // Adding ":" to the stored key is what lets a full key match its own prefix:
	        // "country_001" + ":" starts with "country_001:". It also makes "country_00" fail to
	        // match, since "country_00:" is not a prefix of "country_001:". This StartsWith
	        // overload compares using the current culture's rules, not ordinal ones.
	        if ((kvp.Key.ToString() + ":").StartsWith(lKey))
	        {
		        lList.Add(kvp.Value);
	        }
        }
        // Returns an empty list, never null, when nothing matches.
        return lList;
    }

    /// <summary>
    /// Shared store for all rows, keyed by each row's key field with the default case-sensitive
    /// ordinal string comparer. Dic returns this same instance, so entries a caller adds or removes
    /// through Dic's result also change what Lis and Tem return later.
    /// </summary>
    protected static Dictionary<string, CountryTemplate> msData = new Dictionary<string, CountryTemplate>();
    /// <summary>
    /// Raised by the first Dic call and never cleared in the shown code. Once it is true, Dic skips
    /// the fill, so the rows are built only on that first call.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Fills msData on first use and returns the shared dictionary on every call, so callers can
    /// reach the whole table or use it only to force the fill.
    /// </summary>
    static public Dictionary<string, CountryTemplate> Dic()
    {
        // Every call after the first skips the whole block below and goes straight to the return.
        if (!msIsInit)
        {
            // The flag is set before any row is added. Dictionary.Add throws ArgumentException on
            // a repeated key, so every key in the block below must be unique. If an Add did throw,
            // the flag would already be true, and later calls would return the part-filled
            // dictionary without trying the fill again.
            msIsInit = true;
            // One local is reused for all rows. Each block assigns a fresh instance before setting
            // its fields, so no two dictionary entries share an object. A block that skipped the
            // "new" would overwrite the previous row's fields.
            CountryTemplate lCountryTemplate;
// Rows go in key order from country_001 to country_076. Score never rises from one row to the
// next, starting at 4067 here, so insertion order is also non-increasing Score order.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_001";
            lCountryTemplate.Chinesename = "美国";
            lCountryTemplate.Englishname = "America";
            lCountryTemplate.Icon = "flag19";
            lCountryTemplate.Score = 4067;
            // Stored under its own key field, so Tem("country_001") and Lis("country_001") both
            // find this row.
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_002";
            lCountryTemplate.Chinesename = "中国";
            lCountryTemplate.Englishname = "China";
            lCountryTemplate.Icon = "flag01";
            lCountryTemplate.Score = 3898;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_003";
            lCountryTemplate.Chinesename = "英国";
            lCountryTemplate.Englishname = "United Kingdom";
            lCountryTemplate.Icon = "flag31";
            lCountryTemplate.Score = 3627;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// The first three rows fall by 169, 271 and 203. From this row through country_013, each Score is
// exactly 220 below the previous one: 3424, 3204, 2984 and so on down to 1444.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_004";
            lCountryTemplate.Chinesename = "俄罗斯";
            lCountryTemplate.Englishname = "Russia";
            lCountryTemplate.Icon = "flag35";
            lCountryTemplate.Score = 3424;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_005";
            lCountryTemplate.Chinesename = "日本";
            lCountryTemplate.Englishname = "Japan";
            lCountryTemplate.Icon = "flag02";
            lCountryTemplate.Score = 3204;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_006";
            lCountryTemplate.Chinesename = "加拿大";
            lCountryTemplate.Englishname = "Canada";
            lCountryTemplate.Icon = "flag20";
            lCountryTemplate.Score = 2984;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_007";
            lCountryTemplate.Chinesename = "意大利";
            lCountryTemplate.Englishname = "Italy";
            lCountryTemplate.Icon = "flag40";
            lCountryTemplate.Score = 2764;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_008";
            lCountryTemplate.Chinesename = "荷兰";
            lCountryTemplate.Englishname = "Netherlands";
            lCountryTemplate.Icon = "flag38";
            lCountryTemplate.Score = 2544;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_009";
            lCountryTemplate.Chinesename = "罗马尼亚";
            lCountryTemplate.Englishname = "Romania";
            lCountryTemplate.Icon = "flag34";
            lCountryTemplate.Score = 2324;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_010";
            lCountryTemplate.Chinesename = "瑞士";
            lCountryTemplate.Englishname = "Switzerland";
            lCountryTemplate.Icon = "flag46";
            lCountryTemplate.Score = 2104;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_011";
            lCountryTemplate.Chinesename = "德国";
            lCountryTemplate.Englishname = "Germany";
            lCountryTemplate.Icon = "flag36";
            lCountryTemplate.Score = 1884;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_012";
            lCountryTemplate.Chinesename = "巴西";
            lCountryTemplate.Englishname = "Brazil";
            lCountryTemplate.Icon = "flag23";
            lCountryTemplate.Score = 1664;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_013";
            lCountryTemplate.Chinesename = "巴基斯坦";
            lCountryTemplate.Englishname = "Pakistan";
            lCountryTemplate.Icon = "flag09";
            lCountryTemplate.Score = 1444;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// From country_014 the step shrinks to 30: 1321, 1291, 1261, and so on to 871 at country_029,
// fifteen rows later.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_014";
            lCountryTemplate.Chinesename = "印度";
            lCountryTemplate.Englishname = "India";
            lCountryTemplate.Icon = "flag07";
            lCountryTemplate.Score = 1321;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_015";
            lCountryTemplate.Chinesename = "新加坡";
            lCountryTemplate.Englishname = "Singapore";
            lCountryTemplate.Icon = "flag14";
            lCountryTemplate.Score = 1291;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_016";
            lCountryTemplate.Chinesename = "韩国";
            lCountryTemplate.Englishname = "South Korea";
            lCountryTemplate.Icon = "flag03";
            lCountryTemplate.Score = 1261;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_017";
            lCountryTemplate.Chinesename = "哈萨克斯坦";
            lCountryTemplate.Englishname = "Kazakhstan";
            lCountryTemplate.Icon = "flag04";
            lCountryTemplate.Score = 1231;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_018";
            lCountryTemplate.Chinesename = "乌兹别克斯坦";
            lCountryTemplate.Englishname = "Uzbekistan";
            lCountryTemplate.Icon = "flag05";
            lCountryTemplate.Score = 1201;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_019";
            lCountryTemplate.Chinesename = "斐济";
            lCountryTemplate.Englishname = "Fiji";
            lCountryTemplate.Icon = "flag06";
            lCountryTemplate.Score = 1171;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_020";
            lCountryTemplate.Chinesename = "土耳其";
            lCountryTemplate.Englishname = "Turkey";
            lCountryTemplate.Icon = "flag08";
            lCountryTemplate.Score = 1141;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_021";
            lCountryTemplate.Chinesename = "不丹";
            lCountryTemplate.Englishname = "Bhutan";
            lCountryTemplate.Icon = "flag10";
            lCountryTemplate.Score = 1111;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_022";
            lCountryTemplate.Chinesename = "菲律宾";
            lCountryTemplate.Englishname = "Philippines";
            lCountryTemplate.Icon = "flag11";
            lCountryTemplate.Score = 1081;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_023";
            lCountryTemplate.Chinesename = "马来西亚";
            lCountryTemplate.Englishname = "Malaysia";
            lCountryTemplate.Icon = "flag12";
            lCountryTemplate.Score = 1051;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_024";
            lCountryTemplate.Chinesename = "尼泊尔";
            lCountryTemplate.Englishname = "Nepal";
            lCountryTemplate.Icon = "flag13";
            lCountryTemplate.Score = 1021;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_025";
            lCountryTemplate.Chinesename = "印度尼西亚";
            lCountryTemplate.Englishname = "Indonesia";
            lCountryTemplate.Icon = "flag15";
            lCountryTemplate.Score = 991;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_026";
            lCountryTemplate.Chinesename = "泰国";
            lCountryTemplate.Englishname = "Thailand";
            lCountryTemplate.Icon = "flag16";
            lCountryTemplate.Score = 961;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_027";
            lCountryTemplate.Chinesename = "越南";
            lCountryTemplate.Englishname = "Vietnam";
            lCountryTemplate.Icon = "flag17";
            lCountryTemplate.Score = 931;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_028";
            lCountryTemplate.Chinesename = "蒙古";
            lCountryTemplate.Englishname = "Mongolia";
            lCountryTemplate.Icon = "flag18";
            lCountryTemplate.Score = 901;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_029";
            lCountryTemplate.Chinesename = "哥伦比亚";
            lCountryTemplate.Englishname = "Colombia";
            lCountryTemplate.Icon = "flag21";
            lCountryTemplate.Score = 871;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// From this row the Score gaps are irregular: 847, 834, 786, 755 and onward. The values keep
// falling or staying level down to the last row.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_030";
            lCountryTemplate.Chinesename = "阿根廷";
            lCountryTemplate.Englishname = "Argentina";
            lCountryTemplate.Icon = "flag22";
            lCountryTemplate.Score = 847;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_031";
            lCountryTemplate.Chinesename = "委内瑞拉";
            lCountryTemplate.Englishname = "Venezuela";
            lCountryTemplate.Icon = "flag24";
            lCountryTemplate.Score = 834;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_032";
            lCountryTemplate.Chinesename = "古巴";
            lCountryTemplate.Englishname = "Cuba";
            lCountryTemplate.Icon = "flag25";
            lCountryTemplate.Score = 786;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_033";
            lCountryTemplate.Chinesename = "墨西哥";
            lCountryTemplate.Englishname = "Mexico";
            lCountryTemplate.Icon = "flag26";
            lCountryTemplate.Score = 755;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_034";
            lCountryTemplate.Chinesename = "巴哈马";
            lCountryTemplate.Englishname = "Bahamas";
            lCountryTemplate.Icon = "flag27";
            lCountryTemplate.Score = 740;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_035";
            lCountryTemplate.Chinesename = "乌拉圭";
            lCountryTemplate.Englishname = "Uruguay";
            lCountryTemplate.Icon = "flag28";
            lCountryTemplate.Score = 710;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_036";
            lCountryTemplate.Chinesename = "智利";
            lCountryTemplate.Englishname = "Chile";
            lCountryTemplate.Icon = "flag29";
            lCountryTemplate.Score = 689;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_037";
            lCountryTemplate.Chinesename = "秘鲁";
            lCountryTemplate.Englishname = "Peru";
            lCountryTemplate.Icon = "flag30";
            lCountryTemplate.Score = 671;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_038";
            lCountryTemplate.Chinesename = "以色列";
            lCountryTemplate.Englishname = "Israel";
            lCountryTemplate.Icon = "flag32";
            lCountryTemplate.Score = 634;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_039";
            lCountryTemplate.Chinesename = "捷克";
            lCountryTemplate.Englishname = "Czech Republic";
            lCountryTemplate.Icon = "flag33";
            lCountryTemplate.Score = 632;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_040";
            lCountryTemplate.Chinesename = "法国";
            lCountryTemplate.Englishname = "France";
            lCountryTemplate.Icon = "flag37";
            lCountryTemplate.Score = 610;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_041";
            lCountryTemplate.Chinesename = "比利时";
            lCountryTemplate.Englishname = "Belgium";
            lCountryTemplate.Icon = "flag39";
            lCountryTemplate.Score = 582;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_042";
            lCountryTemplate.Chinesename = "西班牙";
            lCountryTemplate.Englishname = "Spain";
            lCountryTemplate.Icon = "flag41";
            lCountryTemplate.Score = 542;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_043";
            lCountryTemplate.Chinesename = "白俄罗斯";
            lCountryTemplate.Englishname = "Belarus";
            lCountryTemplate.Icon = "flag42";
            lCountryTemplate.Score = 538;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_044";
            lCountryTemplate.Chinesename = "冰岛";
            lCountryTemplate.Englishname = "Iceland";
            lCountryTemplate.Icon = "flag43";
            lCountryTemplate.Score = 525;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_045";
            lCountryTemplate.Chinesename = "波兰";
            lCountryTemplate.Englishname = "Poland";
            lCountryTemplate.Icon = "flag44";
            lCountryTemplate.Score = 491;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_046";
            lCountryTemplate.Chinesename = "丹麦";
            lCountryTemplate.Englishname = "Denmark";
            lCountryTemplate.Icon = "flag45";
            lCountryTemplate.Score = 476;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// From this row to country_076, the icon number matches the key number; for example country_047
// uses flag47. Earlier rows use the remaining numbers from flag01 to flag46 in no key-based order,
// and no two of the 76 rows share an icon.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_047";
            lCountryTemplate.Chinesename = "立陶宛";
            lCountryTemplate.Englishname = "Lithuania";
            lCountryTemplate.Icon = "flag47";
            lCountryTemplate.Score = 435;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_048";
            lCountryTemplate.Chinesename = "匈牙利";
            lCountryTemplate.Englishname = "Hungary";
            lCountryTemplate.Icon = "flag48";
            lCountryTemplate.Score = 434;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_049";
            lCountryTemplate.Chinesename = "芬兰";
            lCountryTemplate.Englishname = "Finland";
            lCountryTemplate.Icon = "flag49";
            lCountryTemplate.Score = 401;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_050";
            lCountryTemplate.Chinesename = "爱尔兰";
            lCountryTemplate.Englishname = "Ireland";
            lCountryTemplate.Icon = "flag50";
            lCountryTemplate.Score = 379;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_051";
            lCountryTemplate.Chinesename = "安道尔";
            lCountryTemplate.Englishname = "Andorra";
            lCountryTemplate.Icon = "flag51";
            lCountryTemplate.Score = 358;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_052";
            lCountryTemplate.Chinesename = "斯洛伐克";
            lCountryTemplate.Englishname = "Slovakia";
            lCountryTemplate.Icon = "flag52";
            lCountryTemplate.Score = 355;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_053";
            lCountryTemplate.Chinesename = "克罗地亚";
            lCountryTemplate.Englishname = "Croatia";
            lCountryTemplate.Icon = "flag53";
            lCountryTemplate.Score = 343;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_054";
            lCountryTemplate.Chinesename = "奥地利";
            lCountryTemplate.Englishname = "Austria";
            lCountryTemplate.Icon = "flag54";
            lCountryTemplate.Score = 323;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_055";
            lCountryTemplate.Chinesename = "保加利亚";
            lCountryTemplate.Englishname = "Bulgaria";
            lCountryTemplate.Icon = "flag55";
            lCountryTemplate.Score = 300;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_056";
            lCountryTemplate.Chinesename = "澳大利亚";
            lCountryTemplate.Englishname = "Australia";
            lCountryTemplate.Icon = "flag56";
            lCountryTemplate.Score = 271;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_057";
            lCountryTemplate.Chinesename = "新西兰";
            lCountryTemplate.Englishname = "New Zealand";
            lCountryTemplate.Icon = "flag57";
            lCountryTemplate.Score = 235;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_058";
            lCountryTemplate.Chinesename = "牙买加";
            lCountryTemplate.Englishname = "Jamaica";
            lCountryTemplate.Icon = "flag58";
            lCountryTemplate.Score = 224;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_059";
            lCountryTemplate.Chinesename = "埃塞俄比亚";
            lCountryTemplate.Englishname = "Ethiopia";
            lCountryTemplate.Icon = "flag59";
            lCountryTemplate.Score = 205;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_060";
            lCountryTemplate.Chinesename = "肯尼亚";
            lCountryTemplate.Englishname = "Kenya";
            lCountryTemplate.Icon = "flag60";
            lCountryTemplate.Score = 200;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// country_061 and country_062 both score 199, and country_063 to country_067 all score 198. A
// ranking by Score alone cannot tell these rows apart.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_061";
            lCountryTemplate.Chinesename = "南非";
            lCountryTemplate.Englishname = "South Africa";
            lCountryTemplate.Icon = "flag61";
            lCountryTemplate.Score = 199;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_062";
            lCountryTemplate.Chinesename = "埃及";
            lCountryTemplate.Englishname = "Egypt";
            lCountryTemplate.Icon = "flag62";
            lCountryTemplate.Score = 199;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_063";
            lCountryTemplate.Chinesename = "刚果共和国";
            lCountryTemplate.Englishname = "Congo";
            lCountryTemplate.Icon = "flag63";
            lCountryTemplate.Score = 198;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_064";
            lCountryTemplate.Chinesename = "阿塞拜疆";
            lCountryTemplate.Englishname = "Azerbaijan";
            lCountryTemplate.Icon = "flag64";
            lCountryTemplate.Score = 198;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_065";
            lCountryTemplate.Chinesename = "玻利维亚";
            lCountryTemplate.Englishname = "Bolivia";
            lCountryTemplate.Icon = "flag65";
            lCountryTemplate.Score = 198;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_066";
            lCountryTemplate.Chinesename = "吉布提";
            lCountryTemplate.Englishname = "Djibouti";
            lCountryTemplate.Icon = "flag66";
            lCountryTemplate.Score = 198;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_067";
            lCountryTemplate.Chinesename = "加纳";
            lCountryTemplate.Englishname = "Ghana";
            lCountryTemplate.Icon = "flag67";
            lCountryTemplate.Score = 198;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_068";
            lCountryTemplate.Chinesename = "厄瓜多尔";
            lCountryTemplate.Englishname = "Ecuador";
            lCountryTemplate.Icon = "flag68";
            lCountryTemplate.Score = 196;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_069";
            lCountryTemplate.Chinesename = "亚美尼亚";
            lCountryTemplate.Englishname = "Armenia";
            lCountryTemplate.Icon = "flag69";
            lCountryTemplate.Score = 195;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_070";
            lCountryTemplate.Chinesename = "阿尔及利亚";
            lCountryTemplate.Englishname = "Algeria";
            lCountryTemplate.Icon = "flag70";
            lCountryTemplate.Score = 195;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

// country_069 and country_070 share 195, country_071 to country_074 share 189, and the last two
// rows share 188, the lowest Score in the table.
lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_071";
            lCountryTemplate.Chinesename = "圭亚那";
            lCountryTemplate.Englishname = "Guiana";
            lCountryTemplate.Icon = "flag71";
            lCountryTemplate.Score = 189;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_072";
            lCountryTemplate.Chinesename = "喀麦隆";
            lCountryTemplate.Englishname = "Cameroon";
            lCountryTemplate.Icon = "flag72";
            lCountryTemplate.Score = 189;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_073";
            lCountryTemplate.Chinesename = "洪都拉斯";
            lCountryTemplate.Englishname = "Honduras";
            lCountryTemplate.Icon = "flag73";
            lCountryTemplate.Score = 189;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_074";
            lCountryTemplate.Chinesename = "几内亚";
            lCountryTemplate.Englishname = "Guinea";
            lCountryTemplate.Icon = "flag74";
            lCountryTemplate.Score = 189;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_075";
            lCountryTemplate.Chinesename = "海地";
            lCountryTemplate.Englishname = "Haiti";
            lCountryTemplate.Icon = "flag75";
            lCountryTemplate.Score = 188;
            msData.Add(lCountryTemplate.key, lCountryTemplate);

lCountryTemplate = new CountryTemplate();
            lCountryTemplate.key = "country_076";
            lCountryTemplate.Chinesename = "萨尔瓦多";
            lCountryTemplate.Englishname = "El Salvador";
            lCountryTemplate.Icon = "flag76";
            lCountryTemplate.Score = 188;
            msData.Add(lCountryTemplate.key, lCountryTemplate);
        }
        // Returned on every call, whether or not this call did the fill. The caller gets the live
        // shared dictionary, not a copy.
        return msData;
    }


    /// <summary>
    /// Returns the one row whose key equals the arguments joined by ":", or null when there is
    /// none. Unlike Lis, there is no trailing ":" and no prefix test. Tem("country_005") looks up
    /// "country_005" and returns the Japan row, while Tem("country_05") and Tem("Country_005")
    /// return null because the lookup is exact and case-sensitive.
    /// </summary>
    static public CountryTemplate Tem(params object[] keys)
    {
        // Same first-use fill as in Lis, needed because Tem may be the first call made on the
        // class.
        Dic();
        // The first argument is read directly, so Tem() with no arguments throws
        // IndexOutOfRangeException, and a null first argument throws NullReferenceException.
        StringBuilder lStringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Separators go only between arguments, so Tem("a", "b") builds "a:b". No country
                // key contains ":", so any call with two or more arguments misses every built-in
                // row.
                lStringBuilder.Append(":").Append(keys[i].ToString());
            }
        }
        CountryTemplate lReturnValue;
        // TryGetValue turns a missing key into the null return below, instead of the
        // KeyNotFoundException the indexer would throw.
        if(msData.TryGetValue(lStringBuilder.ToString(), out lReturnValue))
        {
            return lReturnValue;
        }
        // A miss is reported only by null, so callers must check for it before using fields.
        return null;
    }
}
