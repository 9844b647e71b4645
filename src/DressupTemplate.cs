using System.Collections.Generic;

public partial class DressupTemplate
{
	/// <summary>
	/// key
	/// </summary>
	public string key;
	/// <summary>
	/// 类型
	/// </summary>
	public string Type;
	/// <summary>
	/// 位置调整
	/// </summary>
	public string LocationAdjust;
	/// <summary>
	/// 资源名称
	/// </summary>
	public string ResName;
	/// <summary>
	/// 特效挂点
	/// </summary>
	public string EffectPoint;
	/// <summary>
	/// 播放特效
	/// </summary>
	public string EffectName;


	#region AUTO_GENERATE_CODE_DO_NOT_MODIFY
	/// <summary>
	/// 模糊查询
	/// </summary>
	public static List<DressupTemplate> Lis(params object[] keys)
	{ Dic(); string _key = string.Empty; foreach (object k in keys) { _key += k.ToString() + ":"; } List<DressupTemplate> _roLst = new List<DressupTemplate>(); foreach (KeyValuePair<string, DressupTemplate> kvp in msData) { if ((kvp.Key.ToString() + ":").StartsWith(_key)) { _roLst.Add(kvp.Value); } } return _roLst; }
	#endregion
}
