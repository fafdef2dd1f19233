/*
 * Plain settings and progress record with public auto-properties. GetDefaultSaveData builds the
 * first-run state: it sets flags, volumes, level, timers and counters, allocates several
 * collections, then maps the device's system language to a LanguageType value. Properties it does
 * not touch keep their C# defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class SaveData
{
    private string systemLanguage;
    private static SaveData instance;

    public bool MuteBgm { get; set; }
    public bool MuteEffect { get; set; }
    public float BgmVolume { get; set; }
    public float EffectVolume { get; set; }
    //等级,经验在背包
    public int Level { get; set; }
    public int Exp { get; set; }
    //每天领取时间,数目
    public int GetDairyCount { get; set; }
    public int LastGetDairyDay { get; set; }
    public DateTime LastGetDairyTime { get; set; }

    //雇佣员工最高级别
    public int MaxEmployeeLevel { get; set; }

    //是否为第一次玩
    public bool FirstGame { get; set; }
    //是否为第一次进去
    public bool FirstGoInside { get; set; }

    //离开时间
    public DateTime LeftTime { get; set; }
    //庆典倒计时
    public DateTime CelebrationStartTime { get; set; }
    //庆典cd
    public DateTime CelebrationColdTime { get; set; }
    //排名更新冷却时间
    public DateTime RankStartTime { get; set; }
    public DateTime RankWorldStartTime { get; set; }  
    //加速冷却时间
    public DateTime SpeedStartTime { get; set; }
    //快递冷却时间 任务冷却时间
    public DateTime ExpressStartTime { get; set; }
    public DateTime TaskUpdateTime { get; set; }
    //每日金币领取标记
    public List<bool> HasGetDailyGold { get; set; }
    //当前的星期几
    public DayOfWeek CurrentWeek { get; set; }
    //总加速时间
    public float SpeedUpTotalTime { get; set; }
    //建造加速时间
    public float SpeedBuildTime { get; set; }
    //钱奖
    public float MoneyTime { get; set; }
    //成就进度表
    public List<int> AchievementList { get; set; }
    //已领取奖励表
    public List<bool> GetAchievementRewardList { get; set; }
    //背包界面
    //存储背包界面位置
    public List<RectTransform> transformPanel { get; set; }
    //已领取Pvp奖励
    public List<bool> GetPvpRankRewardList { get;set;}
    //任务id
    public List<int> TaskList { get; set; }
    //已领取任务奖励
    public List<bool> GetTaskRewardList { get; set; }
    //已领取BUFF奖励
    public List<bool> GetBuffList { get; set; }
    //解锁的庆典装饰
    public List<bool> UnlockCelebrationList { get; set; }
    //猫服装持续时间
    public Dictionary<int,float> catPurchasePrice { get; set; }
    //猫服装余额
    public float purchasePriceIncrement { get; set; }
    //cd

    public DateTime lastSupplyTime { get; set; }
    //当前剧情播放进度
    public int StoryIdx { get; set; }
    //语言类型
    public int Language { get; set; }
    /// <summary>
    /// 初始化赋值
    /// </summary>
    /// <returns></returns>
    public static SaveData GetDefaultSaveData()
    {
        // A new instance starts with every list and dictionary null and every DateTime at
        // DateTime.MinValue; only the members assigned below change.
        SaveData data = new SaveData();
        data.MuteBgm = false;
        data.MuteEffect = false;
        data.FirstGame = true;
        data.FirstGoInside = true;
        data.BgmVolume = 1;
        data.EffectVolume = 1;
        data.Level = 1;
        data.Exp = 0;
        data.MaxEmployeeLevel = 1;
        // Each DateTime.Now call reads the clock again, so these timestamps can differ by a few
        // ticks.
        data.LeftTime = DateTime.Now;
        data.CelebrationStartTime = DateTime.Now;
        data.CelebrationColdTime = DateTime.Now;
        data.TaskUpdateTime = DateTime.Now;
        data.RankStartTime = DateTime.Now;
        data.ExpressStartTime = DateTime.Now;
        data.SpeedStartTime = DateTime.Now;
        data.RankWorldStartTime = DateTime.Now;

        // Seven false entries. The capacity argument only presizes the list; the initializer
        // supplies the items.
        data.HasGetDailyGold = new List<bool>(7) { false, false, false, false,
                                                   false, false, false};
        // GetDairyCount, LastGetDairyDay and CurrentWeek are not assigned and stay 0, which for
        // DayOfWeek is Sunday.
        data.SpeedUpTotalTime = 0;
        data.SpeedBuildTime = 0;
        data.MoneyTime = 0;
        data.AchievementList = new List<int>();
        data.GetAchievementRewardList = new List<bool>();
        // Both achievement lists start with one entry each, 0 and false, so they begin at equal
        // length.
        data.AchievementList.Add(0);
        data.GetAchievementRewardList.Add(false);
        // GetPvpRankRewardList, TaskList, GetTaskRewardList, GetBuffList and UnlockCelebrationList
        // are not created here and are null in the returned object.
        data.transformPanel = new List<RectTransform>();
        data.catPurchasePrice = new Dictionary<int, float>();
        data.purchasePriceIncrement = 0.07f;
        // -1 lies below any valid zero-based index.
        data.StoryIdx = -1;
        
        // Compares the name of Unity's SystemLanguage value, so only the six exact names below
        // match. Any other language, ChineseSimplified and ChineseTraditional included, leaves
        // Language at 0.
        string currentSystemLanguage = Application.systemLanguage.ToString();
        #region 多语言
        // These are separate ifs, but one string equals at most one literal, so at most one branch
        // assigns.
        if (currentSystemLanguage == "Chinese")
        {
            //中文
            data.Language = (int)LanguageType.ZH;
        }
        if (currentSystemLanguage == "English")
        {
            //英语
            data.Language = (int)LanguageType.EN;
        }
        if (currentSystemLanguage == "Japanese")
        {
            //日本语
            data.Language = (int)LanguageType.JA;
        }
        if (currentSystemLanguage == "French")
        {
            //法文
            data.Language = (int)LanguageType.FR;
        }        
        if (currentSystemLanguage == "Korean")
        {
            //韩语
            data.Language = (int)LanguageType.KO;
        }
        if (currentSystemLanguage == "German")
        {
            //德语
            data.Language = (int)LanguageType.DE;
        }
        #endregion
        //第一次游戏的默认cd
        data.lastSupplyTime = System.DateTime.Now;
        return data;
    }
}
