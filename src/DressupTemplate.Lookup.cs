/*
 * Looks up a DressupTemplate by joining the given keys with colons and reading that composite key
 * from the static msData dictionary, after first calling Dic.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
public partial class DressupTemplate
{
	// 字典
	protected static Dictionary<string, DressupTemplate> msData = new Dictionary<string, DressupTemplate>();
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	// 根据逻辑key查询一个配置
	public static DressupTemplate Tem(params System.Object[] keys)
	{
		Dic();
		// At least one key is required; an empty array fails at keys[0].
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		DressupTemplate tem;
		if (msData.TryGetValue(builder.ToString(), out tem))
			return tem;
		return null;
	}


}
