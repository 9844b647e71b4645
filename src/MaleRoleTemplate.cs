/*
 * Holds a fixed table of four MaleRoleTemplate rows, MaleRole01 to MaleRole04. Their fields are
 * string identifiers for icons, text and photos, plus a prefab path and four lock and free flags.
 * Dic fills the static msData dictionary once on first use and returns it, and Lis and Tem call
 * Dic first. Tem joins its keys with colons for one exact match. Lis returns every row whose key
 * starts with the given colon-separated segments.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
public class MaleRoleTemplate
{
	// 字典key
	public System.String key;
	// 男生界面小头像
	public System.String Icon;
	// 男生名字
	public System.String Name;
	// 图片路径
	public System.String PrefabPathName;
	// 生日
	public System.String Birth;
	// 星座
	public System.String Cap;
	// 奖项
	public System.String Award;
	// 在意什么样女孩
	public System.String Girl;
	// 沟通方式
	public System.String Communication;
	// 喜欢做的事
	public System.String Hobby;
	// 照片1信息
	public System.String Photo1Infor;
	// 照片2信息
	public System.String Photo2Infor;
	// 照片3信息
	public System.String Photo3Infor;
	// 照片4信息
	public System.String Photo4Infor;
	/// <summary>
	/// Set per role as photo_NN_01 to photo_NN_04, where NN matches the role number in the key.
	/// </summary>
	public System.String PhotoIcon1;
	public System.String PhotoIcon2;
	public System.String PhotoIcon3;
	public System.String PhotoIcon4;
	// cn上锁状态
	public System.Boolean IsLocked_cn;
	// cn是否免费
	public System.Boolean CanGetFree_cn;
	// 是否被锁
	public System.Boolean IsLocked;
	// 是否可以免费获得
	public System.Boolean CanGetFree;
	// 字典表数据缓冲
	protected static Dictionary<string, MaleRoleTemplate> msData = new Dictionary<string, MaleRoleTemplate>();
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	// 根据key部分序列查询组合key,并返回所有匹配的配置
	public static List<MaleRoleTemplate> Lis(params System.Object[] keys)
	{
		// 初始化标记
		Dic();
		// 组合key
		string key = string.Empty;
		foreach (System.Object k in keys)
		{
			// A trailing colon follows each part, so keys ("MaleRole0") yields "MaleRole0:". That
			// matches no row, since "MaleRole01:" does not start with it; only full segments
			// match.
			key += k.ToString() + ":";
		}
		// 返回
		List<MaleRoleTemplate> lis = new List<MaleRoleTemplate>();
		foreach (KeyValuePair<string, MaleRoleTemplate> pair in msData)
		{
			// Adding a colon to each stored key lets a full key such as "MaleRole02" match itself
			// exactly through StartsWith.
			if ((pair.Key.ToString() + ":").StartsWith(key))
			{
				lis.Add(pair.Value);
			}
		}
		// Rows come back in dictionary enumeration order; no match gives an empty list.
		return lis;
	}
	// 获取字典-----
	public static Dictionary<string, MaleRoleTemplate> Dic()
	{
		// 如果没有初始化过
		if (!msIsInit)
		{
			// 初始化标记
			msIsInit = true;
			// 数据信息
			MaleRoleTemplate t;
			// [男生1]
			t = new MaleRoleTemplate();
			// The filling block runs once because msIsInit is set before the first Add; adding a
			// key twice would throw from Dictionary.Add.
			t.key = "MaleRole01";
			t.Icon = "mrright_head01";
			t.Name = "mrright01_000";
			// Unlike the identifiers beside it, this is a resource path; in key order the rows use
			// CH_Man prefabs 02, 01, 04 and 03.
			t.PrefabPathName = "Entities/Character/Prefab/CH_Man_02";
			t.Birth = "mrright01_002";
			t.Cap = "mrright01_001";
			t.Award = "mrright01_004";
			t.Girl = "mrright01_005";
			t.Communication = "mrright01_006";
			t.Hobby = "mrright01_007";
			t.Photo1Infor = "photo01_001";
			t.Photo2Infor = "photo01_002";
			t.Photo3Infor = "photo01_003";
			t.Photo4Infor = "photo01_004";
			t.PhotoIcon1 = "photo_01_01";
			t.PhotoIcon2 = "photo_01_02";
			t.PhotoIcon3 = "photo_01_03";
			t.PhotoIcon4 = "photo_01_04";
			// Only this first row has all four lock and free flags false; the other three rows set
			// all four to true.
			t.IsLocked_cn = false;
			t.CanGetFree_cn = false;
			t.IsLocked = false;
			t.CanGetFree = false;
			msData.Add(t.key, t);
			// [男生2]
			t = new MaleRoleTemplate();
			t.key = "MaleRole02";
			t.Icon = "mrright_head02";
			t.Name = "mrright02_000";
			t.PrefabPathName = "Entities/Character/Prefab/CH_Man_01";
			t.Birth = "mrright02_002";
			t.Cap = "mrright02_001";
			t.Award = "mrright02_003";
			t.Girl = "mrright02_004";
			t.Communication = "mrright02_005";
			t.Hobby = "mrright02_006";
			t.Photo1Infor = "photo02_001";
			t.Photo2Infor = "photo02_002";
			t.Photo3Infor = "photo02_003";
			t.Photo4Infor = "photo02_004";
			t.PhotoIcon1 = "photo_02_01";
			t.PhotoIcon2 = "photo_02_02";
			t.PhotoIcon3 = "photo_02_03";
			t.PhotoIcon4 = "photo_02_04";
			t.IsLocked_cn = true;
			t.CanGetFree_cn = true;
			t.IsLocked = true;
			t.CanGetFree = true;
			msData.Add(t.key, t);
			// [男生3]
			t = new MaleRoleTemplate();
			t.key = "MaleRole03";
			t.Icon = "mrright_head03";
			t.Name = "mrright03_000";
			t.PrefabPathName = "Entities/Character/Prefab/CH_Man_04";
			t.Birth = "mrright03_002";
			t.Cap = "mrright03_001";
			t.Award = "mrright03_003";
			t.Girl = "mrright03_004";
			t.Communication = "mrright01_006";
			t.Hobby = "mrright03_005";
			t.Photo1Infor = "photo03_001";
			t.Photo2Infor = "photo03_002";
			t.Photo3Infor = "photo03_003";
			t.Photo4Infor = "photo03_004";
			t.PhotoIcon1 = "photo_03_01";
			t.PhotoIcon2 = "photo_03_02";
			t.PhotoIcon3 = "photo_03_03";
			t.PhotoIcon4 = "photo_03_04";
			t.IsLocked_cn = true;
			t.CanGetFree_cn = true;
			t.IsLocked = true;
			t.CanGetFree = true;
			msData.Add(t.key, t);
			// [男生4]
			t = new MaleRoleTemplate();
			t.key = "MaleRole04";
			t.Icon = "mrright_head04";
			t.Name = "mrright04_000";
			t.PrefabPathName = "Entities/Character/Prefab/CH_Man_03";
			t.Birth = "mrright04_002";
			t.Cap = "mrright04_001";
			t.Award = "mrright04_003";
			t.Girl = "mrright04_004";
			t.Communication = "mrright04_005";
			t.Hobby = "mrright04_006";
			t.Photo1Infor = "photo04_001";
			t.Photo2Infor = "photo04_002";
			t.Photo3Infor = "photo04_003";
			t.Photo4Infor = "photo04_004";
			t.PhotoIcon1 = "photo_04_01";
			t.PhotoIcon2 = "photo_04_02";
			t.PhotoIcon3 = "photo_04_03";
			t.PhotoIcon4 = "photo_04_04";
			t.IsLocked_cn = true;
			t.CanGetFree_cn = true;
			t.IsLocked = true;
			t.CanGetFree = true;
			msData.Add(t.key, t);
			
		}
		// Callers get the shared dictionary itself, not a copy, so any edit they make persists.
		return msData;
	}
	// 根据key查询一个配置
	public static MaleRoleTemplate Tem(params System.Object[] keys)
	{
		Dic();
		// keys must have at least one element, and each element must be non-null for ToString.
		// Tem("MaleRole04") returns the fourth row, and an unknown key returns null.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		MaleRoleTemplate tem;
		if (msData.TryGetValue(builder.ToString(), out tem))
			return tem;
		return null;
	}


}
