/*
 * Dic fills the fixed table on its first call, and Tem and Lis both call it first; msIsInit is set
 * before the adds, and Add would throw on a repeated key.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// How many reward videos unlock each locked part through GetFreePanel: the scenes that
/// SceneLockPanel locks and the partners that LockLayer locks.
/// </summary>
public class VideoGetFreeTemplate
{
	// 字典key
	public System.String key;
	// 解锁需要观看的视频次数
	public System.Int32 GetfreeTimes;
	// 字典表数据缓冲
	protected static Dictionary<string, VideoGetFreeTemplate> msData = new Dictionary<string, VideoGetFreeTemplate>();
	// 是否被初始化过
	protected static System.Boolean msIsInit = false;

	// 根据key部分序列查询组合key,并返回所有匹配的配置
	public static List<VideoGetFreeTemplate> Lis(params System.Object[] keys)
	{
		Dic();
		string key = string.Empty;
		foreach (System.Object k in keys)
		{
			// Each key gets a trailing ':', and so does each stored key below, so matching is by
			// whole segments: Lis("MaleRole0") finds nothing, Lis("MaleRole02") finds one entry,
			// and Lis() with no keys matches all.
			key += k.ToString() + ":";
		}
		List<VideoGetFreeTemplate> lis = new List<VideoGetFreeTemplate>();
		foreach (KeyValuePair<string, VideoGetFreeTemplate> pair in msData)
		{
			if ((pair.Key.ToString() + ":").StartsWith(key))
			{
				lis.Add(pair.Value);
			}
		}
		return lis;
	}
	// 获取字典
	public static Dictionary<string, VideoGetFreeTemplate> Dic()
	{
		if (!msIsInit)
		{
			msIsInit = true;
			// All six entries ask for 3 videos.
			Add("P002", 3);
			Add("P007", 3);
			Add("P008", 3);
			Add("MaleRole02", 3);
			Add("MaleRole03", 3);
			Add("MaleRole04", 3);
		}
		return msData;
	}
	// 根据逻辑key查询一个配置
	public static VideoGetFreeTemplate Tem(params System.Object[] keys)
	{
		Dic();
		// Needs at least one key; the keys are joined with ':' for an exact lookup, and a miss
		// returns null.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		for (int i = 1; i < keys.Length; i++)
		{
			builder.Append(":").Append(keys[i].ToString());
		}
		VideoGetFreeTemplate t;
		if (msData.TryGetValue(builder.ToString(), out t))
			return t;
		return null;
	}

	protected static void Add(string key, int getfreeTimes)
	{
		VideoGetFreeTemplate t = new VideoGetFreeTemplate();
		t.key = key;
		t.GetfreeTimes = getfreeTimes;
		msData.Add(t.key, t);
	}
}
