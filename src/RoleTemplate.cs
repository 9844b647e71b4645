/*
 * Holds a fixed table of four RoleTemplate rows keyed "1001" to "1004", each naming an icon, a
 * prefab path and unlock data. Dic fills the static msData dictionary on first use. Lis returns
 * rows by colon-separated key prefix, and Tem returns one row by exact joined key, or null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
public class RoleTemplate
{
	// 字典key
	public System.String key;
	// 图标
	public System.String Icon;
	// 路径
	public System.String PrefabPathName;
	// 解锁方式
	public System.String LockType;
	// 是否被锁
	public System.Boolean IsLocked;
	// 是否可以免费获得
	public System.Boolean CanGetFree;
	// 需要花费购买
	public System.Int32 Costed;
	// 字典表数据缓冲
	protected static Dictionary<string, RoleTemplate> msData = new Dictionary<string, RoleTemplate>();
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	// 根据key部分序列查询组合key,并返回所有匹配的配置
	public static List<RoleTemplate> Lis(params System.Object[] keys)
	{
		// 初始化标记
		Dic();
		// 组合key
		string key = string.Empty;
		foreach (System.Object k in keys)
		{
			// Because each part gets a trailing colon, Lis("100") builds "100:" and matches none
			// of the four rows, while Lis("1001") matches exactly one.
			key += k.ToString() + ":";
		}
		// 返回
		List<RoleTemplate> lis = new List<RoleTemplate>();
		foreach (KeyValuePair<string, RoleTemplate> pair in msData)
		{
			if ((pair.Key.ToString() + ":").StartsWith(key))
			{
				lis.Add(pair.Value);
			}
		}
		return lis;
	}
	// 获取字典-----
	public static Dictionary<string, RoleTemplate> Dic()
	{
		// 如果没有初始化过
		if (!msIsInit)
		{
			// 初始化标记
			msIsInit = true;
			// 数据信息
			RoleTemplate t;
			// [苹果applejack]
			t = new RoleTemplate();
			// Every row here has LockType "GetAll", IsLocked and CanGetFree false, and Costed 0,
			// so the rows differ only in key, icon and prefab.
			t.key = "1001";
			t.Icon = "PonyIcon_01";
			t.PrefabPathName = "Entities/Character/Prefab/princess_01";
			t.LockType = "GetAll";
			t.IsLocked = false;
			t.CanGetFree = false;
			t.Costed = 0;
			msData.Add(t.key, t);
			// [莱尔丽莎rarity]
			t = new RoleTemplate();
			t.key = "1002";
			t.Icon = "PonyIcon_02";
			t.PrefabPathName = "Entities/Character/Prefab/princess_02";
			t.LockType = "GetAll";
			t.IsLocked = false;
			t.CanGetFree = false;
			t.Costed = 0;
			msData.Add(t.key, t);
			// [半途而废]
			t = new RoleTemplate();
			t.key = "1003";
			t.Icon = "PonyIcon_03";
			t.PrefabPathName = "Entities/Character/Prefab/princess_03";
			t.LockType = "GetAll";
			t.IsLocked = false;
			t.CanGetFree = false;
			t.Costed = 0;
			msData.Add(t.key, t);
			// [晒太阳Luan]
			t = new RoleTemplate();
			t.key = "1004";
			t.Icon = "PonyIcon_04";
			t.PrefabPathName = "Entities/Character/Prefab/princess_04";
			t.LockType = "GetAll";
			t.IsLocked = false;
			t.CanGetFree = false;
			t.Costed = 0;
			msData.Add(t.key, t);
			
		}
		// Returns the shared dictionary, so later Lis and Tem calls see any changes made by
		// callers.
		return msData;
	}
	// 根据key查询一个配置
	public static RoleTemplate Tem(params System.Object[] keys)
	{
		Dic();
		// Throws if keys is empty or holds null; Tem(1002) also works, since the int's ToString
		// gives "1002".
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		RoleTemplate tem;
		if (msData.TryGetValue(builder.ToString(), out tem))
			return tem;
		return null;
	}


}
