/*
 * Builds a table of display strings once per process, keyed by short identifiers, and offers two
 * ways to read it. Dic fills the shared static dictionary on its first call. It picks one of two
 * hard-coded string sets based on the configured language, then returns that same dictionary on
 * every later call. Tem joins its arguments with colons into one exact key and returns the
 * matching entry or null. Lis joins its arguments into a colon-terminated prefix and returns every
 * entry whose key, plus a trailing colon, starts with that prefix. Both lookups call Dic first, so
 * callers never have to set up the table themselves.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Each instance pairs one lookup key with its display text. In the code shown, instances are only
/// created inside Dic, and lookups return those same shared instances rather than copies.
/// </summary>
public class StringsTemplate
{
    /// <summary>
    /// Identifier under which Dic stores the entry. Dic reads this field once, at the moment of the
    /// Add call, to form the dictionary key. Reassigning it later changes what a caller sees on the
    /// instance but does not move the entry to a different dictionary slot.
    /// </summary>
    public string key;
    /// <summary>
    /// The string shown to the player, stored exactly as written. Some values contain embedded "\n"
    /// line breaks, runs of spaces or heart symbols, and a few end with a trailing "\n". Nothing
    /// here trims or reformats them, so whatever renders the text receives these characters
    /// unchanged.
    /// </summary>
    public string text;

    /// <summary>
    /// Leaves both key and text null. Every use in Dic assigns both fields right after construction
    /// and before the instance reaches the dictionary.
    /// </summary>
    public StringsTemplate()
    {
    }

    /// <summary>
    /// The one dictionary that Dic, Lis and Tem all read. It is static, so it is shared by the
    /// whole process. It is protected, so subclasses can reach it as well. It uses the default
    /// string comparer, so lookups are ordinal and case-sensitive: "getfreepanel_0" would not find
    /// "GetFreePanel_0".
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
    /// <summary>
    /// Marks that Dic has already chosen a language and filled msData. Nothing in this class sets
    /// it back to false or clears msData, so the first language chosen stays in effect unless a
    /// subclass resets both of these protected members.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Returns every entry whose key falls under the prefix built from the arguments. Each argument
    /// is turned into text with ToString and followed by a colon. The method scans the whole table
    /// rather than using a hashed lookup, so its cost grows with the number of entries. A new list
    /// is built on each call.
    /// </summary>
    public static System.Collections.Generic.List<StringsTemplate> Lis(params object[] keys)
    {
        // Makes sure the table is filled before it is scanned. Without this call, a Lis that ran
        // before anything else had touched the table would scan an empty dictionary and return an
        // empty list.
        Dic();
        // Collects the prefix that keys are matched against. Every argument contributes its text
        // plus a closing colon, so the prefix always ends with a colon unless no arguments were
        // passed.
        System.Text.StringBuilder tStringBuilder = new System.Text.StringBuilder();
        // With no arguments the loop does not run and the builder stays without characters. Every
        // key then passes the StartsWith test below, and the whole table is returned. A null
        // argument throws at the ToString call before any matching happens.
        foreach (object one in keys)
        {
            // Worked example: Lis("chat_001") builds "chat_001:". Lis("a", 2) builds "a:2:". Every
            // argument is followed by a colon, including the last one.
            tStringBuilder.Append(one.ToString()).Append(":");
        }

        // A fresh list for the matches. It is returned even when nothing matched, so callers
        // receive an empty list rather than null.
        System.Collections.Generic.List<StringsTemplate> tItems = new System.Collections.Generic.List<StringsTemplate>();
        // Matches come out in the dictionary's enumeration order. The Dictionary type makes no
        // promise that this order is the order in which Dic added the entries, so callers that
        // need a particular order should sort the result themselves.
        foreach (KeyValuePair<string, StringsTemplate> item in msData)
        {
            // Appending a colon to each key makes a match end at a segment boundary. For example,
            // with prefix "chat_001:", key "chat_001" becomes "chat_001:" and matches, while a key
            // such as "chat_0010" would become "chat_0010:" and not match. In the same way,
            // "title_005:" matches "title_005" but not "title_005_1". None of the keys added in
            // Dic contains a colon, so with one argument at most one entry matches, and with two
            // or more arguments no entry matches.
            if ((item.Key.ToString() + ":").StartsWith(tStringBuilder.ToString()))
            {
                // Adds the shared entry object itself, not a copy. Changing its text through the
                // returned list changes what later calls to Tem and Lis return for that key.
                tItems.Add(item.Value);
            }
        }

        // The list may be empty. Its length is zero or one whenever exactly one argument is given,
        // because keys in this table never contain a colon.
        return tItems;
    }

    /// <summary>
    /// Fills msData on the first call and returns it every time. The returned object is the live
    /// shared dictionary, not a snapshot, so anything a caller adds to it or removes from it
    /// changes what Tem and Lis see from then on.
    /// </summary>
    public static Dictionary<string, StringsTemplate> Dic()
    {
        // Only the first call takes this branch. Every later call skips straight to the return and
        // hands back the table as it was filled.
        if (!msIsInit)
        {
            // The flag is raised before any entries are added. If an Add call below threw partway
            // through, for example on a repeated key, the flag would stay true. Later calls would
            // then skip filling and return only the entries added before the exception.
            msIsInit = true;

            // One variable is reused for every entry. Each assignment of a new instance replaces
            // the reference, and the previous instance stays reachable only through msData.
            StringsTemplate tData;

            // Reads the configured language from the settings object and lowercases its text, so
            // the comparison below does not depend on the casing of that value's name. This is
            // read once, on the first call only, so a language change made afterwards has no
            // effect on the table already built.
            string tLanguage = TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower();
            // Exactly one branch runs, and it decides which text every key maps to. Both branches
            // use the same key names, so code calling Tem or Lis does not need to know which
            // language was chosen.
            switch (tLanguage)
            {
                // This case fires only when the lowercased language text is exactly "chinese". Any
                // other value, including a differently spelled or unknown language, falls through
                // to the default branch below.
                case "chinese"://中文
                    // Each entry is built the same way: create an instance, set key and text, then
                    // Add it under its own key. Dictionary.Add throws on a key that is already
                    // present, so every key must appear at most once within a branch. The two
                    // branches never both run, so the same key can and does appear once in each.
                    tData = new StringsTemplate();
                    // The chat keys use three-digit, zero-padded numbers. A caller that composes a
                    // key must use the padded form: Tem("chat_001") finds this entry, while
                    // Tem("chat_1") and Tem("chat", "001") do not. The second of those builds
                    // "chat:001", which is a different key.
                    tData.key = "chat_001";
                    tData.text = "啊！对不起！ ";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_002";
                    // Embedded "\n" sequences are real newline characters in the stored text. Code
                    // that measures or wraps this text sees them as line breaks.
                    tData.text = "啊！居然是校园最受欢迎、\n最帅气的足球队队长威廉！！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_003";
                    tData.text = "我没事儿！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_004";
                    tData.text = "啊我…我会努力的！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_005";
                    tData.text = "这是我第一次把自己的心意传递出去！\n好紧张啊！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_006";
                    tData.text = "嗨…我…想送你一个礼物！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_007";
                    tData.text = "这是个不错的开端！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_008";
                    tData.text = "嗨~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_009";
                    tData.text = "啊谢谢你！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_010";
                    tData.text = "啊他打听到了我的名字！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_011";
                    tData.text = "这个是为你制作的小礼物……";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_012";
                    tData.text = "噢…我感觉我快要无法呼吸了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_013";
                    tData.text = "啊啦啦队规定不能吃甜食（叹气）…";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_014";
                    tData.text = "那就破例一次吧~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_015";
                    tData.text = "噢！刚刚的比赛你完成的太出色了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_016";
                    tData.text = "这是我的……（被打断）";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_017";
                    tData.text = "可以的……";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_018";
                    tData.text = "啊！这真是美好的一天！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_019";
                    tData.text = "谢谢你~这是给你的小礼物~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_020";
                    tData.text = "噢天哪！你太打动我了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_021";
                    tData.text = "噢我愿意！我当然愿意！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_022";
                    tData.text = "是我太不小心！你没伤着吧？ ";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_023";
                    tData.text = "球队还要训练，我得赶紧离开了！\n很期待你们的加油助威哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_024";
                    tData.text = "啊……好漂亮的爱心！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_025";
                    tData.text = "谢谢你为我准备的礼物！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_026";
                    tData.text = "嗨！我经常注意到你！你们啦啦队很厉害呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_027";
                    tData.text = "上次比赛结束后，我认真看了你制作的爱心！其实，\n我也很喜欢你…";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_028";
                    tData.text = "所以……比赛结束后可以请你\n去吃甜品屋今天限量的甜甜圈吗~？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_029";
                    tData.text = "来嘛~破例一次，你会喜欢上甜蜜的感受的。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_030";
                    tData.text = "都是你的啦啦队的功劳啊！你们是球队的天使！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_031";
                    tData.text = "我可以拥抱你吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_032";
                    tData.text = "啊！宝贝！你的表演真的太吸引人了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_033";
                    tData.text = "噢谢谢你！我愿意一辈子都收集你做的爱心！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_034";
                    tData.text = "你…你可以做我的女朋友吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // A single non-numbered key. Lookups must name it exactly, because no composed
                    // form of Tem or Lis arguments produces it from parts.
                    tData.key = "logowords";
                    tData.text = "啦啦队少女 – 和明星校草恋爱啦！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The title keys are added in several separate runs throughout this branch
                    // rather than in one block. Where an entry is added makes no difference to
                    // lookups by key, only to how the source is laid out.
                    tData.key = "title_001";
                    tData.text = "选择你最喜欢的啦啦队队员吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The talk keys continue at talk_030 and later further down, after the main
                    // entries. Their numeric order in keys does not follow the order in which they
                    // are added.
                    tData.key = "talk_001";
                    tData.text = "这是我第一次参加啦啦队的演出！真是太令人兴奋了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_002";
                    tData.text = "让我好好准备准备，什么样的服装才可以吸引威廉的注意呢？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_003";
                    tData.text = "啊！快看！获得了1颗代表啦啦操实力的星星！当获得足够的星星时就可以参与啦啦队演出啦！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_004";
                    tData.text = "可我现在只想将自己的心意告诉威廉！对了，给他制作一个可以记住我的情书吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_005";
                    tData.text = "星星已经足够、情书制作完毕！是时候去球场展示自己的啦啦队啦！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_006";
                    tData.text = "噢！\n威廉毕业之后\n会直接保送到\n常青藤学府！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_007";
                    tData.text = "我也要多多练习、带领我的啦啦队走出校门、名扬四海！这样就可以选择就读威廉所在的大学啦！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_008";
                    tData.text = "我的指甲在训练中断掉了，你可以帮我做一个新的指甲吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_009";
                    tData.text = "女孩子的日记本里面总有很多小秘密~让我们一起将这些秘密丰富起来吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_010";
                    tData.text = "这次的成绩真令人自豪！还要保持训练哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_011";
                    tData.text = "发挥超常！继续突破吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_012";
                    tData.text = "不错哟！\n还有上升空间呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_013";
                    tData.text = "噢我的上一个动作好像不太完美，下次训练的时候得多多练习！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_014";
                    tData.text = "明天就要给比赛助威了，今天想好好休息一下呢~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_015";
                    tData.text = "今天训练之后还没有放松呢，你可以帮我做一个水疗吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_016";
                    tData.text = "噢我的发型都乱掉了，可以帮我重新做一个新的发型吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_017";
                    tData.text = "我想尝试尝试新的挑染呢！可以帮帮我吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_018";
                    tData.text = "下一次啦啦操希望以火热为主题，可以帮我换一套红色的服饰吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_019";
                    tData.text = "最近突然流行穿一个闪亮亮的鞋子，可以帮我选选吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_020";
                    tData.text = "噢刚刚有些出汗，我的妆有些糊掉了。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_021";
                    tData.text = "你觉得我的妆容是不是还可以再独特、再夸张一点儿？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_022";
                    tData.text = "我想去训练馆，顺便看看新的妆容是不是合适新的动作呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_023";
                    tData.text = "嗨该带我去训练啦！最新的动作还没能跟得上音乐节奏呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_024";
                    tData.text = "噢我的指甲断掉了，正好换个新的款式呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_025";
                    tData.text = "我想试试当下流行的高光指甲油，可以帮我做一个美甲吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_026";
                    tData.text = "这么好的妆容，怎么能不拍照留作纪念呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_027";
                    tData.text = "是时候去拍照啦！我的杂志封面要美美的！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_028";
                    tData.text = "噢最近是不是对某位队长疏忽了？再不出手小心他被其他女孩抢走哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_029";
                    tData.text = "我突然想到一句漂亮的、爱意满满的诗词，快让我去把它写下来！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The commu keys run from 001 to 030 in one contiguous block, added in numeric
                    // order.
                    tData.key = "commu_001";
                    tData.text = "早安哟";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_002";
                    tData.text = "你在哪儿呀？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_003";
                    tData.text = "我们一起去吃点什么吧~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_004";
                    tData.text = "放学见！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_005";
                    tData.text = "我真希望现在就能见到你！\n我一秒钟也不想等啦！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_006";
                    tData.text = "如果下场比赛我能去的话，\n我会带着啦啦队为你加油的！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_007";
                    tData.text = "你的笑容是世界上最美的事物，\n我真想把它珍藏起来~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_008";
                    tData.text = "你只是对着我笑，我就\n仿佛拥有了全世界。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_009";
                    tData.text = "早啊！我的阳光小美女！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_010";
                    tData.text = "今天起这么早~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_011";
                    tData.text = "睡得好吗小可爱？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_012";
                    tData.text = "刚在训练呢，累死我了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_013";
                    tData.text = "我在走廊里，正往你那儿去（抛媚眼）";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_014";
                    tData.text = "休息室呢，接下来是一场恶战咯！\n为我加油吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_015";
                    tData.text = "我想念门口的甜品店了";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_016";
                    tData.text = "那就约在学校的食堂吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_017";
                    tData.text = "哈哈哈等你下课哟";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_018";
                    tData.text = "好的，放学见！迫不及待想见你！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_019";
                    tData.text = "我也是的，亲爱的~\n但不可以不认真听课哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_020";
                    tData.text = "你就在我的心里呀，所以\n你每时每刻都拥有着我。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_021";
                    tData.text = "我的比赛刚结束，给我一点时间\n让我飞奔过去找你！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_022";
                    tData.text = "噢，真希望你能来。\n没有你的助威，比赛都是失色的！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_023";
                    tData.text = "你太暖心了~谢谢你！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_024";
                    tData.text = "那就太棒了，能有你的啦啦队在场，\n我会势如破竹！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_025";
                    tData.text = "哈哈哈，等会儿就能见面了，等着我哦。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_026";
                    tData.text = "你这么说我会害羞的哟~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_027";
                    tData.text = "哦不，我亲爱的，\n你忘了还有你的笑容吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_028";
                    tData.text = "你是我的天使，将爱情的光洒落在我身边。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_029";
                    tData.text = "就像歌里唱的“我一见你就笑”，\n爱是藏不住的。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_030";
                    tData.text = "亲爱的，我愿意用这辈子\n来倾听你的每一句话。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The main keys run from 001 to 009.
                    tData.key = "main_001";
                    tData.text = "明星竞技馆";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_002";
                    tData.text = "水疗馆";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_003";
                    tData.text = "美发店";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_004";
                    tData.text = "更衣室";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_005";
                    tData.text = "美妆店";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_006";
                    tData.text = "训练馆";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_007";
                    tData.text = "美甲沙龙";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_008";
                    tData.text = "摄影棚";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_009";
                    tData.text = "制作信纸";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The talk keys resume here, after the main block. The position of an Add in
                    // the source has no effect on dictionary lookup.
                    tData.key = "talk_030";
                    tData.text = "还没有足够的星星开始啦啦操！我需要去提升自己、获得更多的星星呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_031";
                    tData.text = "我的排名还不够开启这个等级的啦啦队呢，看来得继续努力呀！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_002";
                    tData.text = "校园啦啦队";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_003";
                    tData.text = "北美啦啦队";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_004";
                    tData.text = "国际啦啦队";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_005";
                    tData.text = "今天训练什么曲目呢？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // A key with an extra underscore suffix is a separate key of its own.
                    // Lis("title_005") returns only the entry for "title_005", because the colon
                    // boundary stops the prefix from reaching into "title_005_1".
                    tData.key = "title_005_1";
                    tData.text = "快随着音乐舞动起来吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The reward keys start at 000 rather than 001, giving four keys from
                    // reward_000 to reward_003. A caller that builds these keys from a number
                    // needs zero-padding to three digits for the lookup to succeed.
                    tData.key = "reward_000";
                    tData.text = "再接再厉";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_001";
                    tData.text = "厉害";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_002";
                    tData.text = "太棒啦";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_003";
                    tData.text = "十分完美";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_006";
                    tData.text = "训练评分";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_007";
                    tData.text = "校园丽人";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_008";
                    tData.text = "宝贝风尚";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_009";
                    tData.text = "国际新星";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_032";
                    tData.text = "噢！我的形体值还不能解锁这个摄影棚呢！训练馆能获得形体值！现在要前往吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The new keys run from 001 to 010 in one contiguous block.
                    tData.key = "new_001";
                    tData.text = "体育：“校草”艾迪克斯一球成名！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_002";
                    tData.text = "校园：北美运动会赛季即将来临！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_003";
                    tData.text = "体育：世界级球赛进入尾声！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_004";
                    tData.text = "校园：啦啦队成员为争一姐不择手段！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_005";
                    tData.text = "娱乐：啦啦队队长萝拉一跃成为大众偶像！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_006";
                    tData.text = "娱乐：震惊！啦啦队队长和球星谈恋爱了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_007";
                    tData.text = "体育：校园橄榄球赛将在本周开启！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_008";
                    tData.text = "校园：向啦啦队学习！多运动保持好身材！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_009";
                    tData.text = "体育：球星获奖后求婚！一石二鸟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_010";
                    tData.text = "娱乐：常青藤录取传奇校花，轰动全国！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_010";
                    tData.text = "情书送给谁好呢？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The mrright keys combine a two-digit group number and a three-digit item
                    // number, such as mrright01_000. The shared label keys mrright_bir,
                    // mrright_girl, mrright_comm and mrright_like have no group number and are
                    // interleaved with the numbered entries in this branch.
                    tData.key = "mrright01_000";
                    tData.text = "❤威廉❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_000";
                    tData.text = "奥利弗❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_000";
                    tData.text = "艾迪克斯";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_000";
                    tData.text = "雅各布❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_001";
                    tData.text = "力比高中足球队队长";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // This label key is shared by every group rather than repeated per group. A
                    // caller looks it up once by its exact name.
                    tData.key = "mrright_bir";
                    tData.text = "生日❤❤：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_002";
                    // A display string only. Nothing in this class parses it or treats it as a
                    // value of any kind.
                    tData.text = "2004年4月8日";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_003";
                    tData.text = "获得奖项：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_004";
                    // Heart symbols are part of the stored text and are returned along with the
                    // words around them.
                    tData.text = "❤❤❤❤❤❤力比杯青少年组足球先生。本校十大风云人物❤❤❤❤❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_girl";
                    tData.text = "喜欢的女孩：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_005";
                    tData.text = "安静、清新";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_comm";
                    tData.text = "喜欢的通讯❤❤❤：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_006";
                    tData.text = "发表情包";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_like";
                    tData.text = "兴趣爱好：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_007";
                    tData.text = "小提琴";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // Group 02 uses items 001 through 006. Group 01 above also has an item 007,
                    // and group 03 stops at 005, so the number of items differs between groups.
                    tData.key = "mrright02_001";
                    tData.text = "力比大学篮球队队长";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_002";
                    tData.text = "2001年10月10日";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_003";
                    tData.text = "❤❤❤❤❤❤十大最受欢迎大学生。青少年篮球联赛最佳❤❤❤❤❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_004";
                    tData.text = "热情、火辣";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_005";
                    tData.text = "简短的讯息";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_006";
                    tData.text = "雷鬼舞";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_001";
                    tData.text = "职业棒球手";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_002";
                    tData.text = "1998年10月17日";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_003";
                    tData.text = "❤❤❤❤❤❤十大最受欢迎棒球手。连续七年力比金手套奖❤❤❤❤❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_004";
                    tData.text = "可爱、独特";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_005";
                    tData.text = "钢琴和绘画";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_001";
                    tData.text = "天才橄榄球手";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_002";
                    tData.text = "2001年1月11日";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_003";
                    tData.text = "❤❤❤❤❤❤力比橄榄球联盟年度最佳。百年橄榄球天才少年❤❤❤❤❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_004";
                    tData.text = "摇滚、疯狂";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_005";
                    tData.text = "动情的讯息";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_006";
                    tData.text = "读书和咖啡";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The photo keys use a two-digit group and a three-digit item, with four items
                    // in each of four groups. The text of several entries ends with or contains
                    // "\n".
                    tData.key = "photo01_001";
                    tData.text = "啦啦队准备中！\n拍到了威廉射门！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_002";
                    tData.text = "哈哈哈哈我和他~\n校园最佳情侣~";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_003";
                    tData.text = "我们要一起参加\n校园舞会了！紧张！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_004";
                    // This text ends with a trailing newline, which is kept as part of the value.
                    tData.text = "这是我人生中最美妙的一天\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_001";
                    tData.text = "这个角度！我的上帝啊！\n我一定是摄影天才！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_002";
                    tData.text = "天哪快看！\n奥利弗在为我担忧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_003";
                    tData.text = "他太高啦，穿15厘米\n高跟鞋才能肩并肩";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_004";
                    tData.text = "戒指太大了！幸福的重量\n将要压断无名指！！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_001";
                    tData.text = "美丽的少女不可以\n生气哟！会长抬头纹！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_002";
                    tData.text = "我感觉他在看我！\n他正在看我！！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_003";
                    tData.text = "是选择小蛮腰？\n还是蓝莓蛋糕与王子殿下？！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_004";
                    tData.text = "我的人生可能……\n只缺穿着白裙子的照片了吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_001";
                    tData.text = "看我发现了什么！\n雅各布的另一面！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_002";
                    tData.text = "我俩幸运色是蓝色？\n明天知道如何装扮了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_003";
                    tData.text = "橄榄球帽子真的很重哦！\n向他借来戴着呢！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_004";
                    tData.text = "啊啊啊他说了那句话！…\n今天的球场都是粉色的！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // A base key and its "_1" suffixed companion are separate entries. Each one
                    // must be looked up by its full name.
                    tData.key = "talk_033";
                    tData.text = "上一封情书还未送出，是否希望重新制作情书？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_033_1";
                    tData.text = "（重新制作情书将扣除上一封情书获得的好感度）";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_034";
                    tData.text = "您的摄像机空间已满，是否删除最久远的啦啦操视频？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_035";
                    tData.text = "此次啦啦操的视频未能存储。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_036";
                    tData.text = "当动作落入圆圈时，点击下面对应动作图标。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The forui numbers are not contiguous: after forui_031 the next key added is
                    // forui_036. A lookup such as Tem("forui_033") therefore finds nothing and
                    // returns null.
                    tData.key = "forui_001";
                    tData.text = "（空）";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_002";
                    tData.text = "2级解锁";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_003";
                    tData.text = "3级解锁";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_004";
                    tData.text = "5级解锁";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_005";
                    tData.text = "排名：前500名";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_006";
                    tData.text = "排名：前100名";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_007";
                    tData.text = "排名：前10名";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_008";
                    tData.text = "形体值";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_009";
                    tData.text = "艺术感";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_010";
                    tData.text = "感染力";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_011";
                    tData.text = "个人信息";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_012";
                    tData.text = "修改信息";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_011";
                    tData.text = "等级";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_012";
                    tData.text = "满级";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_013";
                    // The arrow characters are literal text within the string, not markup.
                    tData.text = "隐私政策 ->";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_014";
                    tData.text = "排行";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_013";
                    tData.text = "世界排行榜";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_014";
                    tData.text = "游戏暂停";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // forui_045 is added between title_014 and forui_015. Its number does not
                    // match its position in the source, which has no effect on lookups.
                    tData.key = "forui_045";
                    tData.text = "名次";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_015";
                    tData.text = "粉丝数";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_016";
                    tData.text = "姓名";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_017";
                    tData.text = "国家";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_018";
                    tData.text = "分数";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_019";
                    tData.text = "上榜视频";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_020";
                    tData.text = "次赞";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_038";
                    tData.text = "已经成功的保存到了相册！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_039";
                    tData.text = "没有保存成功！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_001";
                    tData.text = "超值3折";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_002";
                    tData.text = "已购买";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_003";
                    tData.text = "迷你商店";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_004";
                    tData.text = "想做的更好吗？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_021";
                    tData.text = "点击跳过对话";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_022";
                    tData.text = "点此输入";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_023";
                    tData.text = "开始游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_024";
                    tData.text = "免费获得";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_025";
                    tData.text = "更多游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_026";
                    tData.text = "分享";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_027";
                    tData.text = "邮件";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_028";
                    tData.text = "照片";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_005";
                    // The internal spaces are stored as written and reach the display unchanged.
                    tData.text = "商   店";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_006";
                    tData.text = "完整版";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_006_2";
                    tData.text = "（解锁全部游戏内容并移除广告！）";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_007";
                    tData.text = "解锁所有服饰、饰品";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_007_2";
                    tData.text = "化妆品、运动员等资源";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_008";
                    tData.text = "解锁所有比赛动作";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_009";
                    tData.text = "解锁水疗馆游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_010";
                    tData.text = "解锁摄影棚游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_011";
                    tData.text = "解锁美甲游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_012";
                    tData.text = "移除广告";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_013";
                    tData.text = "恢复购买";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_029";
                    tData.text = "联系我们";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_030";
                    tData.text = "关注我们";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_031";
                    tData.text = "为我们点赞";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The number in the text is part of the display string only. Nothing in this
                    // class reads or adds up that value.
                    tData.key = "forui_036";
                    tData.text = "形体值 +30";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_037";
                    tData.text = "形体值 +40";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_038";
                    tData.text = "形体值 +60";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_039";
                    tData.text = "粉丝数 +1000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_040";
                    tData.text = "粉丝数 +3000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_041";
                    tData.text = "粉丝数 +10000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_015";
                    tData.text = "提示";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_042";
                    tData.text = "粉丝数 +20";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_043";
                    tData.text = "粉丝数 +30";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_044";
                    tData.text = "粉丝数 +50";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_016";
                    tData.text = "信息";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // These keys use mixed case. Because the dictionary compares keys
                    // case-sensitively, callers must match the exact casing, "GetFreePanel", for
                    // the lookup to succeed.
                    tData.key = "GetFreePanel_0";
                    tData.text = "需要累计观看完视频";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_1";
                    tData.text = "永久获得游戏";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_watch";
                    tData.text = "继续观看";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_get";
                    tData.text = "兑换";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_con";
                    tData.text = "连接中…";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_017";
                    // The leading spaces are stored as written. Nothing in this class trims them.
                    tData.text = "      选择你想参加的啦啦队吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_040";
                    tData.text = "最近学校的训练很辛苦呢，我都迫不及待要上场了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_041";
                    tData.text = "队长给我安排了一个领舞的位置，我得好好表现表现！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_042";
                    tData.text = "噢能容纳一个州的球迷的赛场果然很大！害的我有点儿小紧张了！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_043";
                    tData.text = "这次观众贵宾席有常青藤大学的啦啦队教练呢！我得好好表现！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_044";
                    tData.text = "我们是为国际巨星助威的宝贝们！加油加油！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_045";
                    tData.text = "这是国际的舞台！这是属于我们的舞台！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_046";
                    tData.text = "在啦啦操结束后给心爱的他赠送自己制作的情书，有机会获得专属照片哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_018";
                    tData.text = "选择你喜欢的杂志封面吧！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_018_1";
                    tData.text = "真是适合摄影的好日子！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_019";
                    tData.text = "你几岁了？";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_020";
                    tData.text = "请告诉我们你的年纪\n以便我们提供适当的游戏内容。";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_019_1";
                    tData.text = "年纪：";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_047";
                    tData.text = "前往制作信纸小游戏，可以获得好感度哟！";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_014";
                    tData.text = "无限啦啦操次数";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // This key is separate from forui_028 and can carry a different text. In this
                    // branch both keys happen to hold the same string, while in the default branch
                    // they differ.
                    tData.key = "forui_028_01";
                    tData.text = "照片";
                    msData.Add(tData.key, tData);
                    // Ends the first branch. Only one set of strings is ever loaded into msData.
                    break;
                // The fallback for every language value other than "chinese". It adds the same
                // keys with English text so that lookups behave the same in either language.
                default://英文
                    // The same construction pattern as the first branch. A repeated key here would
                    // also make Add throw, and because the flag was already set, that would leave
                    // the table partly filled.
                    tData = new StringsTemplate();
                    tData.key = "chat_001";
                    tData.text = "Oh, sorry!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_002";
                    // The English text for a key can differ in length and phrasing from its
                    // counterpart in the other branch, and sometimes has no line breaks where the
                    // other one has them. Layout code cannot assume the same line count for both
                    // languages.
                    tData.text = "Oh my, it's William, the captain of School Soccer Team. He's absolutely the most popular and handsome one in the school.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_003";
                    tData.text = "Yeah!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_004";
                    tData.text = "Alright, see you then!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_005";
                    tData.text = "This is the first time I give him a gift. I need to calm down.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_006";
                    tData.text = "Hi, I have a gift for you.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_007";
                    tData.text = "That's a good start.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_008";
                    tData.text = "Hi!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_009";
                    tData.text = "Thank you!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_010";
                    tData.text = "Oh, my goodness. He knows me.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_011";
                    tData.text = "I made this for you.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_012";
                    tData.text = "Oh, he's taking my breath away.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_013";
                    tData.text = "I'm sorry, we cheerleaders are not allowed to do that.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_014";
                    tData.text = "Ok then.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_015";
                    tData.text = "You've done a great job!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_016";
                    tData.text = "This is...";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_017";
                    tData.text = "Yes…";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_018";
                    tData.text = "What a nice day!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_019";
                    tData.text = "Thank you. This is for you.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_020";
                    tData.text = "I am deeply touched by your words.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_021";
                    tData.text = "Mmm, I... I do.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_022";
                    tData.text = "It's okay. Are you all right?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_023";
                    tData.text = "Oh, I really need to get to the training. See you in the match.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_024";
                    tData.text = "Wow, so lovely.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_025";
                    tData.text = "Thank you, I love it.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_026";
                    tData.text = "Hi! Your cheerleading club is amazing.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_027";
                    tData.text = "You're so sweet. In fact, I like you too.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_028";
                    tData.text = "Let's go eat donuts at the dessert house after the match.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_029";
                    tData.text = "Just once and you'll love the sweet feeling.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_030";
                    tData.text = "Thanks. You cheerleaders really are angels.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_031";
                    tData.text = "Is it okay if I give you a hug?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_032";
                    tData.text = "What a wonderful performance!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_033";
                    tData.text = "Oh, so cute. I love everything you make.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "chat_034";
                    tData.text = "Will you be my girlfriend?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "logowords";
                    // The same identifier as in the first branch. Only the text changes between
                    // languages.
                    tData.text = "Cheerleader Superstar - Fall in Love with Football CPT";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_001";
                    tData.text = "Pick your favorite cheerleader!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_001";
                    tData.text = "This is gonna be my first performance. I'm so excited!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_002";
                    tData.text = "What should I wear to get William's attention?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_003";
                    tData.text = "Congratulations, you got a star! Try to get more to attend the performance.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_004";
                    tData.text = "I wanna tell William how I feel. How about writing a love letter?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_005";
                    tData.text = "You've won enough stars. Now it's time to show what you've got.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_006";
                    tData.text = "It's said William will be recommended for admission to one of Ivy League Schools after graduation.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_007";
                    tData.text = "I gotta practice more and try to be qualified to study in William's college.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_008";
                    tData.text = "One of my nails was broken during training. Can you make a new one for me?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_009";
                    tData.text = "Diaries are always full of little secrets. Let's make more.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_010";
                    tData.text = "That's awesome! Keep trying!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_011";
                    // Embedded newlines and heart symbols appear in this branch's text for some
                    // keys whose counterparts in the other branch have neither.
                    tData.text = "Amazing! Keep it up!\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_012";
                    tData.text = "Good job! Try harder next time.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_013";
                    tData.text = "Well done! Practice more please.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_014";
                    // This value includes several line breaks, so it takes more than one line if
                    // shown as stored.
                    tData.text = "Let's relax!❤❤\n❤❤\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_015";
                    tData.text = "The training is so tiring, do me a SPA please.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_016";
                    tData.text = "I want a new hairstyle please.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_017";
                    tData.text = "Highlights count a lot to a hairstyle, right?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_018";
                    tData.text = "I wanna try a red outfit.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_019";
                    tData.text = "Please pick me a pair of blazing shoes for me.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_020";
                    tData.text = "Cosmetics are my favorite.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_021";
                    tData.text = "How's my makeup?\n❤❤\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_022";
                    tData.text = "Practice makes perfect!\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_023";
                    tData.text = "It's time for training!\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_024";
                    tData.text = "I wanna have my nails done.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_025";
                    tData.text = "I love manicure!\n❤❤\n❤❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_026";
                    tData.text = "Would you please take a photo for me?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_027";
                    tData.text = "I'm invited for a magazine cover shoot.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_028";
                    tData.text = "I wanna write a letter to the captain.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_029";
                    tData.text = "How about writing a romantic love poem?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The commu keys run from 001 to 030, as in the first branch.
                    tData.key = "commu_001";
                    tData.text = "Good morning!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_002";
                    tData.text = "Where are you?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_003";
                    tData.text = "Shall we have dinner together?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_004";
                    tData.text = "Let's meet after school!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_005";
                    tData.text = "I wanna see you now!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_006";
                    tData.text = "Hope to see you in the next match.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_007";
                    tData.text = "Your smile is the best gift for me.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_008";
                    tData.text = "What will you do this weekend?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_009";
                    tData.text = "Morning!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_010";
                    tData.text = "You're up early.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_011";
                    tData.text = "Did you sleep well last night?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_012";
                    tData.text = "I was training right now. I'm so tired now.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_013";
                    tData.text = "Outside your classroom. (Winking)";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_014";
                    tData.text = "In the lounge. We're gonna go through a tough fight. Wish me luck!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_015";
                    tData.text = "I'd like to have some dessert first.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_016";
                    tData.text = "How about the school canteen?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_017";
                    tData.text = "Alright!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_018";
                    tData.text = "I can't wait to see you.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_019";
                    tData.text = "Me too. But we gotta focus on study now.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_020";
                    tData.text = "You'll always have me!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_021";
                    tData.text = "Just wait for a moment.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_022";
                    tData.text = "It won't be long.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_023";
                    tData.text = "I'm sure we will.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_024";
                    tData.text = "With you, we'll win an overwhelming victory.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_025";
                    tData.text = "Then, I shall laugh a little more.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_026";
                    tData.text = "Thank you for saying that.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_027";
                    tData.text = "Your smile means a lot to me too.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_028";
                    tData.text = "Be with you!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_029";
                    tData.text = "Have no idea. What do you say?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "commu_030";
                    tData.text = "Let's go to the cinema.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // The main keys run from 001 to 009, the same key set as in the first branch.
                    tData.key = "main_001";
                    tData.text = "Stadium";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_002";
                    tData.text = "SPA";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_003";
                    tData.text = "Hair Salon";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_004";
                    tData.text = "Dress Up";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_005";
                    tData.text = "Beauty Salon";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_006";
                    tData.text = "Training";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_007";
                    tData.text = "Nail Salon";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_008";
                    tData.text = "Photo Studio";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "main_009";
                    tData.text = "Love Letter";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_030";
                    tData.text = "Sorry, you don't have enough stars! Get your skills improved and earn more stars!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_031";
                    tData.text = "It's not available yet! Keep working to improve your ranking!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_002";
                    tData.text = "School Cheerleader";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_003";
                    tData.text = "North American Cheerleader";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_004";
                    tData.text = "International Cheerleader";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_005";
                    tData.text = "Which would you like to practice?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_005_1";
                    tData.text = "Let's dance to the music!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // Like the first branch, the reward keys start at 000.
                    tData.key = "reward_000";
                    tData.text = "Average!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_001";
                    tData.text = "Good!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_002";
                    tData.text = "Great!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "reward_003";
                    tData.text = "Perfect!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_006";
                    tData.text = "SCORE";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_007";
                    tData.text = "Campus Beauty";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_008";
                    tData.text = "American Icon";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_009";
                    tData.text = "World Superstar";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_032";
                    tData.text = "Sorry! You need more Fitness to unlock the photo studio! Training will earn you Fitness! Start now?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_001";
                    tData.text = "Sports: A rising star in the world of sports!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_002";
                    tData.text = "Campus: The North American Games is coming!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_003";
                    tData.text = "Sports: The World Championship is coming to an end!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_004";
                    tData.text = "Campus: Cheerleaders fight for leadership!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_005";
                    tData.text = "Entertainment: A cheerleader icon!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_006";
                    tData.text = "Entertainment: A cheerleader superstar fall in love with football captain!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_007";
                    tData.text = "Sports: The Campus Football Season will come soon!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_008";
                    tData.text = "Campus: Be a cheerleader, keep a good figure!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_009";
                    tData.text = "Sports: A football star has made a proposal!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "new_010";
                    tData.text = "Entertainment: A cheerleader is admitted to an Ivy League School!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_010";
                    tData.text = "Who shall receive this letter?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // In this branch the name text has no heart symbols, while its counterpart in
                    // the first branch has them. Text content is not kept identical in form
                    // between languages.
                    tData.key = "mrright01_000";
                    tData.text = "William";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_000";
                    tData.text = "Oliver❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_000";
                    tData.text = "Atticus";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_000";
                    tData.text = "Jacob❤";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_001";
                    tData.text = "Soccer Captain of Torvilor High School";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    // In this branch the four shared label keys are added together, before the
                    // numbered group entries. That differs from the interleaved order of the first
                    // branch, but lookups by key are unaffected.
                    tData.key = "mrright_bir";
                    tData.text = "Birthday:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_girl";
                    tData.text = "Ideal Girl❤:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_comm";
                    tData.text = "Communication:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright_like";
                    tData.text = "Hobby❤:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_002";
                    tData.text = "Apr 8, 2004";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_003";
                    tData.text = "Awards:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_004";
                    tData.text = "Top Soccer Player of Torvilor Cup Youth Group, One of Ten Top Students";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_005";
                    tData.text = "Quiet, Gentle";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_006";
                    tData.text = "Emoji";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright01_007";
                    tData.text = "Violin";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_001";
                    tData.text = "Basketball Captain of Torvilor University";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_002";
                    tData.text = "Oct 10, 2001";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_003";
                    tData.text = "One of Ten Most Popular College Students, Top Player of Teenage Basketball Association";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_004";
                    tData.text = "Passionate, Cool";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_005";
                    // The same text may be stored under more than one key, here and again at
                    // mrright04_005. Only the keys have to be unique, not the values.
                    tData.text = "SMS";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright02_006";
                    tData.text = "Reggae";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_001";
                    tData.text = "Professional Baseball Player";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_002";
                    tData.text = "Oct 17, 1998";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_003";
                    tData.text = "One of Ten Most Popular Baseball Players, Seven Successive Winner of Torvilor Gold Glove Award";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_004";
                    tData.text = "Cute, Special";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright03_005";
                    tData.text = "Piano, Painting";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_001";
                    tData.text = "Talented Football Player";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_002";
                    tData.text = "Jan 11, 2001";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_003";
                    tData.text = "Top Player of Torvilor Football League, Centennial Football Genius";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_004";
                    tData.text = "Rock, Crazy";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_005";
                    tData.text = "SMS";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "mrright04_006";
                    tData.text = "Reading, Coffee";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_001";
                    // A trailing "\n" is kept as part of the value, as in several photo entries in
                    // this branch.
                    tData.text = "Nice shot, William!\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_002";
                    tData.text = "He and I, \nthe Best Campus Couple.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_003";
                    tData.text = "The school prom, \nwe are coming!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo01_004";
                    tData.text = "It's the best day of my life!\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_001";
                    tData.text = "Look at this picture! \nI'm a genius!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_002";
                    tData.text = "See? Oliver cares about me.\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_003";
                    tData.text = "He's so tall. \nSo I have to wear high heels.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo02_004";
                    tData.text = "This ring symbolizes our love.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_001";
                    tData.text = "No anger, no wrinkles.\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_002";
                    tData.text = "He's looking at me. \nYeah, he is.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_003";
                    tData.text = "Blueberry cake and Mr. Right. \nPerfect!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo03_004";
                    tData.text = "All I need is a wedding dress!\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_001";
                    tData.text = "Look what I have found.\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_002";
                    tData.text = "Blue is our lucky color.\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_003";
                    tData.text = "Football cap is really heavy.\n";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "photo04_004";
                    tData.text = "Oh, he says the most \nromantic words.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_033";
                    tData.text = "Your last letter hasn't been sent, wanna write a new one?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_033_1";
                    // Parentheses are part of the stored text.
                    tData.text = "(The glamor points of last letter will be gone if you start over)";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_034";
                    tData.text = "Out of memory. Wanna delete some?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_035";
                    tData.text = "The video fails to be saved.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_036";
                    tData.text = "Tap the right move below when it falls into the circle.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_001";
                    // Stored in lowercase, exactly as written.
                    tData.text = "empty";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_002";
                    // The run of spaces inside the text is kept as written.
                    tData.text = "Unlock at   level 2";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_003";
                    tData.text = "Unlock at   level 3";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_004";
                    tData.text = "Unlock at   level 5";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_005";
                    tData.text = "Ranking: Top 500";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_006";
                    tData.text = "Ranking: Top 100";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_007";
                    tData.text = "Ranking: Top 10";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_008";
                    tData.text = "Fitness";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_009";
                    tData.text = "Art";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_010";
                    tData.text = "Glamor";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_011";
                    tData.text = "PROFILE";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_012";
                    tData.text = "EDIT PROFILE";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_011";
                    tData.text = "Level";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_012";
                    tData.text = "Top Level";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_013";
                    tData.text = "Privacy ->";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_014";
                    tData.text = "Ranking";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_013";
                    tData.text = "WORLD RANKING";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_014";
                    tData.text = "PAUSE";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_045";
                    tData.text = "Rank";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_015";
                    tData.text = "Fans";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_016";
                    tData.text = "Name";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_017";
                    tData.text = "Country";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_018";
                    tData.text = "Score";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_019";
                    tData.text = "Top Video";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_020";
                    tData.text = "Likes";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_038";
                    tData.text = "Successfully saved it to the album!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_039";
                    tData.text = "Unable to save it!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_001";
                    // The discount is expressed in words only. Nothing in this class computes or
                    // checks it against the store's prices.
                    tData.text = "70% off";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_002";
                    tData.text = "Purchased";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_003";
                    tData.text = "Mini Store";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_004";
                    tData.text = "Wanna Do Better?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_021";
                    tData.text = "Tap to skip";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_022";
                    tData.text = "You can type here";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_023";
                    // Stored in lowercase, like the forui_001 text above.
                    tData.text = "play";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_024";
                    tData.text = "Get Free";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_025";
                    tData.text = "More Games";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_026";
                    tData.text = "Share";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_027";
                    tData.text = "E-mail";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_028";
                    // This branch gives forui_028 and forui_028_01 different texts, whereas the
                    // first branch gives both the same text.
                    tData.text = "Photos";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_005";
                    tData.text = "Store";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_006";
                    tData.text = "Full Version";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_006_2";
                    tData.text = "(Unlock Everything & Remove Ads!)";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_007";
                    tData.text = "Unlock All Costumes,";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_007_2";
                    tData.text = "Accessories & Characters";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_008";
                    tData.text = "Unlock All Moves";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_009";
                    tData.text = "Unlock SPA";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_010";
                    tData.text = "Unlock Studio";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_011";
                    tData.text = "Unlock Nail Salon";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_012";
                    tData.text = "No Ads!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_013";
                    tData.text = "Restore";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_029";
                    tData.text = "Contact Us";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_030";
                    tData.text = "Like Us";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_031";
                    tData.text = "Rate Us";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_036";
                    tData.text = "Fitness +30";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_037";
                    tData.text = "Fitness +40";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_038";
                    tData.text = "Fitness +60";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_039";
                    tData.text = "Fans +1000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_040";
                    tData.text = "Fans +3000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_041";
                    tData.text = "Fans +10000";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_015";
                    tData.text = "TIP";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_042";
                    tData.text = "Fans +20";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_043";
                    tData.text = "Fans +30";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_044";
                    tData.text = "Fans +50";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_016";
                    tData.text = "INFO";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_0";
                    tData.text = "You need to watch the videos";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_1";
                    tData.text = "Permanently get the game";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_watch";
                    tData.text = "Watch Now!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_get";
                    tData.text = "Get";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "GetFreePanel_con";
                    tData.text = "Connecting...";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_017";
                    // In this branch the title_017 text has no leading spaces, unlike its
                    // counterpart in the first branch.
                    tData.text = "Select Competition!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_040";
                    tData.text = "It's gonna be my show time!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_041";
                    tData.text = "I'll do my best!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_042";
                    tData.text = "What a huge place! I'm a little nervous now.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_043";
                    tData.text = "This will be a good chance for me to be known by the Ivy League Schools.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_044";
                    tData.text = "Look at our superstars. Come on, girls!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_045";
                    tData.text = "This is gonna be our stage!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_046";
                    tData.text = "You'll have a chance to get your romantic photos by sending out love letters.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_018";
                    tData.text = "Pick your favorite magazine cover.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_018_1";
                    tData.text = "What a nice day for taking pictures!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_019";
                    tData.text = "How old are you?";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_020";
                    tData.text = "Please let us know your age\nso that we can tailor this game appropriately.";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "title_019_1";
                    tData.text = "Age:";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "talk_047";
                    tData.text = "Go to the Love Letter mini game and win glamor points!";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "store_014";
                    tData.text = "Unlimited Access to the Stadium";
                    msData.Add(tData.key, tData);

                    tData = new StringsTemplate();
                    tData.key = "forui_028_01";
                    // The last Add in this branch. A key added here becomes available through Tem
                    // and Lis only once this whole fill has completed, on the first call to Dic.
                    tData.text = "Portrait";
                    msData.Add(tData.key, tData);
                    // Ends the fallback branch. Control then reaches the shared return with the
                    // table filled in one language.
                    break;
            }
        }

        // Returns the shared dictionary itself. On the first call it is the one just filled, and
        // on every later call it is the same object, whatever callers may have changed in it
        // since.
        return msData;
    }

    /// <summary>
    /// Looks up one entry by an exact key built from the arguments. The first argument's text
    /// starts the key, and each further argument is appended after a colon. It returns the stored
    /// shared instance, or null when no entry has that key.
    /// </summary>
    public static StringsTemplate Tem(params object[] keys)
    {
        // Fills the table on first use so that a lookup made before any other access still finds
        // entries.
        Dic();
        // The key always starts from the first argument. Calling Tem with no arguments throws an
        // index exception here, and a null first argument throws when its ToString is called.
        System.Text.StringBuilder tStringBuilder = new System.Text.StringBuilder(keys[0].ToString());
        // With exactly one argument, the key is that argument's text alone, with no colon added.
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Worked example: Tem("chat_001") looks up "chat_001". Tem("reward", 3) looks up
                // "reward:3". Because no key added in Dic contains a colon, any call with two or
                // more arguments looks up a key that is not in this table and returns null.
                tStringBuilder.Append(":").Append(keys[i].ToString());
            }
        }

        StringsTemplate tItem;
        // A single hashed, ordinal, case-sensitive lookup. It does not scan the table the way Lis
        // does.
        if (msData.TryGetValue(tStringBuilder.ToString(), out tItem))
        {
            // The shared instance is returned, so changing its text affects every later lookup of
            // the same key.
            return tItem;
        }

        // Returned for any key that was never added, including a mistyped key, a differently cased
        // key or any multi-part key. Callers must check for null before reading the text field.
        return null;
    }
}
