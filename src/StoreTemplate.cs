/*
 * Builds, on first use, a shared static catalogue of store entries, each pairing a key with an
 * icon name and an in-app purchase id. Lis and Tem call Dic first so the catalogue is filled, then
 * look entries up by keys joined with colons.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using DG.Tweening;
using UnityEngine;

public class StoreTemplate
{
	static protected System.Collections.Generic.Dictionary<string,StoreTemplate> msData=new Dictionary<string,StoreTemplate>();
	static protected bool msIsInit;
	public string key,Icon,IapId;
	public static List<StoreTemplate> Lis(params object[] keys)
	{
		var tDic=Dic();
		var tS=string.Empty;
		foreach(var key in keys){tS+=key.ToString()+":";}
		var tXxLis=new List<StoreTemplate>();
		// Appending ":" to both sides makes the prefix match whole segments: keys ("Spa") give
		// "Spa:", which matches "Spa" but would not match "Spa2". With no keys the prefix is empty
		// and every entry is returned.
		foreach(var kv in msData){if((kv.Key.ToString()+":").StartsWith(tS)){tXxLis.Add(kv.Value);}}
		return tXxLis;
	}
	public static Dictionary<string,StoreTemplate> Dic()
	{
		if(!msIsInit)
		{
			// Set before filling so later calls skip this block; running it again would make Add
			// throw on keys already present.
			msIsInit=true;
			var tXx=new StoreTemplate();
			tXx.key="GetAll";
			tXx.Icon="goods_BuyFullVersion";
			tXx.IapId="lb20180129ccbuyfullversion";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="Costumes";
			tXx.Icon="goods_Allcostumes";
			tXx.IapId="lb20180129ccallcostumes";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="Actions";
			tXx.Icon="goods_AllActions";
			tXx.IapId="lb20180129ccallactions";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="Spa";
			tXx.Icon="goods_SPA";
			tXx.IapId="lb20180129ccspa";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="Studio";
			tXx.Icon="goods_Studio";
			tXx.IapId="lb20180129ccstudio";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="Nail";
			tXx.Icon="goods_Nail";
			tXx.IapId="lb20180129ccnail";
			msData.Add(tXx.key,tXx);
			tXx=new StoreTemplate();
			tXx.key="NoAds";
			tXx.Icon="goods_NoAds";
			tXx.IapId="lb20180129ccnoads";
			msData.Add(tXx.key,tXx);
		}
		return msData;
	}
	public static StoreTemplate Tem(params object[] keys)
	{
		var tDic=Dic();
		// At least one key is required because keys[0] is read unconditionally; ("Spa") gives
		// "Spa", and a miss returns null.
		var tKey=new StringBuilder(keys[0].ToString());
		if(keys.Length>1){for(int i=1;i<keys.Length;i++)
		{
			tKey.Append(":").Append(keys[i].ToString());
		}}
		StoreTemplate tXx;
		if(msData.TryGetValue(tKey.ToString(),out tXx)){return tXx;}
		return null;
	}
}
