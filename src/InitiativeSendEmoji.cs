/*
 * Decides when each male role from MaleRoleTemplate is flagged in GameProgressData as able to send
 * an emoji message, using the role's love progress, the time since the game started and the local
 * clock. Awake first calls DisableAllMaleRoleCantSendEmoji. It then refreshes each role's daily
 * chosen hour (12 or 16) when the stored date is not today, builds one MaleRole entry per role and
 * starts a 0.1 s poll. Each poll refreshes mTimeStartUp and runs two checks per role. One check
 * sends at elapsed-session marks that depend on the role's progress tier. The other sends at whole
 * hours of the wall clock, and a date stored per role and hour limits that to once a day. Both
 * checks raise the flag through SetMaleRoleSendEmoji, and MessageButton polls that flag to show
 * the phone button.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 电话发信息时间记录器
/// </summary>
public class InitiativeSendEmoji:MonoBehaviour {

    /// <summary>
    /// Seconds since startup, read from Time.realtimeSinceStartup at the start of every poll; every
    /// elapsed-time threshold and send interval below is compared against it.
    /// </summary>
    protected float mTimeStartUp;            //记录游戏启动时间
    protected float mLastTimeStartUp;        //记录最近一次游戏启动的时间   退出游戏后不记录时间
    /// <summary>
    /// Shared by all roles, not kept per role. The first role in the 90–99 tier to reach 120 s sets
    /// it. Any other role in that tier then skips the two-minute send and first sends once 180 s
    /// have passed since its last send time of 0.
    /// </summary>
    protected bool mIsOver2Mins;             //是否是游戏启动的第二分钟
    /// <summary>
    /// Shared by all roles. The first 25-minute send in any of the 50–89 tiers clears it. That ends
    /// the elapsed-time sends of those tiers for every role for the rest of the session, but it
    /// does not affect the 90+ tiers or the hourly checks.
    /// </summary>
    protected bool mIsCanSendEmoji = true;


    /// <summary>
    /// Filled in template order, so position i matches MaleRoleTemplate.Lis()[i], which the poll
    /// loop relies on.
    /// </summary>
    protected List<MaleRole> mMaleRoleList = new List<MaleRole>();

    protected int mSpeTime = -1; //客户端随机选择登录时间    

    /// <summary>
    /// Must complete before polling starts, because CheckSendEmojiTime indexes mMaleRoleList by
    /// template position.
    /// </summary>
    protected void Awake() {


        Singleton<GameProgressData>.Instance.DisableAllMaleRoleCantSendEmoji();

        for (int i = 0; i < MaleRoleTemplate.Lis().Count; i++) {
            string mRoleName = MaleRoleTemplate.Lis()[i].key;
            //获取记录
            float timeTemp = 0;

            // The stored value is expected as year, month and day joined by underscores, the same
            // shape this method writes when the day changes. A value with fewer than three parts,
            // or with a part that is not a number, throws in the parsing below.
            string lastSelectTime = Singleton<GameProgressData>.Instance.GetLastSelectTimeDateTime(mRoleName);
            string[] timeTempStr = lastSelectTime.Split('_');
            int y = int.Parse(timeTempStr[0]);
            int m = int.Parse(timeTempStr[1]);
            int d = int.Parse(timeTempStr[2]);

            //当前日期和记录时间比较 判断是否在同一天
            if (y == DateTime.Today.Year && (m == DateTime.Today.Month && d == DateTime.Today.Day)) {
                //在同一天
            }
            else {
                //不在同一天  则需重新获取每日时间

                string timetempStr = DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;
                // Storing today's date means later launches on the same day keep the hour chosen
                // now instead of drawing a new one.
                Singleton<GameProgressData>.Instance.SetLastSelectTimeDateTime(mRoleName, timetempStr);

                // Gives 12 when WJUtils.RandomInt(2) returns 1 and 16 otherwise. This hour is the
                // one the 50–79 tiers use for their daily whole-hour send in
                // CheckSendEmojiSpecificTime.
                int randomTime = WJUtils.RandomInt(2) == 1 ? 12 : 16;
                Singleton<GameProgressData>.Instance.SetSelectTime(mRoleName, randomTime);

            }


            // timeTemp is 0 here, so every role's last send time starts at the session start. That
            // lets tests such as "last send < 120" pass for the first mark.
            MaleRole temp = new MaleRole(mRoleName, timeTemp);
            mMaleRoleList.Add(temp);
        }


        // Cancelling first keeps a second Awake call from stacking a second poll.
        CancelInvoke("CheckSendEmojiTime");
        // The 0.1 s period gives the whole-hour checks many chances during minute 0. The
        // stored-date checks keep those repeated hits to a single send.
        InvokeRepeating("CheckSendEmojiTime", 0.0f, 0.1f);
    }


    /// <summary>
    /// For each role, the progress check runs before the clock check, and both may flag the same
    /// role in one poll.
    /// </summary>
    protected void CheckSendEmojiTime() {
        mTimeStartUp = Time.realtimeSinceStartup;

        //检查所有男友的通讯等级   
        for (int i = 0; i < MaleRoleTemplate.Lis().Count; i++) {

            CheckSendEmojiMaleRoleLoveProgress(mMaleRoleList[i].maleRoleName, i);

            CheckSendEmojiSpecificTime(mMaleRoleList[i].maleRoleName, i);
        }

    }
    /// <summary>
    /// Tiers by progress: 100 sends whenever more than 120 s have passed since the last send. 90–99
    /// sends at 120 s, then every 180 s. 80–89, 70–79, 60–69 and 50–59 each send once at fixed
    /// minute marks, with fewer marks in lower tiers. Below 50 nothing is sent.
    /// </summary>
    protected void CheckSendEmojiMaleRoleLoveProgress(string maleName, int index) {
        int mForceProgress = Singleton<GameProgressData>.Instance.GetMaleLoveProgress(maleName);
        if (mForceProgress == 100) {
            //通信了100% 后间隔
            if (mTimeStartUp - mMaleRoleList[index].mLastSendTime > 120) {
                SetMaleRoleSendEmoji(maleName, true);
                mMaleRoleList[index].mLastSendTime = mTimeStartUp;
            }

        }
        else if (mForceProgress >= 90) {

            if (mTimeStartUp >= 120 && !mIsOver2Mins) {
                SetMaleRoleSendEmoji(maleName, true);
                mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                mIsOver2Mins = true;
            }

            if (mIsOver2Mins && mTimeStartUp - mMaleRoleList[index].mLastSendTime > 3  * 60) {
                SetMaleRoleSendEmoji(maleName, true);
                mMaleRoleList[index].mLastSendTime = mTimeStartUp;
            }
            
        }
        else if (mForceProgress >= 80) {
            if (mIsCanSendEmoji) {
                // The else-if chain tests the highest mark first, so one poll sends at most once.
                // Example: last send 420 s, now 660 s. The 25, 20 and 15 minute tests fail, and
                // 600 ≤ 660 with 420 < 600 passes. The last send becomes 660, which puts every
                // lower mark behind it.
                if (mTimeStartUp >= 25 * 60 && mMaleRoleList[index].mLastSendTime < 25 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    // Clearing the shared flag makes this the last elapsed-time send this session
                    // for every role in tiers 50–89, not just this one.
                    mIsCanSendEmoji = false;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 20 * 60 && mMaleRoleList[index].mLastSendTime < 20 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 15 * 60 && mMaleRoleList[index].mLastSendTime < 15 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 10 * 60 && mMaleRoleList[index].mLastSendTime < 10 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 6 * 60 && mMaleRoleList[index].mLastSendTime < 6 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 2 * 60 && mMaleRoleList[index].mLastSendTime < 2 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }

            }


        }
        else if (mForceProgress >= 70) {
            if (mIsCanSendEmoji) {
                if (mTimeStartUp >= 25 * 60 && mMaleRoleList[index].mLastSendTime < 25 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    mIsCanSendEmoji = false;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 15 * 60 && mMaleRoleList[index].mLastSendTime < 15 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 10 * 60 && mMaleRoleList[index].mLastSendTime < 10 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 6 * 60 && mMaleRoleList[index].mLastSendTime < 6 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 2 * 60 && mMaleRoleList[index].mLastSendTime < 2 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
            }

        } else if (mForceProgress >= 60) {
            if (mIsCanSendEmoji) {
                if (mTimeStartUp >= 25 * 60 && mMaleRoleList[index].mLastSendTime < 25 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    mIsCanSendEmoji = false;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 15 * 60 && mMaleRoleList[index].mLastSendTime < 15 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 8 * 60 && mMaleRoleList[index].mLastSendTime < 8 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 2 * 60 && mMaleRoleList[index].mLastSendTime < 2 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
            }

        } else if (mForceProgress >= 50) {

            if (mIsCanSendEmoji) {
                if (mTimeStartUp >= 25 * 60 && mMaleRoleList[index].mLastSendTime < 25 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    mIsCanSendEmoji = false;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 10 * 60 && mMaleRoleList[index].mLastSendTime < 10 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
                else if (mTimeStartUp >= 2 * 60 && mMaleRoleList[index].mLastSendTime < 2 * 60) {
                    mMaleRoleList[index].mLastSendTime = mTimeStartUp;
                    SetMaleRoleSendEmoji(maleName, true);
                }
            }

        }

    }
    /// <summary>
    /// Progress 80 or more sends at 10:00, 12:00 and 16:00 local time, recorded under the keys
    /// "10", "12" and "16". Progress 50–79 sends at the role's stored hour under the key "SPE". A
    /// send happens only during minute 0 of that hour while the game is running. A missed minute is
    /// not made up later.
    /// </summary>
    protected void CheckSendEmojiSpecificTime(string maleName, int index) {

        int mForceProgress = Singleton<GameProgressData>.Instance.GetMaleLoveProgress(maleName);
        if (mForceProgress >= 80 ) {

            if (DateTime.Now.Hour == 16 ) {
                if (DateTime.Now.Minute == 0) {
                    if (!CheckTimeSendEmoji(maleName, "16")) {
                        
                        Debug.LogFormat("<color=orange>整点 ： {0}   发送消息 </color>", DateTime.Now.Hour);
                        
                        // Writing today's date under this hour's key makes CheckTimeSendEmoji
                        // return true for the rest of the day, so the repeated polls during minute
                        // 0 do not send again.
                        string timeTempStr = DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;
                        SetTimeSendEmoji(maleName, "16", timeTempStr);
                        SetMaleRoleSendEmoji(maleName, true);
                    }
                    
                }
            }else if (DateTime.Now.Hour == 12 ) {
                if (DateTime.Now.Minute == 0) {
                    if (!CheckTimeSendEmoji(maleName, "12")) {
                        
                        Debug.LogFormat("<color=orange>整点 ： {0}   发送消息 </color>", DateTime.Now.Hour);
                        
                        string timeTempStr = DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;
                        SetTimeSendEmoji(maleName, "12", timeTempStr);
                        SetMaleRoleSendEmoji(maleName, true);
                    }
                    
                }
            }
            else if (DateTime.Now.Hour == 10) {
                if (DateTime.Now.Minute == 0) {
                    if (!CheckTimeSendEmoji(maleName, "10")) {
                        
                        Debug.LogFormat("<color=orange>整点 ： {0}   发送消息 </color> ", DateTime.Now.Hour);
                        
                        string timeTempStr = DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;
                        SetTimeSendEmoji(maleName, "10", timeTempStr);
                        SetMaleRoleSendEmoji(maleName, true);
                    }
                    
                }
            }
            

        }else if (mForceProgress >= 50) {

            if (DateTime.Now.Hour == Singleton<GameProgressData>.Instance.GetSelectTime(maleName)) {
                if (DateTime.Now.Minute == 0) {
                    if (!CheckTimeSendEmoji(maleName, "SPE")) {
                        
                        Debug.LogFormat("<color=orange>整点 ： {0}   发送消息 </color>", Singleton<GameProgressData>.Instance.GetSelectTime(maleName));
                        string timeTempStr = DateTime.Today.Year + "_" + DateTime.Today.Month + "_" + DateTime.Today.Day;
                        SetTimeSendEmoji(maleName, "SPE", timeTempStr);
                        SetMaleRoleSendEmoji(maleName, true);
                    }
                    
                }
            }

        }


    }


    /// <summary>
    /// Both checks raise a role's flag only through this call to
    /// GameProgressData.MaleRoleCanSendEmoji.
    /// </summary>
    protected void SetMaleRoleSendEmoji(string maleRoleName, bool isSend) {

        Singleton<GameProgressData>.Instance.MaleRoleCanSendEmoji(maleRoleName);

    }


    protected void SetTimeSendEmoji(string maleRoleName, string hour,string time) {
        Singleton<GameProgressData>.Instance.SetSendEmojiSpecificTime(maleRoleName, hour, time);
    }

    /// <summary>
    /// Returns true only when the date stored for this role and key is today. The parsing expects
    /// the same underscore-joined year, month and day shape as in Awake.
    /// </summary>
    protected bool  CheckTimeSendEmoji(string maleRoleName , string hour ) {
        //已发送
        string[] timeTempStr = Singleton<GameProgressData>.Instance.GetSendEmojiSpecificTime(maleRoleName,hour).Split('_');
        int y = int.Parse(timeTempStr[0]);
        int m = int.Parse(timeTempStr[1]);
        int d = int.Parse(timeTempStr[2]);
        if (y == DateTime.Today.Year && (m == DateTime.Today.Month && d == DateTime.Today.Day)) {
            return true;
        } else {
            //没有发送
            return false;
        }
    }

}


/// <summary>
/// Per-role session state. mLastSendTime is measured in seconds since startup, like mTimeStartUp,
/// and it resets with each launch because Awake builds new entries.
/// </summary>
public class MaleRole {

    public string maleRoleName;
    public float mLastSendTime;


    public int mSpeTime;

    public MaleRole(string name, float lastTime) {

        maleRoleName = name;
        mLastSendTime = lastTime;

        // Read when Awake builds the entry, so it already reflects any hour Awake stored for today
        // just before.
        mSpeTime = Singleton<GameProgressData>.Instance.GetSelectTime(maleRoleName);
    }
}
