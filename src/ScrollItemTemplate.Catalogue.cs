using System.Collections.Generic;
using System.Text;

public partial class ScrollItemTemplate
{
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	/// <summary>
	/// The shelf entries, filled on the first call. Every dress-up item of DressupTemplate is on a
	/// shelf under its own key and Type (the scenes put them on through DressupTemplate by that
	/// key); the spa's trays (p002tray01..09), the letter brushes (brush001..brush0010), the
	/// studio's partners (locked as MaleRoleTemplate locks them), poses and effects complete it.
	/// Icons are named after the key; text fields with no value are empty, never null.
	/// </summary>
	public static Dictionary<string, ScrollItemTemplate> Dic()
	{
		if (!msIsInit)
		{
			msIsInit = true;
			msData = new Dictionary<string, ScrollItemTemplate>();
			foreach (DressupTemplate d in DressupTemplate.Dic().Values)
			{
				Add(d.key, d.Type, d.key);
			}
			for (int i = 1; i < 10; i++)
			{
				Add("p002tray0" + i, "Tray", "p002tray0" + i);
			}
			for (int i = 1; i < 11; i++)
			{
				Add("brush00" + i, "Brush", "brush00" + i);
			}
			foreach (MaleRoleTemplate m in MaleRoleTemplate.Dic().Values)
			{
				ScrollItemTemplate t = Add(m.key, "MaleRole", m.Icon);
				t.IsLocked = m.IsLocked;
				t.CanGetFree = m.CanGetFree;
				t.IsLocked_cn = m.IsLocked_cn;
				t.CanGetFree_cn = m.CanGetFree_cn;
			}
			for (int i = 1; i < 5; i++)
			{
				Add("Photo0" + i, "Photo", "cheer0" + i);
				// The studio's effects are StudioEffect01..04 (the keys P008Scenes.Hide stops); the
				// particle is named after the digits behind the key's first '0'.
				Add("StudioEffect0" + i, "Effect", "StudioEffect0" + i);
			}
		}
		return msData;
	}

	// 根据逻辑key查询一个配置
	public static ScrollItemTemplate Tem(params System.Object[] keys)
	{
		Dic();
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		for (int i = 1; i < keys.Length; i++)
		{
			builder.Append(":").Append(keys[i].ToString());
		}
		ScrollItemTemplate t;
		if (msData.TryGetValue(builder.ToString(), out t))
			return t;
		return null;
	}

	protected static ScrollItemTemplate Add(string key, string type, string icon)
	{
		ScrollItemTemplate t = new ScrollItemTemplate();
		t.key = key;
		t.Type = type;
		t.CanDrag = true;
		t.Icon = icon;
		t.IconDrag = string.Empty;
		t.Offset = string.Empty;
		t.Collision = string.Empty;
		t.CollisionIcon = string.Empty;
		t.DesignIcon = string.Empty;
		t.PropIcon = string.Empty;
		t.LockType = "Costumes";
		t.LevelCondition = string.Empty;
		msData.Add(t.key, t);
		return t;
	}
}
