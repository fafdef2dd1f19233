/*
 * Reads ad placement settings from a text resource, keeps the ANDROID row, and runs a
 * rewarded-video pool and an interstitial pool built on the Wind ads SDK. The singleton's
 * constructor parses the data. Init then starts the SDK and preloads both pools. The Play methods
 * walk each pool round-robin from a cursor and show the first ready ad. Each ad has its own
 * listener object, which reaches back through Instance to run the stored finish callback and to
 * reload the slot just before the cursor. Init must run before any Play call, because the pools
 * stay empty until then and playback does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using Wind.Advertisements;
using DG.Tweening;

/// <summary>
/// One parsed data row: the platform, the app credentials and the placement IDs for each ad kind,
/// in the order their columns appear.
/// </summary>
public class AdsData
{
    public int ID;
    public PlatformType Type;
    public string AppId;
    public string AppKey;
    public List<string> RewardVideoAdId = new List<string>();
    public List<string> IntersititialAdId = new List<string>();
    public List<string> NativeAdId = new List<string>();

    public override string ToString()
    {
        return String.Format("ID:{0} 平台:{1} AppID:{2} AppKey:{3}\n激励视频广告ID数量:{4}-插屏广告ID数量:{5}-原生广告ID数量:{6}", ID, Type, AppId, "***", RewardVideoAdId.Count, IntersititialAdId.Count, NativeAdId.Count);
    }
}

public class RecordAds
{
    public int AdsWatchFrequency;//观看次数
    public int AdsFinishWatchFrequency;//完整广告观看次数
    public DateTime GameDuration;//游戏时长
    public int GameDays;//游戏天数累计
    public int NumberOfStarts;//冷启动游戏次数
    [NonSerialized]
    public DateTime GameStartTime;
    [NonSerialized]
    public DateTime GameLastTime;
}

public class AdsManager 
{
    public AdsData m_CurrentAds;
    private static AdsManager _instance;
    /// <summary>
    /// Created on first access, with no locking. That first access runs LoadAdsData, and the
    /// listeners also go through this property to reach the manager.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdsManager();
            }
            return _instance;
        }
    }

    List<AdsData> m_AdsList = new List<AdsData>();
    //激励视频
    Dictionary<string, RewardVideoAd> m_Rewardict = new Dictionary<string, RewardVideoAd>();
    /// <summary>
    /// Playback order is this list, in creation order. The dictionary keeps only the last ad made
    /// for each placement ID, and IDs are drawn with repetition, so several list entries can share
    /// one ID.
    /// </summary>
    List<RewardVideoAd> m_RewarList = new List<RewardVideoAd>();
    /// <summary>
    /// Holds the most recent non-null callback. A later PlayReward without a callback leaves it in
    /// place, so the earlier callback runs again on the next completed view.
    /// </summary>
    Action RewardFinishAction;
    //插屏广告
    Dictionary<string, IntersititialAd> m_Intersititialdict = new Dictionary<string, IntersititialAd>();
    List<IntersititialAd> m_IntersititialList = new List<IntersititialAd>();
    /// <summary>
    /// This is cleared by a skipped interstitial and set again by a completed one or by the close
    /// of each ad. The close callback runs only while it is true.
    /// </summary>
    private bool IsIntersFinish = true;
    /// <summary>
    /// Round-robin cursor into m_RewarList. After a show it points one past the ad that was shown,
    /// which RefreshReward relies on to find that ad.
    /// </summary>
    private int m_CurrentID;
    Action IntersititialFinishAction;

    public AdsManager()
    {
        LoadAdsData();
    }
    /// <summary>
    /// Consent and age flags reach the SDK before init, and the pools are built only after init.
    /// m_CurrentAds is read here without a null check, so the data must contain an ANDROID row.
    /// </summary>
    public void Init()
    {
        Advertisement.RequestPermissionIfNecessary();
        Advertisement.SetUserGDPRConsentStatus(ConsentStatus.WindConsentAccepted);
        Advertisement.SetIsAgeRestrictedUser(AgeRestrictedStatus.WindAgeRestrictedStatusYES);
        Advertisement.init(m_CurrentAds.AppId, m_CurrentAds.AppKey, true);//广告sdk初始化
        InitReward();//初始化激励视频
        InitIntersititialdict();//初始化插屏广告
    }
    #region 激励视频
    public void InitReward()
    {
        if (m_CurrentAds == null||m_CurrentAds.RewardVideoAdId.Count==0)
        {
            return;
        }
        // Each of the six ads gets an ID drawn uniformly from the list, since the int Range
        // excludes its upper bound. With a single configured ID, all six share it.
        for (int i = 0; i < 6; i++)
        {
            loadRewardAction(m_CurrentAds.RewardVideoAdId[UnityEngine.Random.Range(0, m_CurrentAds.RewardVideoAdId.Count)]);
            Debug.Log(m_CurrentAds);
        }
    }
    public void PlayReward(Action callBack = null)
    {
        if (m_CurrentAds == null||m_CurrentAds.RewardVideoAdId.Count==0)
        {
            return;
        }
        if (callBack != null)
        {
            RewardFinishAction = callBack;
        }
        playRewardAction(m_CurrentID);
    }
    /// <summary>
    /// Only the dictionary entries are removed. m_RewarList still holds every ad, so playback is
    /// unchanged.
    /// </summary>
    public void DisposeReward()
    {
        if (m_CurrentAds == null || m_CurrentAds.RewardVideoAdId.Count == 0 || m_Rewardict == null || m_Rewardict.Count == 0)
        {
            return;
        }
        for (int i = 0; i < m_CurrentAds.RewardVideoAdId.Count; i++)
        {
            m_Rewardict.Remove(m_CurrentAds.RewardVideoAdId[i]);
        }
    }
    private sealed class RewardVideoAdListener : IRewardVideoAdListener
    {
        public void OnAdClick(RewardVideoAd ad)
        {
        }

        public void OnAdClose(RewardVideoAd ad, RewardInfo info)
        {
            // The reward callback runs only for a video watched to the end, not for a skipped one.
            if (info.IsCompletedView && Instance.RewardFinishAction != null)
            {
                Instance.RewardFinishAction();
            }
            // Runs on every close, completed or skipped, so the slot just shown starts loading its
            // next ad.
            Instance.RefreshReward();
        }

        public void OnAdShow(RewardVideoAd ad)
        {
        }

        public void OnError(RewardVideoAd ad, Error error)
        {
        }

        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
        }

        public void OnSkippedVideo(RewardVideoAd ad)
        {
        }

        public void OnVideoComplete(RewardVideoAd ad)
        {
        }

        public void OnVideoError(RewardVideoAd ad, Error error)
        {
        }
    }

    /// <summary>
    /// The ad starts loading at once and is appended to the pool, so its list position matches its
    /// creation order. Every request carries the same fixed user ID.
    /// </summary>
    void loadRewardAction(string id)
    {
        RewardVideoAd rewardAd = new RewardVideoAd(new Request()
        {
            PlacementId = id,
            UserId = "unity_user_1"
        });//设置激励视频初始化请求
        rewardAd.SetRewardAdListener(new RewardVideoAdListener());
        rewardAd.LoadRewardVideoAd();
        m_RewarList.Add(rewardAd);
        m_Rewardict[id] = rewardAd;
    }

    /// <summary>
    /// Tries at most Count slots and wraps the cursor to 0 before each read. An ad that is not
    /// ready gets a reload request and is skipped. The first ready ad is shown, and the cursor
    /// moves past it. Example with 6 ads: the cursor is at 4, slot 4 is not ready and slot 5 is;
    /// slot 4 reloads, slot 5 plays, the cursor ends at 6 and wraps to 0 on the next call. If no ad
    /// is ready, nothing plays, no callback runs, and every slot has been asked to reload.
    /// </summary>
    void playRewardAction(int id)
    {
        if (m_RewarList.Count > 0)
        {
            for (int i = 0; i < m_RewarList.Count; i++)
            {
                if (m_CurrentID>= m_RewarList.Count)
                {
                    m_CurrentID = 0;
                }
                RewardVideoAd item = this.m_RewarList[m_CurrentID];
                UnityEngine.Debug.Log("ready: " + item.Ready().ToString());

                if (item.Ready())
                    {
                        item.ShowRewardVideoAd();//播放广告
                        Instance.m_CurrentID++;
                        return;
                    }
                item.LoadRewardVideoAd();
                Instance.m_CurrentID++;
            }
        }
    }
    /// <summary>
    /// Reloads the slot just before the cursor, which after a show is the ad that was shown. A
    /// cursor of 0 is skipped.
    /// </summary>
    void RefreshReward()
    {
        if (m_CurrentID - 1 < m_RewarList.Count && m_CurrentID > 0)
        {
            m_RewarList[m_CurrentID - 1].LoadRewardVideoAd();
        }
    }
    #endregion
    #region
    public void InitIntersititialdict()
    {
        if (m_CurrentAds == null||m_CurrentAds.IntersititialAdId.Count==0)
        {
            return;
        }
        for (int i = 0; i < 8; i++)
        {
            loadIntersititialdictAction(m_CurrentAds.IntersititialAdId[UnityEngine.Random.Range(0, m_CurrentAds.IntersititialAdId.Count)]);
        }
    }
    /// <summary>
    /// Cursor into m_IntersititialList. A show does not move it inside playIntersititialdictAction;
    /// the increment after that call in PlayIntersititialdict steps past the ad shown.
    /// </summary>
    int m_CurrentIntersititialAdId;
    public void PlayIntersititialdict(Action callBack = null)
    {
        if (m_CurrentAds == null || m_CurrentAds.IntersititialAdId.Count == 0)
        {
            return;
        }
        if (callBack != null)
        {
            IntersititialFinishAction = callBack;
        }
        Debug.Log(m_CurrentAds);
        playIntersititialdictAction(m_CurrentIntersititialAdId);
        m_CurrentIntersititialAdId++;       
    }
    /// <summary>
    /// Sets the dictionary values to null instead of removing them. The indexer also adds a null
    /// entry for any configured ID that InitIntersititialdict never drew. The list and its ads are
    /// untouched.
    /// </summary>
    public void DisposeIntersititialdict()
    {
        if (m_CurrentAds == null || m_CurrentAds.IntersititialAdId.Count == 0 || m_Intersititialdict == null || m_Intersititialdict.Count == 0)
        {
            return;
        }
        for (int i = 0; i < m_CurrentAds.IntersititialAdId.Count; i++)
        {
            m_Intersititialdict[m_CurrentAds.IntersititialAdId[i]] = null;
        }
    }
    private sealed class IntersititialAdListener : IIntersititialAdListener
    {

        public void OnAdClick(IntersititialAd ad)
        {
        }

        public void OnAdClose(IntersititialAd ad)
        {
            // A skipped interstitial suppresses the callback. The flag is set again at each close,
            // so a later close with no skip or complete event still fires it.
            if (Instance.IntersititialFinishAction != null&&Instance.IsIntersFinish == true)
            {
                Instance.IntersititialFinishAction();
            }
            Instance.IsIntersFinish = true;
            Instance.RefreshIntersititialdict();
        }

        public void OnAdShow(IntersititialAd ad)
        {
        }

        public void OnError(IntersititialAd ad, Error error)
        {
        }

        public void OnIntersititialAdLoad(IntersititialAd ad)
        {
        }

        public void OnSkippedVideo(IntersititialAd ad)
        {
            Instance.IsIntersFinish = false;
        }

        public void OnVideoComplete(IntersititialAd ad)
        {
            Instance.IsIntersFinish = true;
        }

        public void OnVideoError(IntersititialAd ad, Error error)
        {
            // This extra step moves the cursor one further, so the next refresh reloads the slot
            // after the failed one and the next play starts one slot later.
            Instance.m_CurrentIntersititialAdId++;
        }
    }
    void loadIntersititialdictAction(string id)
    {
        IntersititialAd Intersititial = new IntersititialAd(new Request()
        {
            PlacementId = id,
            UserId = "unity_user_1"
        });
        Intersititial.SetIntersititialAdListener(new IntersititialAdListener());
        Intersititial.LoadIntersititialAd();
        m_IntersititialList.Add(Intersititial);
        m_Intersititialdict[id] = Intersititial;
    }

    /// <summary>
    /// Same walk as playRewardAction. Example with 8 ads: the cursor is at 7 and slot 7 is not
    /// ready, so it reloads; the cursor reaches 8 and wraps to 0; slot 0 is ready and shows. The
    /// caller then sets the cursor to 1, and the close reloads slot 0.
    /// </summary>
    void playIntersititialdictAction(int id)
    {
        if (m_IntersititialList.Count > 0)
        {
            for (int i = 0; i < m_IntersititialList.Count; i++)
            {
                if (m_CurrentIntersititialAdId >= m_IntersititialList.Count)
                {
                    m_CurrentIntersititialAdId = 0;
                }
                IntersititialAd item = this.m_IntersititialList[m_CurrentIntersititialAdId];
                UnityEngine.Debug.Log("ready: " + item.Ready().ToString());
            
              
                if (item.Ready())
                    {
                        item.ShowIntersititialAd();
                    return;
                    }
                item.LoadIntersititialAd();
                Instance.m_CurrentIntersititialAdId++;
            }
        }
    }
    void RefreshIntersititialdict()
    {
        if (m_CurrentIntersititialAdId - 1 < m_IntersititialList.Count && m_CurrentIntersititialAdId > 0)
        {
            m_IntersititialList[m_CurrentIntersititialAdId - 1].LoadIntersititialAd();
        }
    }
    #endregion
    /// <summary>
    /// Each ShowAD and ShowADS overload passes only its callback on to PlayReward, so every one
    /// plays the next ready rewarded video.
    /// </summary>
    public void ShowAD(string m_sceneIndex = null, Action action = null)
    {
        PlayReward(action);
    }
    public void ShowAD(int m_sceneIndex = 4, Action action = null)
    {
        PlayReward(action);
    }
    public void ShowIntersititialAd(int m_sceneIndex = 4 , Action action = null)
    {
        PlayIntersititialdict(action);
    }
    public void ShowIntersititialAd(string m_sceneIndex = null, Action action = null)
    {
        PlayIntersititialdict(action);
    }

    public void ShowADS(string str,int m_sceneIndex = 4 , Action action = null)
    {
        PlayReward(action);
    }
    #region 解析
    /// <summary>
    /// The text is split into rows on '#' and into cells on ','. Empty pieces are dropped, so a
    /// blank cell shifts every later cell of its row one column left.
    /// </summary>
    private void LoadAdsData()
    {
        //读取Resources下面的 CSV 格式文件
        string[] Data = Resources.Load<TextAsset>("Data/Ads").text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
        List<string[]> lis = new List<string[]>();
        if (Data.Length > 0)
        {
            for (int i = 0; i < Data.Length; i++)
            {
                lis.Add(Data[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
        // Analysis treats row 0 as the header. List.Find then returns the first ANDROID row, or
        // null if there is none.
        m_AdsList = Analysis(lis);
        //默认选用安卓广告数据
        m_CurrentAds = m_AdsList.Find(e => e.Type == PlatformType.ANDROID);
    }
    /// <summary>
    /// Columns 0 to 3 hold ID, platform, AppId and AppKey. int.Parse and Enum.Parse throw on text
    /// that doesn't fit, and Enum.Parse is case-sensitive. The ID groups are sized from the header
    /// row: the header cell that starts a group is used as a regex, and each following header cell
    /// it matches widens the group. Example header ID,Type,AppId,AppKey,Rw,Rw,Rw,In,In,Nt: Rw
    /// covers columns 4 to 6, giving 3 reward IDs; In then covers columns 7 and 8, and Nt covers
    /// column 9.
    /// </summary>
    List<AdsData> Analysis(List<string[]> lis)
    {
        List<AdsData> list = new List<AdsData>();
        //首行是变量列
        for (int i = 1; i < lis.Count; i++)
        {
            AdsData ad = new AdsData();
            ad.ID = int.Parse(lis[i][0]);
            ad.Type = (PlatformType)Enum.Parse(typeof(PlatformType), lis[i][1]);
            ad.AppId = lis[i][2];
            ad.AppKey = lis[i][3];
            //RewardVideoAdId
            int z = 4;
            int j = 4;

            int rewardCount = 0;
            // This loop and the interstitial one stop only at a header cell that doesn't match, so
            // such a cell must follow each of those groups. IsMatch searches for a substring, so
            // the pattern also matches longer cells that contain it.
            while (Regex.IsMatch(lis[0][z], lis[0][j]))
            {
                rewardCount++;//计数匹配次数
                z++;
            }
            //数组容量
            var RewardVideoAdId = new string[rewardCount];
            for (int index = 0; index < RewardVideoAdId.Length; index++)
            {
                RewardVideoAdId[index] = lis[i][j + index];
            }
            ad.RewardVideoAdId.AddRange(RewardVideoAdId);

            //IntersititialAdId
            j = 4 + ad.RewardVideoAdId.Count;
            z = 4 + ad.RewardVideoAdId.Count;
            int intersititialCount = 0;
            while (Regex.IsMatch(lis[0][z], lis[0][j]))
            {
                intersititialCount++;//计数匹配次数
                z++;
            }
            var IntersititialAdId = new string[intersititialCount];
            for (int index = 0; index < IntersititialAdId.Length; index++)
            {
                IntersititialAdId[index] = lis[i][j + index];
            }
            ad.IntersititialAdId.AddRange(IntersititialAdId);
            //NativeAdId
            j = 4 + ad.RewardVideoAdId.Count + ad.IntersititialAdId.Count;
            z = 4 + ad.RewardVideoAdId.Count + ad.IntersititialAdId.Count;
            int nativeCount = 0;
            // The last group may end at the final header column, so this loop also stops at the
            // header length.
            while (z < lis[0].Length && Regex.IsMatch(lis[0][z], lis[0][j]))
            {
                nativeCount++;//计数匹配次数
                z++;
            }
            var NativeAdId = new string[nativeCount];
            for (int index = 0; index < NativeAdId.Length; index++)
            {
                NativeAdId[index] = lis[i][j + index];
            }
            ad.NativeAdId.AddRange(NativeAdId);
            list.Add(ad);
        }
        return list;
    }
    #endregion
    private enum enumType
    {
        不喜欢看广告,
        讲究看广告,
        对广告还能接收,
        经常看广告的,
        喜欢看广告的,

    }
}
