/*
 * Holds a fixed table of 22 default dress-up rows and serves lookups over it, using the same
 * fill-once scheme as the country table. Dic fills the shared msData on first use behind msIsInit.
 * Tem joins its arguments with ":" for one exact lookup and returns null on a miss. Lis appends
 * ":" to each argument and returns each row whose key plus ":" starts with that prefix. Every key
 * here has two segments, a number and a slot name, so Lis(1001) returns the whole table and
 * Tem(1001, "Hair") returns one row.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One row per slot. In the shown code, instances come only from Dic and are handed out by
/// reference, so changing a field changes it for all later lookups.
/// </summary>
public class DefaultDressupTemplate
{
    /// <summary>
    /// Two-segment key, the number then the slot name joined by ":", for example "1001:Brow". Dic
    /// stores each row under exactly this string.
    /// </summary>
    public string key;
    
    /// <summary>
    /// Empty for Eyeline, Eyeshadow, Blusher, Lipstick, Lipgloss, Facepaint, Earring, Necklace,
    /// Bracelets, Glove and Crown. The class itself places no rule on it.
    /// </summary>
    public string DressKey;
    
    /// <summary>
    /// Stored as plain text in two forms: slash-separated paths and bare names such as
    /// "CH_Shoe_01". Cuff has a DressKey but an empty ResName, while Facepaint and Glove have the
    /// reverse.
    /// </summary>
    public string ResName;
    
    /// <summary>
    /// Empty in all 22 built-in rows.
    /// </summary>
    public string LocationAdjust;
    

    /// <summary>
    /// Same prefix logic as the country Lis. Lis(1001, "Eyes") builds "1001:Eyes:" and returns only
    /// the Eyes row, not Eyelash or Eyeline, because the trailing ":" stops a match partway through
    /// a slot name. Lis(1001, "Eye") builds "1001:Eye:" and returns nothing.
    /// </summary>
    public static List<DefaultDressupTemplate> Lis(params object[] keys)
    {
        Dic();
        string lKey = string.Empty;
        foreach (object k in keys)
        {
            // An int argument such as 1001 becomes "1001" through ToString, so Lis(1001) and
            // Lis("1001") build the same prefix.
            lKey += k.ToString() + ":";
        }
        List<DefaultDressupTemplate> lList = new List<DefaultDressupTemplate>();
        foreach (var kvp in msData)
        {
	        if ((kvp.Key.ToString() + ":").StartsWith(lKey))
	        {
		        lList.Add(kvp.Value);
	        }
        }
        // Returns an empty list, never null, when nothing matches.
        return lList;
    }

    /// <summary>
    /// Keyed by the full two-segment string with the default case-sensitive comparer, so
    /// "1001:hair" does not find the Hair row.
    /// </summary>
    protected static Dictionary<string, DefaultDressupTemplate> msData = new Dictionary<string, DefaultDressupTemplate>();
    protected static bool msIsInit = false;

    static public Dictionary<string, DefaultDressupTemplate> Dic()
    {
        // Only the first call fills the table; later calls return msData as it stands.
        if (!msIsInit)
        {
            // Raised before the adds. A repeated key would make Dictionary.Add throw and leave a
            // part-filled table, with the flag already true.
            msIsInit = true;
            DefaultDressupTemplate lDefaultDressupTemplate;
// Every row uses the same first segment, "1001". That shared first segment is why Lis(1001)
// returns all of them.
lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Brow";
            lDefaultDressupTemplate.DressKey = "Brow_01";
            lDefaultDressupTemplate.ResName = "Entities/Character/Texture/brow_01_d";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Eyes";
            lDefaultDressupTemplate.DressKey = "Eyes_01";
            lDefaultDressupTemplate.ResName = "Entities/Character/Texture/eyes_01_d";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Eyelash";
            lDefaultDressupTemplate.DressKey = "Eyelash_01";
            lDefaultDressupTemplate.ResName = "Entities/Character/Texture/eyelash_01_d";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Eyeline";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Eyeshadow";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Blusher";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Lipstick";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Lipgloss";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Facepaint";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "Entities/Character/Texture/Clean";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Earring";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Necklace";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Bracelets";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Glove";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "Entities/Character/Materials/glove_00";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Shoes";
            lDefaultDressupTemplate.DressKey = "Shoes01";
            lDefaultDressupTemplate.ResName = "CH_Shoe_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Crown";
            lDefaultDressupTemplate.DressKey = "";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Skin";
            lDefaultDressupTemplate.DressKey = "Skin_01";
            // The only ResName here that holds two paths, separated by a comma. This class stores
            // the string without splitting it.
            lDefaultDressupTemplate.ResName = "Entities/Character/Texture/Quee_head_d,Entities/Character/Texture/Quee_body_d";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Clothes";
            lDefaultDressupTemplate.DressKey = "Clothes01";
            lDefaultDressupTemplate.ResName = "CH_Clothes_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Skirt";
            lDefaultDressupTemplate.DressKey = "Skirt01";
            lDefaultDressupTemplate.ResName = "CH_Skirt_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Socks";
            lDefaultDressupTemplate.DressKey = "Socks01";
            lDefaultDressupTemplate.ResName = "CH_Sock_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Cuff";
            lDefaultDressupTemplate.DressKey = "Cuff01";
            lDefaultDressupTemplate.ResName = "";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Floral";
            lDefaultDressupTemplate.DressKey = "Floral01";
            lDefaultDressupTemplate.ResName = "SC_PR_Floral_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);

lDefaultDressupTemplate = new DefaultDressupTemplate();
            lDefaultDressupTemplate.key = "1001:Hair";
            lDefaultDressupTemplate.DressKey = "Hair_01";
            lDefaultDressupTemplate.ResName = "Entities/DressUp/Prefab/CH_Hair_01";
            lDefaultDressupTemplate.LocationAdjust = "";
            msData.Add(lDefaultDressupTemplate.key, lDefaultDressupTemplate);
        }
        // Returns the live shared dictionary, not a copy.
        return msData;
    }


    /// <summary>
    /// Exact lookup with no prefix matching. Tem(1001, "Hair") joins to "1001:Hair" and returns
    /// that row. Tem(1001) looks up "1001", which is not a key, and returns null.
    /// </summary>
    static public DefaultDressupTemplate Tem(params object[] keys)
    {
        Dic();
        // Tem() with no arguments throws IndexOutOfRangeException here.
        StringBuilder lStringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                lStringBuilder.Append(":").Append(keys[i].ToString());
            }
        }
        DefaultDressupTemplate lReturnValue;
        // A missing key returns null rather than throwing.
        if(msData.TryGetValue(lStringBuilder.ToString(), out lReturnValue))
        {
            return lReturnValue;
        }
        return null;
    }
}
