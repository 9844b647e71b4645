/*
 * Builds and serves a static lookup table of sound settings, each keyed by a colon-joined string
 * such as "P001:004" and holding one or more clip names, two mutex links, a delay, a loop flag and
 * a volume. Dic fills the shared msData dictionary once, on its first call, from the hard-coded
 * entries, and from then on returns that same dictionary every time. Tem joins its arguments with
 * ':' and does an exact lookup, returning null on a miss. Lis joins its arguments the same way and
 * returns every entry whose key begins with that group of segments. Both lookups call Dic first,
 * so a caller never has to initialise the table before using either of them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// //声音文件数据 ，自动生成，请勿修改
/// </summary>
public class SoundTemplate
{
	/// <summary>
	/// 类型:编号
	/// </summary>
	public string key;

	/// <summary>
	/// 声音文件互斥（播放当前音频文件时，如果指定的音频文件正在播放将不会播放该音频文件）
	/// </summary>
	public string MutexSoundID;

	/// <summary>
	/// 播放音频时停止的音频.
	/// </summary>
	public string MutexAndStopSoundID;

	/// <summary>
	/// 声音文件名
	///             除bgm之外的音频均可同时播放
	/// </summary>
	public string Name;

	/// <summary>
	/// 声音播放延时
	/// </summary>
	public float Delay;

	/// <summary>
	/// 音效播放时是否循环
	/// </summary>
	public bool IsLoop;

	/// <summary>
	/// 音频播放的Volume
	/// </summary>
	public float Volume;

	/// <summary>
	/// Shared by every caller for the life of the process. Keys are the colon-joined strings added
	/// in Dic, and each value is the single SoundTemplate instance made for that key. Tem and Lis
	/// hand out these same references, so a field changed on a returned object is what any later
	/// lookup of that key will see.
	/// </summary>
	protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
	/// <summary>
	/// Guards the one-time fill in Dic. It starts false, and Dic sets it to true before adding any
	/// entry. This class never sets it back, so the table is built at most once per process.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// 不包含key 多个key之间采用“:”来相连接
	/// </summary>
	/// <returns>The list.</returns>
	public static List<SoundTemplate> Lis(params object[] keys)
	{
		// Loads the table on first use. Without this call, a Lis made before any Tem or Dic would
		// scan an empty dictionary and return an empty list.
		Dic();
		// The prefix starts empty. Calling Lis with no arguments therefore leaves it empty, every
		// key matches, and the whole table comes back.
		string key = string.Empty;
		// Each argument is turned into text and followed by ':'. Lis("P001", 4) builds "P001:4:",
		// because numbers are not zero-padded, and that prefix matches no "P001:004" key. A null
		// argument throws NullReferenceException from ToString.
		foreach (var i in keys)
		{
			key += i.ToString() + ":";
		}
		List<SoundTemplate> data = new List<SoundTemplate>();
		// Every call scans the full table. The order of the result follows the dictionary's
		// enumeration, and Dictionary<TKey,TValue> does not promise that this is insertion order.
		foreach (var i in msData)
		{
			// Adding ':' to the key as well makes the match stop only at segment boundaries. With
			// prefix "P001:004:", the key "P001:004" becomes "P001:004:" and matches, while
			// "P001:004_1" becomes "P001:004_1:" and does not. A prefix of "P00:" matches no
			// "P001:..." key. The single-argument StartsWith used here compares
			// culture-sensitively.
			if ((i.Key.ToString() + ":").StartsWith(key))
			{
				// The list itself is new on every call, but its elements are the same instances
				// held in msData.
				data.Add(i.Value);
			}
		}
		// When nothing matches, the result is an empty list, never null.
		return data;
	}

	/// <summary>
	/// Returns the shared msData itself, not a copy. A caller that adds or removes entries through
	/// it changes what Lis and Tem see afterwards.
	/// </summary>
	public static Dictionary<string, SoundTemplate> Dic()
	{
		// First-call check. Every later call skips straight to the return and costs only this
		// test.
		if (!msIsInit)
		{ 
			// The flag is raised before any Add. Dictionary.Add throws ArgumentException on a
			// repeated key. If that happened partway through, later calls would not retry the fill
			// and would return only the entries added before the throw. Each key below therefore
			// has to be unique.
			msIsInit = true;
			// One variable is reused for every entry. Each block assigns a fresh instance to it
			// before setting fields, so every key ends up owning its own object. Setting fields
			// without first creating a new instance would overwrite the entry already stored under
			// the previous key, since the dictionary holds a reference to it.
			SoundTemplate SoundTemaplte;

			//Key使用[标签:编号]来作为，命名按照音频所在文件夹+编号的规则来命名
			//bgm设置IsLoop为true
			//p014_page是 eboolk翻动的音效
				
			#region BGM标签
			SoundTemaplte = new SoundTemplate();
			// Keys are a group and a number joined by ':'. The group part is what Lis matches, so
			// Lis("BGM") returns exactly the three BGM entries, and each of them sets IsLoop to
			// true.
			SoundTemaplte.key = "BGM:001";
			// string.Empty here means no mutex link. Both mutex fields stay empty in most entries
			// below; an entry sets a key only where it needs one.
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p000_bgm";
			// Every entry in this table uses Delay 0 and Volume 1f. The fields are held per entry,
			// so one sound's timing or level can be changed here without affecting any other key.
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			// Add is used rather than the indexer, so a repeated key throws instead of silently
			// replacing an earlier entry.
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "BGM:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "bgm_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "BGM:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// Name holds four clip names joined by ':'. This class never splits Name, so the value
			// stays one string, and whatever reads it must handle the list form. The colons inside
			// Name play no part in Lis or Tem, which look only at keys.
			SoundTemaplte.Name = "p001_bgm_01:p001_bgm_02:p001_bgm_03:p001_bgm_04";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

			#region 共通
			// Lis("Common") also picks up Common:015 and Common:024, which are added much further
			// down in the voice region. Matching is by key, not by where an entry is added in this
			// method.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_click";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_clickback";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// The same clip, common_clickprop, is named again by P007:001 and P009:001. Each of
			// those keys gets its own SoundTemplate, so changing the settings of one entry leaves
			// the others untouched.
			SoundTemaplte.Name = "common_clickprop";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_prodown";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_prodown2";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_count";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_unlock";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_fly";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:009";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_shot";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:010";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_increase";
			SoundTemaplte.Delay = 0;
			// This is the only Common entry in the table that loops; every other Common key sets
			// IsLoop to false.
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:011";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_pop";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:012";
			// MutexSoundID points at the entry's own key. The same pattern appears in Common:025,
			// P002:003, P003:002, P003:004, P005:001 and P009:002 to P009:006_1. Going by the
			// field's own description, this stops a second start of the sound while the same sound
			// is still playing.
			SoundTemaplte.MutexSoundID = "Common:012";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_atmo";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:013";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_flyin";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:14";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_014";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// Common:015 and Common:024 are added further down, and this table has no Common:016
			// to Common:023. Tem("Common", "020") therefore returns null.
			SoundTemaplte.key = "Common:025";
			SoundTemaplte.MutexSoundID = "Common:025";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_025";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:026";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_026";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:027";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_027";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:028";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_028";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:029";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_029";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:030";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_030";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:031";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_031";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:032";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_032";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:033";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "common_033";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

			#region P001

			// P001 keys are spread over this region and the voice region below, which runs from
			// P001:004 to P001:038. Lis("P001") gathers all of them into one list no matter which
			// region added them.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// Three clip names share one Name, joined by ':' as in BGM:003. The entry's other
			// settings apply to the whole string.
			SoundTemaplte.Name = "p001_cheer_01:p001_cheer_02:p001_cheer_03";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_002_1:p001_002_2";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_award";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// The _1 suffix keeps this key apart from P001:004, which is added later with a
			// different clip. Tem("P001", "004") finds only the later entry. Lis("P001", "004")
			// also returns only that one, because "P001:004_1:" does not start with "P001:004:".
			// This entry is reachable only by its full key.
			SoundTemaplte.key = "P001:004_1";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

			#region P002
			// P002 runs from 001 to 008, plus P002:007_1. The plain P002:007 is added later in the
			// voice region.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_putmistake";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_essence";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:003";
			SoundTemaplte.MutexSoundID = "P002:003";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_smear";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_crack";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_put";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p002_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// As with P001:004_1, this suffixed key coexists with a plain P002:007 added further
			// down. Lis("P002", "007") returns only the plain one.
			SoundTemaplte.key = "P002:007_1";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// The clip name does not follow the key's group. Only the key is used for lookup, so
			// any clip can sit under any group.
			SoundTemaplte.Name = "spa_010";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "spa_011";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

			#region P003
			// In P003, the looping entries P003:001 and P003:003 have no mutex link, while
			// P003:002 and P003:004 do not loop and point their mutex at themselves. P003:005 is
			// added later.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P003:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p003_sprinkler";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P003:002";
			SoundTemaplte.MutexSoundID = "P003:002";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p003_shampoo";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P003:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p003_drier";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P003:004";
			SoundTemaplte.MutexSoundID = "P003:004";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p003_comb";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P005
			// P005 has three keys: these two, plus P005:003 in the voice region.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P005:001";
			SoundTemaplte.MutexSoundID = "P005:001";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p005_draw";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P005:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p005_pickup";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P006
			// P006:001 to P006:005 are here. P006:009 is in the voice region and P006:006 to
			// P006:008 are in the Title region, so Lis("P006") collects entries from three places.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p006_warn";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p006_right";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p006_wrong";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p006_star";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p006_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P007
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// This entry reuses the Common:003 clip under a P007 key, so a P007 page can ask for
			// it through its own group.
			SoundTemaplte.Name = "common_clickprop";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// The clip p002_006 is also named by P002:006. The two keys hold separate objects with
			// identical settings.
			SoundTemaplte.Name = "p002_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// P007:003 and P007:004 both name clip p007_003 with the same settings. Apart from the
			// key field, the two entries are alike.
			SoundTemaplte.Name = "p007_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p007_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:005";
			SoundTemaplte.MutexSoundID = " ";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p007_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P009
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// Another reuse of common_clickprop, this time under the P009 group.
			SoundTemaplte.Name = "common_clickprop";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:002";
			SoundTemaplte.MutexSoundID = "P009:002";
			SoundTemaplte.MutexAndStopSoundID = " ";
			// This is the only P009 entry that loops, and its Name lists two clips joined by ':'.
			SoundTemaplte.Name = "p009_draw_1:p009_draw_2";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = true;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:003";
			SoundTemaplte.MutexSoundID = "P009:003";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p009_fold";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:004";
			SoundTemaplte.MutexSoundID = "P009:004";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p009_004_1:P009_004_2";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:005";
			SoundTemaplte.MutexSoundID = "P009:005";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p009_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P009:006_1";
			// The mutex names this entry's own suffixed key, "P009:006_1", not the plain
			// "P009:006" that is added later for a different clip.
			SoundTemaplte.MutexSoundID = "P009:006_1";
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "P009_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P012
			SoundTemaplte = new SoundTemplate();
			// P012:001 and P012:002 are here. P012:003 to P012:006 are added near the end of the
			// voice region.
			SoundTemaplte.key = "P012:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p012_up";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P012:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p012_stop";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P014
			SoundTemaplte = new SoundTemplate();
			// This is the only P014 key, so Lis("P014") returns this single entry.
			SoundTemaplte.key = "P014:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p014_page";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P024
			SoundTemaplte = new SoundTemplate();
			// This is the only P024 key, so Lis("P024") returns this single entry.
			SoundTemaplte.key = "P024:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p024_buy";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region 语音
			#region P022
			SoundTemaplte = new SoundTemplate();
			// #region only folds the view in the editor and has no effect on keys. These P022
			// entries belong to the same P022 group as P022:007 and P022:008, which are added
			// further down.
			SoundTemaplte.key = "P022:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// Two clip series, Mrright_ and Mrrightm_, alternate across the P022 and P001 keys
			// that follow. Callers pass the key number to Tem, not the clip number, and the two do
			// not line up.
			SoundTemaplte.Name = "Mrright_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P022:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P022:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P022:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P022:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P022:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P001
			SoundTemaplte = new SoundTemplate();
			// This is the plain key that Tem("P001", "004") hits. The earlier P001:004_1 stays a
			// separate entry.
			SoundTemaplte.key = "P001:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_007";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:009";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_008";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:010";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:011";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_009";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			// Keys run without a gap from P001:004 to P001:031 in this block. A caller can build
			// them as Tem("P001", n.ToString("D3")) for n in that range. An unpadded number such
			// as 12 gives "P001:12" and misses.
			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:012";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_010";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:013";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_011";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:014";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:015";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_012";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:016";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_007";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:017";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_013";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:018";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_008";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:019";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_014";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:020";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_015";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:021";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_009";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:022";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_016";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:023";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_010";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:024";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_017";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:025";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_018";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:026";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_011";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:027";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_019";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:028";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_012";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:029";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_020";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:030";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrrightm_013";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:031";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Mrright_021";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			// This is the only P021 key, so Lis("P021") returns just this entry.
			SoundTemaplte.key = "P021:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Beginning";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// This key joins the P022 group of the region above even though it is added here.
			// Lis("P022") returns it along with P022:001 to P022:006 and P022:008.
			SoundTemaplte.key = "P022:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// P000 keys 001 to 009 carry Guide_002 to Guide_010, one number ahead of the key,
			// because Guide_001 sits under P022:007 just above. Tem("P000", "001") therefore
			// returns the entry named Guide_002.
			SoundTemaplte.key = "P000:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:002";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_007";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_008";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_009";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P000:009";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guide_010";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// Suffixes _1 and _2 split one key number into two entries. Lis("P001", "032") returns
			// neither, because "P001:032:" does not match "P001:032_1:". Callers must name each
			// suffixed key in full.
			SoundTemaplte.key = "P001:032_1";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Down001_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:032_2";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Down001_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:033_1";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Down001_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:033_2";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Down001_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// This is a single clip under P001:034. The following P001 keys switch to two-clip
			// Names.
			SoundTemaplte.key = "P001:034";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Choose001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:035";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// From here on, the Begin entries each list two clips in one Name. P001 has three such
			// entries, and P002, P003, P004, P005, P007, P008 and P009 have one each.
			SoundTemaplte.Name = "Begin001_001:Begin001_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:036";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin001_003:Begin001_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:037";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin001_005:Begin001_006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P002:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin002_001:Begin002_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P003:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin003_001:Begin003_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// These are the only P004 and P008 keys in the table, so Lis("P004") and Lis("P008")
			// each return a single entry.
			SoundTemaplte.key = "P004:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin004_001:Begin004_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P005:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin005_001:Begin005_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:009";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Choose006";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P007:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin007_001:Begin007_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P008:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin008_001:Begin008_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// This key differs from P009:006_1 above, and both coexist. Tem("P009", "006") reaches
			// only this one.
			SoundTemaplte.key = "P009:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Begin009_001:Begin009_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#region 赞美

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "Common:015";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// The two literals are joined into one Name of fifteen colon-separated clip names. The
			// trailing ':' on the first literal is what keeps Finish_005 and Finish_006 apart;
			// without it they would run together into one token.
			SoundTemaplte.Name = "Finish_001:Finish_002:Finish_003:Finish_004:Finish_005:"
			 + "Finish_006:Finish_007:Finish_008:Finish_009:Finish_010:Finish_011:Finish_012:Finish_013:Finish_014:Finish_015";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region P016
			SoundTemaplte = new SoundTemplate();
			// P016 keys start at 016 and run to 031. This table has no P016:001 to P016:015, so
			// Tem("P016", "001") returns null.
			SoundTemaplte.key = "P016:016";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto002_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:017";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto002_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:018";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto003_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:019";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto003_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:020";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto004_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:021";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto004_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:022";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto005_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:023";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto005_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:024";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto006_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:025";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto006_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:026";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto007_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:027";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto007_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:028";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto008_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:029";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto008_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:030";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto009_001";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P016:031";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Guideto009_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P013:001";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			// This is the only P013 key in the table, and its Name lists two clips.
			SoundTemaplte.Name = "Video_001:Video_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// Although it is added here, this key belongs to the Common group, so Lis("Common")
			// returns it together with the Common entries at the top.
			SoundTemaplte.key = "Common:024";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Specpose_001:Specpose_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			// This completes P012, which then holds 001 to 006. Only P012:003 names two clips.
			SoundTemaplte.key = "P012:003";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Rank_001:Rank_002";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P012:004";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Rank_003";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P012:005";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Rank_004";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P012:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "Rank_005";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#endregion
			#region Title
			SoundTemaplte = new SoundTemplate();
			// P006:006 to P006:008 each hold one of the clips that BGM:003 lists together, but
			// with IsLoop false where BGM:003 has it true.
			SoundTemaplte.key = "P006:006";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_bgm_01";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_bgm_02";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P006:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "p001_bgm_03";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion
			#region 采集点


			SoundTemaplte = new SoundTemplate();
			// In this last region, each Name copies its key with '_' in place of ':'. For example,
			// key P022:008 names clip P022_008.
			SoundTemaplte.key = "P022:008";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "P022_008";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);

			SoundTemaplte = new SoundTemplate();
			SoundTemaplte.key = "P001:038";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "P001_038";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);


			SoundTemaplte = new SoundTemplate();
			// This is the final entry. After it, the table is complete and the flag set earlier
			// keeps it from being built again.
			SoundTemaplte.key = "P009:007";
			SoundTemaplte.MutexSoundID = string.Empty;
			SoundTemaplte.MutexAndStopSoundID = string.Empty;
			SoundTemaplte.Name = "P009_007";
			SoundTemaplte.Delay = 0;
			SoundTemaplte.IsLoop = false;
			SoundTemaplte.Volume = 1f;
			msData.Add(SoundTemaplte.key, SoundTemaplte);
			#endregion

		}
		// This return runs on every call. On the first call it hands back the freshly filled
		// table, and afterwards the same instance without any further work.
		return msData;
	}

	/// <summary>
	/// key多个之间采用“:”来相连接
	/// </summary>
	public static SoundTemplate Tem(params object[] keys)
	{
		// Loads the table first, so Tem works even when it is the first member called.
		Dic();
		// keys[0] is read before any length check, so calling Tem with no arguments throws
		// IndexOutOfRangeException, and a null first argument throws NullReferenceException. The
		// first piece gets no leading ':'.
		System.Text.StringBuilder builder = new System.Text.StringBuilder(keys[0].ToString());
		// With one argument, the builder already holds the whole key. Tem("P001:004") and
		// Tem("P001", "004") therefore look up the same string.
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				// Each further piece gets a ':' in front of it, so Tem("P009", "006_1") builds
				// "P009:006_1". An int such as 6 becomes "6", not "006", and finds nothing.
				builder.Append(":").Append(keys[i].ToString());
			}
		}

		SoundTemplate data;
		// This is an exact, case-sensitive match under the dictionary's default string comparer.
		// There is no prefix matching here, unlike Lis.
		if (msData.TryGetValue(builder.ToString(), out data))
		{
			return data;
		}
		// A missing key returns null rather than throwing, so callers must check the result before
		// reading any field.
		return null;
	}

}
