/*
 * Builds a fixed, in-memory table of action entries in three groups (Easy, Normal and Hard) and
 * gives two ways to read it. Each entry holds a key, a group name in Type, an icon name, a speed
 * and a time string. Dic fills the shared static dictionary on its first call and returns it on
 * every call. Lis and Tem both call Dic before they read, so the table is loaded whichever method
 * is called first. Lis returns every entry whose key starts with the colon-joined keys it is
 * given. Tem returns the single entry whose key equals that joined string, or null when there is
 * none.
 */
using System;
using System.Collections.Generic;

/// <summary>
///  无名全局 自动生成的类,请勿编辑
/// </summary>
public class ActionTemplate
{
	/// <summary>
	/// Joins each argument's ToString() with a colon after every part, then keeps each entry whose
	/// key plus a trailing colon starts with that string. For example, Lis("Easy01") builds
	/// "Easy01:" and returns only the Easy01 entry. With no arguments the built string is empty, so
	/// every entry in the table is returned. A null element in keys makes k.ToString() throw.
	/// </summary>
	public static List<ActionTemplate > Lis(params object[] keys)
	{
		// Called only for its side effect of loading the table; the loop below reads msData
		// directly, and without this call it would be empty on a first use.
		Dic();
		// Every part gets a colon after it, including the last, so the pattern always ends on a
		// part boundary.
		string KeyStr = string.Empty;
		foreach (var k in keys)
		{
			KeyStr += k.ToString() + ":";
		}
		// A new list is built on each call, so callers may change it without touching the shared
		// table; the entries in it are the shared instances.
		List<ActionTemplate> list = new List<ActionTemplate>();
		// Entries come out in the dictionary's enumeration order, not sorted by key.
		foreach (var it in msData)
		{
			// The colon added to the stored key makes the match stop on a boundary. For example, a
			// key "Easy010" would become "Easy010:", which does not start with "Easy01:", so a
			// query for "Easy01" does not pick it up.
			if ((it.Key.ToString() + ":").StartsWith(KeyStr))
			{
				list.Add(it.Value);
			}
		}
		return list;
	}

	/// <summary>
	/// Loads the table once, guarded by msIsInit, and returns msData itself rather than a copy, so
	/// a change a caller makes to the returned dictionary is seen by Lis, Tem and every later call.
	/// </summary>
	public static Dictionary<string, ActionTemplate> Dic()
	{
		if (!msIsInit)
		{
			// The flag is set before any row is added, so a later call skips this block even if it
			// is re-entered while the rows are still being filled.
			msIsInit = true;
			// One variable is reused for every row; each row is a new instance, so entries already
			// added are not overwritten.
			ActionTemplate rndTemp;
			//Easy01|Easy||0.6|00:00:08:03|
				rndTemp = new ActionTemplate();
				// The comment above each row gives the same values in the order
				// key|Type|Icon|Speed|Time. The first and the 00 row of each group have an empty
				// Icon.
				rndTemp.key= "Easy01";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:08:03";
				// Dictionary.Add throws on a key that is already present, so every key in this
				// block must be distinct for the load to get past that row.
				msData.Add(rndTemp.key, rndTemp);
				//Easy02|Easy|gym_01|0.6|00:00:09:28|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy02";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:09:28";
				msData.Add(rndTemp.key, rndTemp);
				//Easy03|Easy|gym_02|0.6|00:00:11:25|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy03";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:11:25";
				msData.Add(rndTemp.key, rndTemp);
				//Easy04|Easy|gym_03|0.6|00:00:13:22|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy04";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:13:22";
				msData.Add(rndTemp.key, rndTemp);
				//Easy05|Easy|gym_02|0.6|00:00:15:17|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy05";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:15:17";
				msData.Add(rndTemp.key, rndTemp);
				//Easy06|Easy|gym_06|0.6|00:00:17:14|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy06";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:17:14";
				msData.Add(rndTemp.key, rndTemp);
				//Easy07|Easy|gym_03|0.6|00:00:19:10|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy07";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:19:10";
				msData.Add(rndTemp.key, rndTemp);
				//Easy08|Easy|gym_05|0.6|00:00:21:04|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy08";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:21:04";
				// Each Easy row has Speed 0.6, and its Time grows from one row to the next in the
				// colon-separated form.
				msData.Add(rndTemp.key, rndTemp);
				//Easy09|Easy|gym_01|0.6|00:00:23:02|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy09";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:23:02";
				msData.Add(rndTemp.key, rndTemp);
				//Easy10|Easy|gym_07|0.6|00:00:24:28|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy10";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_07";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:24:28";
				msData.Add(rndTemp.key, rndTemp);
				//Easy11|Easy|gym_02|0.6|00:00:26:26|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy11";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:26:26";
				msData.Add(rndTemp.key, rndTemp);
				//Easy12|Easy|gym_06|0.6|00:00:28:21|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy12";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:28:21";
				msData.Add(rndTemp.key, rndTemp);
				//Easy13|Easy|gym_03|0.6|00:00:30:16|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy13";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:30:16";
				msData.Add(rndTemp.key, rndTemp);
				//Easy14|Easy|gym_05|0.6|00:00:32:13|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy14";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:32:13";
				msData.Add(rndTemp.key, rndTemp);
				//Easy15|Easy|gym_03|0.6|00:00:34:10|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy15";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:34:10";
				msData.Add(rndTemp.key, rndTemp);
				//Easy16|Easy|gym_05|0.6|00:00:36:04|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy16";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:36:04";
				msData.Add(rndTemp.key, rndTemp);
				//Easy17|Easy|gym_02|0.6|00:00:38:01|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy17";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:38:01";
				msData.Add(rndTemp.key, rndTemp);
				//Easy18|Easy|gym_06|0.6|00:00:39:26|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Easy18";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:39:26";
				msData.Add(rndTemp.key, rndTemp);
				//Easy00|Easy||0.6|00:00:41:24|
				rndTemp = new ActionTemplate();
				// Easy00 is added after Easy18 rather than first; lookups go by key, so its place
				// here does not affect Tem.
				rndTemp.key= "Easy00";
				rndTemp.Type= "Easy";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00:00:41:24";
				msData.Add(rndTemp.key, rndTemp);
				//Normal01|Normal||0.6|00;00;07;10|
				rndTemp = new ActionTemplate();
				// Normal rows write Time with semicolons, "00;00;07;10", where the Easy rows use
				// colons. The string is stored as written and nothing in this class parses it.
				rndTemp.key= "Normal01";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;07;10";
				msData.Add(rndTemp.key, rndTemp);
				//Normal02|Normal|gym_03|0.6|00;00;09;08|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal02";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;09;08";
				msData.Add(rndTemp.key, rndTemp);
				//Normal03|Normal|gym_05|0.6|00;00;11;06|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal03";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;11;06";
				msData.Add(rndTemp.key, rndTemp);
				//Normal04|Normal|gym_02|0.6|00;00;13;03|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal04";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;13;03";
				msData.Add(rndTemp.key, rndTemp);
				//Normal05|Normal|gym_06|0.6|00;00;15;01|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal05";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;15;01";
				msData.Add(rndTemp.key, rndTemp);
				//Normal06|Normal|gym_01|0.6|00;00;16;28|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal06";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;16;28";
				msData.Add(rndTemp.key, rndTemp);
				//Normal07|Normal|gym_07|0.6|00;00;18;26|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal07";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_07";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;18;26";
				msData.Add(rndTemp.key, rndTemp);
				//Normal08|Normal|gym_06|0.6|00;00;19;24|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal08";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;19;24";
				msData.Add(rndTemp.key, rndTemp);
				//Normal09|Normal|gym_05|0.6|00;00;20;23|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal09";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;20;23";
				msData.Add(rndTemp.key, rndTemp);
				//Normal10|Normal|gym_04|0.6|00;00;21;22|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal10";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_04";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;21;22";
				msData.Add(rndTemp.key, rndTemp);
				//Normal11|Normal|gym_03|0.6|00;00;22;20|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal11";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;22;20";
				msData.Add(rndTemp.key, rndTemp);
				//Normal12|Normal|gym_02|0.6|00;00;24;19|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal12";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;24;19";
				msData.Add(rndTemp.key, rndTemp);
				//Normal13|Normal|gym_01|0.6|00;00;26;14|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal13";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;26;14";
				msData.Add(rndTemp.key, rndTemp);
				//Normal14|Normal|gym_02|0.6|00;00;27;12|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal14";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;27;12";
				msData.Add(rndTemp.key, rndTemp);
				//Normal15|Normal|gym_03|0.6|00;00;28;09|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal15";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;28;09";
				msData.Add(rndTemp.key, rndTemp);
				//Normal16|Normal|gym_04|0.6|00;00;29;08|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal16";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_04";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;29;08";
				msData.Add(rndTemp.key, rndTemp);
				//Normal17|Normal|gym_05|0.6|00;00;30;11|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal17";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;30;11";
				msData.Add(rndTemp.key, rndTemp);
				//Normal18|Normal|gym_06|0.6|00;00;32;08|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal18";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;32;08";
				msData.Add(rndTemp.key, rndTemp);
				//Normal19|Normal|gym_02|0.6|00;00;34;06|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal19";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;34;06";
				msData.Add(rndTemp.key, rndTemp);
				//Normal00|Normal||0.6|00;00;36;02|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Normal00";
				rndTemp.Type= "Normal";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;36;02";
				// Each Normal row also uses Speed 0.6 and an empty Icon on its 01 and 00 rows, as
				// the Easy group does.
				msData.Add(rndTemp.key, rndTemp);
				//Hard01|Hard||0.6|00;00;07;01|
				rndTemp = new ActionTemplate();
				// The Hard group runs from Hard01 to Hard23 and ends with Hard00, using the same
				// semicolon Time form as the Normal group.
				rndTemp.key= "Hard01";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;07;01";
				msData.Add(rndTemp.key, rndTemp);
				//Hard02|Hard|gym_05|0.6|00;00;08;26|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard02";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;08;26";
				msData.Add(rndTemp.key, rndTemp);
				//Hard03|Hard|gym_03|0.6|00;00;10;22|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard03";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;10;22";
				msData.Add(rndTemp.key, rndTemp);
				//Hard04|Hard|gym_06|0.6|00;00;12;17|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard04";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;12;17";
				msData.Add(rndTemp.key, rndTemp);
				//Hard05|Hard|gym_02|0.6|00;00;14;12|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard05";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;14;12";
				msData.Add(rndTemp.key, rndTemp);
				//Hard06|Hard|gym_07|0.6|00;00;16;07|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard06";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_07";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;16;07";
				msData.Add(rndTemp.key, rndTemp);
				//Hard07|Hard|gym_01|0.6|00;00;18;05|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard07";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;18;05";
				msData.Add(rndTemp.key, rndTemp);
				//Hard08|Hard|gym_06|0.6|00;00;19;29|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard08";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;19;29";
				msData.Add(rndTemp.key, rndTemp);
				//Hard09|Hard|gym_02|0.6|00;00;21;24|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard09";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;21;24";
				msData.Add(rndTemp.key, rndTemp);
				//Hard10|Hard|gym_04|0.6|00;00;23;18|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard10";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_04";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;23;18";
				msData.Add(rndTemp.key, rndTemp);
				//Hard11|Hard|gym_03|0.6|00;00;25;14|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard11";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;25;14";
				msData.Add(rndTemp.key, rndTemp);
				//Hard12|Hard|gym_02|0.6|00;00;27;11|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard12";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;27;11";
				msData.Add(rndTemp.key, rndTemp);
				//Hard13|Hard|gym_01|0.6|00;00;29;05|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard13";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;29;05";
				msData.Add(rndTemp.key, rndTemp);
				//Hard14|Hard|gym_06|0.6|00;00;30;03|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard14";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;30;03";
				msData.Add(rndTemp.key, rndTemp);
				//Hard15|Hard|gym_07|0.6|00;00;31;02|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard15";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_07";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;31;02";
				msData.Add(rndTemp.key, rndTemp);
				//Hard16|Hard|gym_06|0.6|00;00;31;29|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard16";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_06";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;31;29";
				// In the Hard rows the Icon names repeat throughout the group, so an icon name
				// does not identify one entry.
				msData.Add(rndTemp.key, rndTemp);
				//Hard17|Hard|gym_05|0.6|00;00;32;27|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard17";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_05";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;32;27";
				msData.Add(rndTemp.key, rndTemp);
				//Hard18|Hard|gym_04|0.6|00;00;33;24|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard18";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_04";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;33;24";
				msData.Add(rndTemp.key, rndTemp);
				//Hard19|Hard|gym_03|0.6|00;00;34;21|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard19";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;34;21";
				msData.Add(rndTemp.key, rndTemp);
				//Hard20|Hard|gym_02|0.6|00;00;35;18|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard20";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;35;18";
				msData.Add(rndTemp.key, rndTemp);
				//Hard21|Hard|gym_01|0.6|00;00;36;18|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard21";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_01";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;36;18";
				msData.Add(rndTemp.key, rndTemp);
				//Hard22|Hard|gym_02|0.6|00;00;38;12|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard22";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_02";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;38;12";
				msData.Add(rndTemp.key, rndTemp);
				//Hard23|Hard|gym_03|0.6|00;00;40;09|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard23";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "gym_03";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;40;09";
				msData.Add(rndTemp.key, rndTemp);
				//Hard00|Hard||0.6|00;00;42;02|
				rndTemp = new ActionTemplate();
				rndTemp.key= "Hard00";
				rndTemp.Type= "Hard";
				rndTemp.Icon= "";
				rndTemp.Speed= 0.6f;
				rndTemp.Time= "00;00;42;02";
				// Hard00 is the last row added; after it the block ends and msIsInit stays true
				// for the rest of the run.
				msData.Add(rndTemp.key, rndTemp);
		}
		// Reached on every call; after the first call this returns the already-filled dictionary
		// without touching it.
		return msData;
	}

	/// <summary>
	/// Builds the exact key by joining every argument's ToString() with a colon between parts and
	/// no trailing colon, then looks it up. For example, Tem("Hard05") finds the Hard05 entry,
	/// while Tem("Hard", "05") looks up "Hard:05", which no stored key equals, and returns null.
	/// keys must hold at least one element, because keys[0] is read directly.
	/// </summary>
	public static ActionTemplate Tem(params object[] keys)
	{
		// The local variable only forces the load; the lookup below uses msData, which is the same
		// dictionary.
		var Dic = ActionTemplate.Dic();
		var key = new System.Text.StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				key.Append(":").Append(keys[i].ToString());
			}
		}

		ActionTemplate tmp;
		// TryGetValue gives an exact, case-sensitive match on the whole string, with no prefix
		// matching as in Lis.
		if (msData.TryGetValue(key.ToString(), out tmp))
		{
			return tmp;
		}
		// A missing key returns null rather than throwing, so callers must check for null before
		// using the result.
		return null;;
	}
	/// <summary>
	/// Unique key of the entry, also used as its dictionary key in msData.
	/// </summary>
	public string key;
	/// <summary>
	/// Group name of the entry; in the loaded rows it is Easy, Normal or Hard, and it is the first
	/// part of each key.
	/// </summary>
	public string Type;
	/// <summary>
	/// Icon name; it is an empty string on the 01 and 00 rows of each group.
	/// </summary>
	public string Icon;
	/// <summary>
	/// Set to 0.6 on every loaded row.
	/// </summary>
	public float Speed;
	/// <summary>
	/// Kept as text; its separator is a colon in the Easy rows and a semicolon in the Normal and
	/// Hard rows.
	/// </summary>
	public string Time;
	/// <summary>
	/// Shared by all callers and filled once by Dic; entries returned by Lis and Tem are references
	/// into it.
	/// </summary>
	protected static Dictionary<string, ActionTemplate > msData = new Dictionary<string, ActionTemplate >();
	/// <summary>
	/// False until the first Dic call, and true from then on; nothing in this class resets it or
	/// clears msData.
	/// </summary>
	protected static bool msIsInit = false;
}
