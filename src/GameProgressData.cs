/*
 * Persists player progress, settings and counters in Unity PlayerPrefs, with each value stored
 * under a fixed or composed string key and read back with a default when absent. Most setters call
 * PlayerPrefs.Save right after writing; a few flag and counter setters only write. Accumulating
 * stats, visit counters, love progress and ranking changes also push derived percentages to
 * GameCenterManager.ReportProgress. Every point award goes through AddCheerLeaderScore, which
 * keeps a running total and reports it with ReportScore. A few static fields hold in-memory state
 * that is shared by all callers and lost when the app restarts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Desc:Some save attribute
/// </summary>
public class GameProgressData : Singleton<GameProgressData>
{
    /// <summary>
    /// Kept in memory only and shared across the whole app; it is never written to PlayerPrefs.
    /// </summary>
    public static int GameLevel = 0;
    public static bool P013PlayParticle = false;
    /// <summary>
    /// PlayerPrefs key under which the selected role key is stored and read back through
    /// SelectRoleKey.
    /// </summary>
    private const string s_datakey_select_role_key = "[select_role_key]";

    public GameProgressData() : base()
    {
    }

    public bool HasEditorModeGuideDone()
    {
        return PlayerPrefs.GetInt("EditorModeGuideDone", 0) == 1;
    }

    public void EditorModeGuideDone()
    {
        PlayerPrefs.SetInt("EditorModeGuideDone", 1);
        PlayerPrefs.Save();
    }

    public string SelectRoleKey
    {
        get { return GetSelectRoleKey(); }
        set { SaveSelectRoleKey(value); }
    }

    protected string GetSelectRoleKey()
    {
        // Falls back to "1001" when no role has been saved yet, so callers always get a usable
        // role key.
        return PlayerPrefs.GetString(s_datakey_select_role_key, "1001");
    }

    protected void SaveSelectRoleKey(string selectRoleKey)
    {
        PlayerPrefs.SetString(s_datakey_select_role_key, selectRoleKey);
        PlayerPrefs.Save();
    }

    protected string ConnectDressKey(string roleKey, string dressType)
    {
        // Builds a per-role, per-slot key: roleKey "1001" with dressType "Top" gives
        // "[Role1001_DressTop]". The "_Dress" segment keeps these keys apart from the "_Hands"
        // keys built from the same arguments.
        return "[Role" + roleKey + "_Dress" + dressType + "]";
    }

    public string QueryDress(string roleKey, string dressType)
    {
        // Returns an empty string when nothing is stored for this role and slot, so callers can
        // test for "no dress chosen".
        return PlayerPrefs.GetString(ConnectDressKey(roleKey, dressType), string.Empty);
    }

    public void SetDress(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectDressKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }

    public void ClearDress(string roleKey, string dressType)
    {
        // Deletes the entry rather than storing an empty value, so a later QueryDress falls back
        // to its empty default.
        PlayerPrefs.DeleteKey(ConnectDressKey(roleKey, dressType));
    }

    protected string ConnectHandsKey(string roleKey, string dressType)
    {
        return "[Role" + roleKey + "_Hands" + dressType + "]";
    }

    public string QueryHands(string roleKey, string dressType)
    {
        // No default is passed here, so Unity's own empty-string default applies when no hands
        // entry exists.
        return PlayerPrefs.GetString(ConnectHandsKey(roleKey, dressType));
    }

    public void SetHands(string roleKey, string dressType, string dressKey)
    {
        PlayerPrefs.SetString(ConnectHandsKey(roleKey, dressType), dressKey);
        PlayerPrefs.Save();
    }

    public void ClearHands(string roleKey, string dressType)
    {
        PlayerPrefs.DeleteKey(ConnectHandsKey(roleKey, dressType));
    }

    public static int FirstTime
    {
        get
        {
            // Defaults to 0 when the key is missing. The setter writes without calling Save.
            return PlayerPrefs.GetInt("FirstTime", 0);
        }
        set
        {
            PlayerPrefs.SetInt("FirstTime", value);
        }

    }

    /// <summary>
    /// 获取加分
    /// </summary>
    /// <returns></returns>
    public int GetRewardHeart()
    {
        return PlayerPrefs.GetInt("RewardHeart", 0);
    }


    /// <summary>
    ///  保存加分
    /// </summary>
    /// <param name="value"></param>
    public void SaveRewardHeart(int value)
    {
        PlayerPrefs.SetInt("RewardHeart", value);
        PlayerPrefs.Save();
    }

    //balance
    public bool ChangeRewardHeart(int changeValue)
    {
        bool IsCanDo = true;
        // Rejects any change that would drive the balance below zero and leaves the stored value
        // untouched; for example, a stored 5 with changeValue -7 gives -2, so the call returns
        // false and 5 stays. A result of exactly 0 is accepted and saved.
        int mTemp = GetRewardHeart() + changeValue;
        if (mTemp < 0)
        {
            IsCanDo = false;       
        }
        else
        {
            PlayerPrefs.SetInt("RewardHeart", mTemp);
            PlayerPrefs.Save();
        }
        return IsCanDo;
    }

    /// <summary>
    /// 获取加分
    /// </summary>
    /// <returns></returns>
    public int GetCollectHeart()
    {
        return PlayerPrefs.GetInt("CollectHeart", 0);
    }


    /// <summary>
    ///  保存加分
    /// </summary>
    /// <param name="value"></param>
    public void SaveCollectHeart(int value)
    {
        PlayerPrefs.SetInt("CollectHeart", value);
        PlayerPrefs.Save();
    }

    //balance
    public bool ChangeCollectHeart(int changeValue)
    {
        bool IsCanDo = true;
        // Same rule as ChangeRewardHeart, applied to "CollectHeart": a negative result returns
        // false without writing, and zero or more is stored and saved.
        int mTemp = GetCollectHeart() + changeValue;
        if (mTemp < 0)
        {
            IsCanDo = false;         
        }
        else
        {
            PlayerPrefs.SetInt("CollectHeart", mTemp);
            PlayerPrefs.Save();
        }
        return IsCanDo;
    }

    public bool IsNewDress(string dressKey)
    {
        // The default of 1 makes every dress count as new until SetIsNewDress(key, false) has
        // stored a 0 for it.
        return PlayerPrefs.GetInt("IsNewDress_" + dressKey, 1) != 0;
    }

    public void SetIsNewDress(string dressKey, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewDress_" + dressKey, isNew ? 1 : 0);
        PlayerPrefs.Save();
    }

    //保存下载的图片名称
    public string PhotoName
    {
        // Fixed string, which is also the PlayerPrefs key that PhotoIndex reads and writes.
        get { return "SavedPhoto"; }
    }

    public static string VideoName
    {
        get { return "SavedVideo"; }
    }

    /// <summary>
    /// 临时存储服装制作时的数据信息
    /// </summary>
    public static string DressName
    {
        get { return "SavedDress"; }
    }

    //保存下载图片的临时存储地址
    public static string PhotoData
    {
        get { return "Data"; }
    }

    public static int PhotoIndex
    {
        get
        {
            // Stored under "SavedPhoto", the same string PhotoName returns. With no default given,
            // Unity returns 0 when nothing has been saved. The setter does not call Save.
            return PlayerPrefs.GetInt("SavedPhoto");
        }
        set
        {
            PlayerPrefs.SetInt("SavedPhoto", value);
        }
    }

    public static int VideoIndex
    {
        get
        {
            // Mirrors PhotoIndex under the "SavedVideo" key, the same string VideoName returns,
            // and also reads 0 when unset.
            return PlayerPrefs.GetInt("SavedVideo");
        }
        set
        {
            PlayerPrefs.SetInt("SavedVideo", value);
        }
    }

	/// <summary>
	/// In-memory only and starts at -1 on every launch; CurrentVideoIndex just reads and writes
	/// this field.
	/// </summary>
	public static int currentVideoIndex = -1;
	public static int CurrentVideoIndex {
		get {
			return GameProgressData.currentVideoIndex;
		}
		set {
			GameProgressData.currentVideoIndex = value;
		}
	}

    /// <summary>
    /// Static and in memory only, so each launch starts again at 11.
    /// </summary>
    public static int SceneIndex = 11;

    //保存的金币数量
    public void SaveGold(float value)
    {
        PlayerPrefs.SetFloat("GoldNum", value);
        PlayerPrefs.Save();
    }
    //取出保存的金币数量
    public float GetGlod()
    {
        // With no default given, Unity returns 0f when no gold amount has been saved.
        return PlayerPrefs.GetFloat("GoldNum");
    }

    //保存使用的人肤色
    public void SaveRoleSkin(int num)
    {
        PlayerPrefs.SetInt("RoleSkin", num);
        PlayerPrefs.Save();
    }
    //取出保存使用的肤色
    public int GetRoleSkin()
    {
        // Skin 1 is used until SaveRoleSkin stores another number.
        return PlayerPrefs.GetInt("RoleSkin", 1);
    }

    //保存玩家ID
    public void SaveRoleName(string value)
    {
        // The name is URL-escaped before storing, so non-ASCII characters are kept as
        // percent-encoded text. GetRoleName reverses this.
        value = WWW.EscapeURL(value);
        PlayerPrefs.SetString("RoleName", value);
        PlayerPrefs.Save();
    }
    //取出保存玩家ID
    public string GetRoleName()
    {
        // The fixed default name also passes through UnEscapeURL; text without escapes comes back
        // unchanged.
        return WWW.UnEscapeURL(PlayerPrefs.GetString("RoleName", "美文"));
    }

    //保存玩家国籍
    public void SaveNation(string value)
    {
        PlayerPrefs.SetString("Nation", value);
        PlayerPrefs.Save();
    }
    //取出保存玩家国籍
    public string GetNation()
    {
        // "country_001" is returned until SaveNation stores a value.
        return PlayerPrefs.GetString("Nation", "country_001");
    }

    //保存玩家选择国籍的分数以及玩家国籍的排行
    public void SaveNationScore(int value)
    {
        // Adds value to the stored total instead of replacing it; a negative value lowers the
        // total.
        PlayerPrefs.SetInt("NationScore", GetNationScore() + value);
        PlayerPrefs.Save();
    }
    public int GetNationScore()
    {
        return PlayerPrefs.GetInt("NationScore", 0);
    }

    //取出玩家粉丝值
    public int GetFans()
    {
        return PlayerPrefs.GetInt("Fans", 0);
    }
    //保存玩家粉丝值
    public void SaveFans(int value)
    {
        // Adds to the stored fan total rather than overwriting it, in the same way as
        // SaveNationScore.
        PlayerPrefs.SetInt("Fans", GetFans() + value);
        PlayerPrefs.Save();
    }

    //保存玩家的排名
    public void SaveRanking(int value)
    {
        // Rewards only when the new rank is equal to or better (lower) than the stored one.
        // Example: stored 200, new 35 adds 165 points through AddRankUpScore, reports (201-35)/200
        // = 0.83 for the top-one achievement, and reports 0.85 for the top-ten one. The new rank
        // is stored whether or not a reward was given.
        if ((GetRanking() - value) >= 0)
        {
            AddRankUpScore(GetRanking() - value);
            AddTopFirstCount((201-value)/200f);
            // value / 10 is integer division, so rank 35 gives 3, then 3/20f = 0.15 and 1 - 0.15 =
            // 0.85. Any rank from 1 to 9 gives 0 and so a full 1.0.
            AddTopTenCount(1f - value / 10 / 20f);
        }       
        PlayerPrefs.SetInt("Ranking", value);
        PlayerPrefs.Save();
    }
    public int GetRanking()
    {
        // An unset ranking reads as 200, the starting point for the first improvement comparison.
        return PlayerPrefs.GetInt("Ranking", 200);
    }

    protected float SumLevelExp()
    {
        // Adds up every LevelTemplate exp entry, giving the experience needed to pass the last
        // level in the list.
        List<LevelTemplate> tres = LevelTemplate.Lis();
        float sumExp = 0;
        for (int i = 0; i < tres.Count; i++)
        {
            sumExp = sumExp + tres[i].exp;
        }
        return sumExp;
    }

    //计算玩家等级
    protected int GetAttrLevel(float value)
    {
        Debug.Log("<color=yellow> ManageData##############value  </color> " + value);
        List<LevelTemplate> tres = LevelTemplate.Lis();
        // Walks the cumulative exp thresholds and returns the first level whose running total
        // reaches value. Example: exps 100 and 200 give thresholds 100 and 300, so value 150 is
        // level 2 and value 100 is level 1.
        float thresholdValue = 0;
        int currentLevel = 0;
        for (int i = 0; i < tres.Count; i++)
        {
            thresholdValue = thresholdValue + tres[i].exp;
            if (value <= thresholdValue)
            {
                currentLevel = i + 1;
                //大于30级，计算仍然按30级计算
                currentLevel = currentLevel > 30 ? 30 : currentLevel;
                break;
            }
        }
        // Stays 0 when value is above the sum of all thresholds or when the template list is
        // empty.
        return currentLevel;
    }
    //保存玩家感染力
    public void SaveInfection(int value)
    {
        int sumValue = GetInfection();
        PlayerPrefs.SetInt("Infection", sumValue + value);
        PlayerPrefs.Save();

        // Reads the total back after saving, so the level comes from the new sum. Level 15 gives
        // 15/30f = 0.5, which AddInfectionCount reports as 50.
        int mLevel = GetAttrLevel(GetInfection());
        AddInfectionCount(mLevel / 30f);
    }
    //取出玩家身上感染力（总值）
    public int GetInfection()
    {
        return PlayerPrefs.GetInt("Infection", 0);
    }

    //设置玩家艺术力
    public void SaveArt(int value)
    {
        int sumValue = GetArt();
        PlayerPrefs.SetInt("Art", sumValue + value);
        PlayerPrefs.Save();

        // Same flow as SaveInfection: the value is added to the Art total, and the level of the
        // new total over 30 is reported through AddArtCount.
        int mLevel = GetAttrLevel(GetArt());
        AddArtCount(mLevel / 30f);
    }
    //取出玩家身上艺术力（总值）
    public int GetArt()
    {
        return PlayerPrefs.GetInt("Art", 0);
    }

    //设置玩家身体素质
    public void SaveBody(int value)
    {
        int sumValue = GetBody();
        PlayerPrefs.SetInt("Body", sumValue + value);
        PlayerPrefs.Save();

        // Same flow for Body: the level of the new total is reported as a fraction of 30 through
        // AddBodyCount.
        int mLevel = GetAttrLevel(GetBody());
        AddBodyCount(mLevel / 30f);
    }
    //取出玩家身上身体素质（总值）
    public int GetBody()
    {
        return PlayerPrefs.GetInt("Body",0);
    }

    //增加玩家感染力
    public void SaveAddInfection(int value)
    {
        // The "Add" totals are kept apart from the base Infection, Art and Body values and report
        // no achievement progress.
        int sumValue = GetAddInfection();
        PlayerPrefs.SetInt("AddInfection", sumValue + value);
        PlayerPrefs.Save();
    }
    //取出玩家身上所增加的感染力
    public int GetAddInfection()
    {
        return PlayerPrefs.GetInt("AddInfection", 0);
    }

    //增加玩家艺术力
    public void SaveAddArt(int value)
    {
        int sumValue = GetAddArt();
        PlayerPrefs.SetInt("AddArt", sumValue + value);
        PlayerPrefs.Save();
    }
    //取出玩家身上账号艺术力
    public int GetAddArt()
    {
        return PlayerPrefs.GetInt("AddArt", 0);
    }

    //增加玩家身体素质
    public void SaveAddBody(int value)
    {
        int sumValue = GetAddBody();
        PlayerPrefs.SetInt("AddBody", sumValue + value);
        PlayerPrefs.Save();
    }
    //取出玩家身上所增加的身体素质
    public int GetAddBody()
    {
        return PlayerPrefs.GetInt("AddBody", 0);
    }

    //清除账号属性初加初始数据
    public void CleanInfo()
    {
        // Resets only the three "Add" totals; the base Infection, Art and Body totals are left
        // unchanged.
        PlayerPrefs.SetInt("AddArt", 0);
        PlayerPrefs.SetInt("AddBody", 0);
        PlayerPrefs.SetInt("AddInfection", 0);
        PlayerPrefs.Save();
    }

    //保存玩家的主界面动画属性
    public void SaveAnimation(string value)
    {
        PlayerPrefs.SetString("Animation", value);
        PlayerPrefs.Save();
    }
    //取出玩家的主界面动画属性
    public string GetAnimation()
    {
        // Returns an empty string when no animation has been saved.
        return PlayerPrefs.GetString("Animation");
    }

    //保存玩家的和照片一起使用的动画
    public void SavePhotoAni(string value)
    {
        PlayerPrefs.SetString("PhotoAni", value);
        PlayerPrefs.Save();
    }
    //取出玩家的和照片一起使用的动画
    public string GetPhotoAni()
    {
        // Returns an empty string when no photo animation has been saved.
        return PlayerPrefs.GetString("PhotoAni");
    }

    //保存玩家在最高分跑道上的最高分
    public static int GetHighestScore()
    {
        // Reads 0 when unset. SaveHighestScore overwrites without comparing, so any check against
        // the previous best is done by the caller.
        return PlayerPrefs.GetInt("HighestScore", 0);
    }
    public static void SaveHighestScore(int score)
    {
        PlayerPrefs.SetInt("HighestScore", score);
        PlayerPrefs.Save();
    }

    //玩家保存获得的距离分
    public static int GetHighestDistance()
    {
        // Reads 0 when unset. SaveHighestDistance overwrites without comparing against the stored
        // value.
        return PlayerPrefs.GetInt("HighestDistance", 0);
    }
    public static void SaveHighestDistance(int Distance)
    {
        PlayerPrefs.SetInt("HighestDistance", Distance);
        PlayerPrefs.Save();
    }

    //玩家是否买过去广告的
    public static bool IsRestore()
    {
        // True only when the stored int is exactly 1; an unset key reads 0, which gives false.
        return PlayerPrefs.GetInt("IsRestore", 0) == 1;
    }
    public static void SetRestore(bool value)
    {
        PlayerPrefs.SetInt("IsRestore", value ? 1 : 0);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// 静音状态
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public static bool GetSoundState(PageNumber page)
    {
        // Each page has its own key, made from "isSoundMute" plus the enum member's name, and an
        // unset page reads as not muted.
        return PlayerPrefs.GetInt("isSoundMute" + page.ToString(), 0) == 1;
    }

    //保存静音状态
    public static void SaveSoundState(PageNumber page, bool isMute)
    {
        PlayerPrefs.SetInt("isSoundMute" + page.ToString(), isMute ? 1 : 0);
        PlayerPrefs.Save();
        // A true WJSound2D.Mute forces the global listener volume to 0 whatever this page's
        // setting is; otherwise the page's flag chooses between 0 and 1.
        if (WJSound2D.Mute)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = isMute ? 0 : 1;
        }
    }


    public int GetHadMaleRoleCount()
    {
        return PlayerPrefs.GetInt("HadMaleRoleCount", 0);
    }

    public void ClearHadMaleRoleCount()
    {
        // Resets the counter without calling Save; the stored role names are left in place.
        PlayerPrefs.SetInt("HadMaleRoleCount", 0);
    }

    public void AddHadMaleRoleCount()
    {
        // Increments the stored count by one and saves.
        int tempCount = GetHadMaleRoleCount() + 1;
        PlayerPrefs.SetInt("HadMaleRoleCount", tempCount);
        PlayerPrefs.Save();
    }

    public void SaveHadMaleRole(string MaleRoleName)
    {
        // Writes the name at count + 1 and only then increments, so names are stored from index 1
        // upward: the first goes to "HadMaleRole_1". GetHadMaleRoleByIndex is valid for indexes 1
        // through the count.
        int tempCount = GetHadMaleRoleCount() + 1;
        PlayerPrefs.SetString("HadMaleRole_" + tempCount, MaleRoleName);
        PlayerPrefs.Save();
        AddHadMaleRoleCount();
    }

    public string GetHadMaleRoleByIndex(int index)
    {
        return PlayerPrefs.GetString("HadMaleRole_" + index);
    }

    //男友的进度
    public int GetMaleLoveProgress(string mMaleName)
    {
        return PlayerPrefs.GetInt(mMaleName + "Love", 0);
    }

    public void AddMaleLoveProgress(string mMaleName, int value)
    {
        // The stored value is still the old one at this point. Example: old 90 plus 15 gives 105,
        // which crosses 100 for the first time and counts one full-love role. It is then stored as
        // 100, so a later call sees old 100 and does not count again.
        int tempValue = GetMaleLoveProgress(mMaleName) + value;



        // The threshold-crossing check only runs for the four names MaleRole01 to MaleRole04;
        // other names are still stored but never counted.
        if (mMaleName == "MaleRole01" && tempValue >= 100 && GetMaleLoveProgress(mMaleName) < 100)
        {
            AddFullLoveCount();
        }

        if (mMaleName == "MaleRole02" && tempValue >= 100 && GetMaleLoveProgress(mMaleName) < 100)
        {
            AddFullLoveCount();
        }

        if (mMaleName == "MaleRole03" && tempValue >= 100 && GetMaleLoveProgress(mMaleName) < 100)
        {
            AddFullLoveCount();
        }

        if (mMaleName == "MaleRole04" && tempValue >= 100 && GetMaleLoveProgress(mMaleName) < 100)
        {
            AddFullLoveCount();
        }

        // Caps progress at 100 before it is reported and stored. Negative results are not clamped.
        tempValue = tempValue >= 100 ? 100 : tempValue;

        if (mMaleName == "MaleRole01")
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid015", tempValue);
        }

        if (mMaleName == "MaleRole02")
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid016", tempValue);
        }

        if (mMaleName == "MaleRole03")
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid017", tempValue);
        }

        if (mMaleName == "MaleRole04")
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid018", tempValue);
        }
        // The role is recorded as the most recently changed one before its new progress is
        // written.
        SetRecentLoveProgressMale(mMaleName);
        PlayerPrefs.SetInt(mMaleName + "Love", tempValue);
        PlayerPrefs.Save();
    }

    //清空男友的进度
    public void ClearMaleLoveProgress(string mMaleName)
    {
        PlayerPrefs.SetInt(mMaleName + "Love", 0);
        PlayerPrefs.Save();
    }

    //记录退出照片界面是的属性。并写日记的时候对比
    public int GetLastQuitDiaryLoveProgress(string mMaleName)
    {
        return PlayerPrefs.GetInt(mMaleName + "LastLove", 0);
    }

    //记录退出照片界面是的属性。并写日记的时候对比
    public void SetLastQuitDiaryLoveProgress(string mMaleName)
    {
        // Copies the current love progress into the "LastLove" slot without calling Save, leaving
        // a baseline to compare against later.
        PlayerPrefs.SetInt(mMaleName + "LastLove", GetMaleLoveProgress(mMaleName));
    }

    public void SetRecentLoveProgressMale(string mMaleName)
    {
        PlayerPrefs.SetString("RecentLoveProgressMale", mMaleName);
        PlayerPrefs.Save();
    }

    public string GetRecentLoveProgressMale()
    {
        return PlayerPrefs.GetString("RecentLoveProgressMale", string.Empty);
    }


    //男生是否开启表情
    public bool IsMaleRoleCanSendEmoji(string mMaleName)
    {
        // Emoji sending counts as enabled only when the stored flag is exactly 1; an unset key
        // reads as disabled.
        return PlayerPrefs.GetInt(mMaleName + "SenderEmoji", 0) == 1;
    }

    public void MaleRoleCanSendEmoji(string mMaleName)
    {
        PlayerPrefs.SetInt(mMaleName + "SenderEmoji", 1);
        PlayerPrefs.Save();
    }

    public void DisableMaleRoleCanSendEmoji(string mMaleName)
    {
        PlayerPrefs.SetInt(mMaleName + "SenderEmoji", 0);
        PlayerPrefs.Save();
    }

    public void DisableAllMaleRoleCantSendEmoji()
    {
        // Clears the emoji flag for every key listed in MaleRoleTemplate, and each clear saves on
        // its own.
        for (int i = 0; i < MaleRoleTemplate.Lis().Count; i++)
        {
            DisableMaleRoleCanSendEmoji(MaleRoleTemplate.Lis()[i].key);
        }
    }

    //对照片播放时间的记录
    public string GetPhotoTimeInfor(string photoInforkey)
    {
        // Returns "1900_1_1" when no time has been recorded for this photo key.
        return PlayerPrefs.GetString("photo" + photoInforkey, "1900_1_1");
    }
    public void SetPhotoTimeInfor(string photoInforkey, string time)
    {
        PlayerPrefs.SetString("photo" + photoInforkey, time);
        PlayerPrefs.Save();
    }

    //判断游戏是否第一次启动 
    public bool IsFirstRunMainScene()
    {
        // First-run flags default to 1, so they read true until disabled. The disable methods
        // write 0 without calling Save.
        return PlayerPrefs.GetInt("IsFirstRunMainScene", 1) == 1;
    }

    public void DisenableFirstRunMainScene()
    {
        PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
    }

    //判断游戏是否第一次启动 
    public static bool IsFirstRunParkour()
    {
        return PlayerPrefs.GetInt("IsFirstRunParkour", 1) == 1;
    }

    public static void DisenableFirstRunParkour()
    {
        PlayerPrefs.SetInt("IsFirstRunParkour", 0);
    }

    public static int AppraiseStart
    {
        // Stored under "LoginTimes" and reads -1 when it has never been set; the setter does not
        // call Save.
        get { return PlayerPrefs.GetInt("LoginTimes", -1); }
        set { PlayerPrefs.SetInt("LoginTimes", value); }
    }

    public static int EnterMainScence
    {
        // Reads 0 when unset; the setter writes without calling Save.
        get { return PlayerPrefs.GetInt("EnterMainScence", 0); }
        set { PlayerPrefs.SetInt("EnterMainScence", value); }
    }

    public static string PlayVedioScene
    {
        get { return PlayerPrefs.GetString("PlayVedioScene", string.Empty); }
        set { PlayerPrefs.SetString("PlayVedioScene", value); }
    }


    //是否已显示过年龄对话框
    public bool IsShowedAgeDialog()
    {
        // True only after SetShoedAgeDialog has stored 1; an unset key reads as false.
        return PlayerPrefs.GetInt("IsShowedAgeDialog", 0) == 1;
    }

    public void SetShoedAgeDialog()
    {
        PlayerPrefs.SetInt("IsShowedAgeDialog", 1);
        PlayerPrefs.Save();
    }

    public bool IsFirstClickPlay()
    {
        return PlayerPrefs.GetInt("IsFirstClickPlay", 1) == 1;
    }

    public void DisenableFirstClickPlay()
    {
        PlayerPrefs.SetInt("IsFirstClickPlay", 0);
    }
    //在真实时间结算时，选择时间可以实时保持到PlayerPref中
    public string GetSignTime(string maleRoleName)
    {
        // Each role has its own key, and the early default date makes an unset time compare as
        // older than any real date.
        return PlayerPrefs.GetString(maleRoleName + "IsSendCommunicationMessage", "1900_01_01");//默认一个很早的时间
    }

    public void SetSignTime(string maleRoleName, string time)
    {
        PlayerPrefs.SetString(maleRoleName + "IsSendCommunicationMessage", time);
        PlayerPrefs.Save();
    }

    public string GetSendEmojiSpecificTime(string maleRoleName,string hour)
    {
        // The hour string is part of the key, so each role and hour pair keeps its own timestamp,
        // with the same early default.
        return PlayerPrefs.GetString(maleRoleName + "SendEmojiSpecificTime"+hour, "1900_01_01");//默认一个很早的时间
    }

    public void SetSendEmojiSpecificTime(string maleRoleName, string hour,string time)
    {
        PlayerPrefs.SetString(maleRoleName + "SendEmojiSpecificTime"+ hour, time);
        PlayerPrefs.Save();
    }

    public string GetLastSelectTimeDateTime(string maleRoleName)
    {
        // Per-role last-selection timestamp with the same early default date as the other time
        // getters.
        return PlayerPrefs.GetString(maleRoleName + "LastSelectTimeDateTime", "1900_01_01");
    }
    public void SetLastSelectTimeDateTime(string maleRoleName, string time)
    {
        PlayerPrefs.SetString(maleRoleName + "LastSelectTimeDateTime", time);
        PlayerPrefs.Save();
    }

    //记录玩家选择的总时间为了和服务器做比较同步时间
    public int GetSelectTime(string maleRoleName)
    {
        // Per-role accumulated select time, which reads 0 when unset.
        return PlayerPrefs.GetInt(maleRoleName + "SelectTime",0);
    }
    public void SetSelectTime(string maleRoleName,int time)
    {
        PlayerPrefs.SetInt(maleRoleName + "SelectTime", time);
        PlayerPrefs.Save();
    }



    //游戏中心的积分

    //进入P009的次数
    public void AddEnterP009SceneCount()
    {
        // Reports count / 10 as a percentage: 3 visits give 30, and 10 give 100. Counts above 10
        // are reported above 100 without a cap.
        int tempCount = GetEnterP009SceneCount() + 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid001", tempCount / 10f*100);
        PlayerPrefs.SetInt("EnterP009SceneCoun", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP009SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP009SceneCoun", 0);
    }

    //进入P005的次数
    public void AddEnterP005SceneCount()
    {
        int tempCount = GetEnterP005SceneCount() + 1;
        // Same pattern with a target of 50 visits, so 25 visits report 50. The P006, P008, P007,
        // P003 and P004 counters below use the same target.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid002", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP005SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP005SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP005SceneCount", 0);
    }

    //进入P006的次数
    public void AddEnterP006SceneCount()
    {
        int tempCount = GetEnterP006SceneCount()+ 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid003", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP006SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP006SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP006SceneCount", 0);
    }

    //进入ChooseRole的次数
    public void AddEnterChooseRoleSceneCount()
    {
        int tempCount = GetEnterChooseRoleSceneCount() + 1;
        // Uses a target of 10 visits, like the P009 counter, so 5 visits report 50.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid004", tempCount / 10f * 100);
        PlayerPrefs.SetInt("EnterChooseRoleSceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterChooseRoleSceneCount()
    {
        return PlayerPrefs.GetInt("EnterChooseRoleSceneCount", 0);
    }

    //进入P008的次数
    public void AddEnterP008SceneCount()
    {
        int tempCount = GetEnterP008SceneCount() + 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid005", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP008SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP008SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP008SceneCount", 0);
    }

    //进入P007的次数
    public void AddEnterP007SceneCount()
    {
        int tempCount = GetEnterP007SceneCount() + 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid006", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP007SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP007SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP007SceneCount", 0);
    }

    //进入P003的次数
    public void AddEnterP003SceneCount()
    {
        int tempCount = GetEnterP003SceneCount() + 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid007", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP003SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP003SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP003SceneCount", 0);
    }

    //进入P004的次数
    public void AddEnterP004SceneCount()
    {
        int tempCount = GetEnterP004SceneCount() + 1;
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid008", tempCount / 50f * 100);
        PlayerPrefs.SetInt("EnterP004SceneCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetEnterP004SceneCount()
    {
        return PlayerPrefs.GetInt("EnterP004SceneCount", 0);
    }

    //进入观看视频的次数
    public void AddVideoCount()
    {
        int tempCount = GetVideoCount() + 1;
        // Video views use a target of 15, so 3 views report 20.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid009", tempCount / 15f * 100);
        PlayerPrefs.SetInt("AddVideoCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetVideoCount()
    {
        return PlayerPrefs.GetInt("AddVideoCount", 0);
    }

    //身体素质
    public void AddBodyCount(float value)
    {
        // Expects a fraction and converts it to a percentage; SaveBody passes level / 30f.
        // AddArtCount and AddInfectionCount follow the same pattern.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid010", value * 100);
    }

    //艺术力
    public void AddArtCount(float value)
    {
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid011", value * 100);
    }

    //感染力
    public void AddInfectionCount(float value)
    {
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid012", value * 100);
    }

    //世界大赛Top10
    public void AddTopTenCount(float value)
    {
        // Receives the top-ten fraction that SaveRanking computes and reports it times 100.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid013", value * 100);
    }

    //世界大赛Top1
    public void AddTopFirstCount(float value)
    {
        // Receives (201 - rank) / 200 from SaveRanking, so rank 1 reports 100 and rank 200 reports
        // 0.5.
        GameCenterManager.GetInstance().ReportProgress("cheerachieveid014", value * 100);
    }

    //男友达到100%的人数
    public void AddFullLoveCount()
    {
        // Only the second, third and fourth full-love roles trigger a report, each a separate
        // achievement set to 100; the first one only increments the count.
        int tempCount = GetFullLoveCount() + 1;

        if (tempCount == 2)
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid019", 100);
        }
        if (tempCount == 3)
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid020", 100);
        }
        if (tempCount == 4)
        {
            GameCenterManager.GetInstance().ReportProgress("cheerachieveid021", 100);
        }
        PlayerPrefs.SetInt("AddFullLoveCount", tempCount);
        PlayerPrefs.Save();
    }
    public int GetFullLoveCount()
    {
        return PlayerPrefs.GetInt("AddFullLoveCount", 0);
    }

    //获取玩家的cheerLeader分数
    public int GetCheerLeaderScore()
    {
        return PlayerPrefs.GetInt("CheerLeaderScore", 0);
    }

    //保存玩家的cheerLeader分数
    public void AddCheerLeaderScore(int value)
    {
        // Every score award ends here. The running total is saved first and then read back, so
        // ReportScore always receives the new cumulative value.
        int tempValue = value + GetCheerLeaderScore();
        PlayerPrefs.SetInt("CheerLeaderScore", tempValue);
        PlayerPrefs.Save();

        GameCenterManager.GetInstance().ReportScore("CheerleaderSuperstar_Leaderboard", GetCheerLeaderScore());
    }



    //进入P001_001得分
    public void AddEnterP001_001Score()
    {
        // Each scene-entry award below adds a fixed number of points through AddCheerLeaderScore.
        AddCheerLeaderScore(3);
    }

    //进入P001_002得分
    public void AddEnterP001_002Score()
    {
        AddCheerLeaderScore(4);
    }

    //进入P001_003得分
    public void AddEnterP001_003Score()
    {
        AddCheerLeaderScore(5);
    }

    //进入P002得分
    public void AddEnterP002Score()
    {
        AddCheerLeaderScore(3);
    }

    public void AddEnterP003Score()
    {
        AddCheerLeaderScore(2);
    }

    public void AddEnterP004Score()
    {
        AddCheerLeaderScore(2);
    }

    public void AddEnterP005Score()
    {
        AddCheerLeaderScore(2);
    }

    public void AddEnterP006Score()
    {
        AddCheerLeaderScore(3);
    }

    public void AddEnterP007Score()
    {
        AddCheerLeaderScore(3);
    }

    //进入P008_001得分
    public void AddEnterP008_001Score()
    {
        AddCheerLeaderScore(3);
    }

    //进入P008_002得分
    public void AddEnterP008_002Score()
    {
        AddCheerLeaderScore(4);
    }

    //进入P008_003得分
    public void AddEnterP008_003Score()
    {
        AddCheerLeaderScore(5);
    }

    //进入P009得分
    public void AddEnterP009Score()
    {
        AddCheerLeaderScore(2);
    }

    //Rank累加 上升了多少Rank加上多少分
    public void AddRankUpScore(int value)
    {
        // Adds one point per rank gained; SaveRanking passes the difference between the old and
        // new rank.
        AddCheerLeaderScore(value);
    }

    //Rank切换国家 上升了多少Rank加上多少分 X2
    public void AddRankCountryUpScore(int value)
    {
        // Doubles the rank gain, so rising 10 ranks adds 20 points.
        AddCheerLeaderScore(value * 2);
    }

    //观看广告获得一件商品
    public void AddBuyOneGetFreeScore()
    {
        // Logs the event through WJUtils and the debug log before awarding 4 points.
        WJUtils.UmengEvent("watchVideo");
        Debug.Log("PPFF Umeng: 看视频");
        AddCheerLeaderScore(4);
    }

    //购买一件商品
    public void AddBuyOneIapScore()
    {
        // Buying one item awards 8 points; buying everything awards 10.
        AddCheerLeaderScore(8);
    }

    //购买所有商品
    public void AddBuyAllIapScore()
    {
        AddCheerLeaderScore(10);
    }

    protected bool IsPopBox()
    {
        // True only when the stored flag is exactly 1. The setters below write without calling
        // Save.
        return PlayerPrefs.GetInt("IsPopBox", 0) == 1;
    }
    protected void SetPopBoxIsTrue()
    {
        PlayerPrefs.SetInt("IsPopBox", 1);
    }

    protected void SetPopBoxIsFalse()
    {
        PlayerPrefs.SetInt("IsPopBox", 0);
    }

    /// <summary>
    /// 数据维护，是否游戏第一次加载
    /// </summary>
    /// <returns></returns>
    public bool IsRunFisrt()
    {
        // Defaults to 1, so this reads true until DisableRunFirst stores 0 and saves.
        return PlayerPrefs.GetInt("IsRunFisrt", 1) == 1;
    }

    public void DisableRunFirst()
    {
        PlayerPrefs.SetInt("IsRunFisrt", 0);
        PlayerPrefs.Save();
    }
}
