/*
 * Holds item template records in a shared static table and returns the records whose
 * colon-separated keys begin with the given segments.
 */
using System.Collections.Generic;

public partial class ScrollItemTemplate
{
  public string key;
  public string Type;
  public bool CanDrag;
  public bool IsPaintbrush;
  public string Icon;
  public string IconDrag;
  public string Offset;
  public string Collision;
  public string CollisionIcon;
  public string DesignIcon;
  public string PropIcon;
  public string LockType;
  public bool IsLocked_cn;
  public bool CanGetFree_cn;
  public bool IsLocked;
  public bool CanGetFree;
  public int Costed;
  public string LevelCondition;
  protected static Dictionary<string, ScrollItemTemplate> msData;

  public static List<ScrollItemTemplate> Lis(params object[] keys)
  {
    Dic();
    string str = string.Empty;
    foreach (object obj in keys)
      str = str + obj.ToString() + ":";
    List<ScrollItemTemplate> scrollItemTemplateList = new List<ScrollItemTemplate>();
    foreach (KeyValuePair<string, ScrollItemTemplate> keyValuePair in msData)
    {
      // Appending ":" to both sides matches whole segments only: keys ("a", 1) build "a:1:", so
      // entry "a:1:x" matches but "a:10" does not. With no keys the prefix is empty and every
      // entry matches.
      if ((keyValuePair.Key.ToString() + ":").StartsWith(str))
        scrollItemTemplateList.Add(keyValuePair.Value);
    }
    return scrollItemTemplateList;
  }
}
