/*
 * Computes and shows an offline reward. PlayerFactory stores the exit time as a binary DateTime,
 * with 0 meaning none. Start and each Update read it, and OffMoney runs while isStop is true.
 * OffMoney turns the gap up to GameManager's corrected clock into an hours, minutes and seconds
 * text and a capped coin amount, then clears isStop. The X2 button pays double at once, X5 pays
 * five times after a rewarded ad, and ret only closes the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OfflineRevenueControl : MonoBehaviour
{
    private PlayerFactory _playerFactory;
    private void Awake()
    {
        // Awake runs before Start, so the factory is available to Start and Update.
        _playerFactory = GaltaZa.CommonSingleton<PlayerFactory>.GetInstance();
    }
    public DateTime LastExitTime;
    public GameObject ShowOff;
    public Button butX2;
    public Button butX5;
    public Button ret;

    /// <summary>
    /// RealCurTime subtracts this from DateTime.Now. At its default of zero, RealCurTime equals
    /// local time.
    /// </summary>
    public TimeSpan curTimeCorrectValue;

    bool isStop = true;
    /// <summary>
    /// Multiplies the reward; nothing here changes it from 1.
    /// </summary>
    private int luckyValue = 1;

    private int MHour;
    private int MMinute;
    private int MSecond;
    private int money;

    private TimeSpan NowCatTime;
    private TimeSpan LastCatTime;
    private double Timer;
    public TimeSpan LastTime;
    public TimeSpan NowTime;
    public double DifferentTime;

    public Text RealTime;
    public Text showText;
    void Start()
    {
        butX2.onClick.AddListener(() => { OnADDMoney(2); });
        butX5.onClick.AddListener(() => { OnADDMoney(5); });
        ret.onClick.AddListener(() => { ReturnGame(); });

        // FromBinary decodes the value that was stored with ToBinary.
        if (_playerFactory.GetOff_LineTime() != 0)
        {
            LastExitTime = DateTime.FromBinary(_playerFactory.GetOff_LineTime());
            OffMoney();
        }
        else
        {
            ShowOff.SetActive(false);
        }
    }

    private void Update()
    {
        if (_playerFactory.GetOff_LineTime() != 0)
        {
            LastExitTime = DateTime.FromBinary(_playerFactory.GetOff_LineTime());
            // isStop starts true and OffMoney clears it, so after the first calculation later
            // frames only refresh LastExitTime.
            if (isStop)OffMoney();
        }
        else
        {
            ShowOff.SetActive(false);
        }
    }
    IEnumerator Show()
    {
        // Defers activation of the panel to a later frame instead of the current one.
        yield return new WaitForSeconds(0);
        ShowOff.SetActive(true);
        StopCoroutine(Show());
    }

    /// <summary>
    /// 网络时间
    /// </summary>
    public DateTime RealCurTime
    {
        get
        {
            return DateTime.Now.Subtract(curTimeCorrectValue);
        }
    }
    /// <summary>
    /// 记录退出时间
    /// </summary>
    /// <param name="isPause"></param>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            LastExitTime = RealCurTime;
            print(LastExitTime);
        }
        else
        {
            // Both times become tick spans so the difference can be taken in seconds. This path
            // uses RealCurTime, while OffMoney reads GameManager's clock.
            NowCatTime = new TimeSpan(RealCurTime.Ticks);
            LastCatTime = new TimeSpan(LastExitTime.Ticks);
            Timer = NowCatTime.Subtract(LastCatTime).TotalSeconds;
            // Pauses of 50 seconds or less do not bring the panel up; a longer one shows the
            // reward for the time away.
            if (Timer > 50d)
            {
                OffMoney();
                ShowOff.SetActive(true);
            }
        }


    }
    /// <summary>
    /// 计算奖励
    /// </summary>
    public void OffMoney()
    {
        LastTime = new TimeSpan(LastExitTime.Ticks);
        NowTime = new TimeSpan(GaltaZa.ModuleSingleton<GameManager>.GetInstance().RealCurTime.Ticks);
        DifferentTime = NowTime.Subtract(LastTime).TotalSeconds;
        if (DifferentTime < 0d)
        {
            DifferentTime = 0d;
        }
        // Example: 7530 s gives 2 h, (7530 % 3600) / 60 = 5 min and 7530 % 60 = 30 s, shown as
        // "02小时05分30秒".
        MHour = (int)(DifferentTime / 3600);
        MMinute = (int)((DifferentTime % 3600) / 60);
        MSecond = (int)(DifferentTime % 60);
        RealTime.text = string.Format("{0:D2}小时{1:D2}分{2:D2}秒", MHour, MMinute, MSecond);
        // 100 coins per hour, truncated: 7530 * 100 / 3600 = 209.16, so 209 with luckyValue 1. The
        // 10000 cap is reached after 360000 s.
        money = (int)(DifferentTime * 100 / 3600) * luckyValue;
        // The whole gap in minutes counts: 2 h 05 min gives 125 and shows the panel.
        if ((int)(DifferentTime / 60) > 10)
        {
            StartCoroutine("Show");
        }
        //封顶10000
        if (money > 10000)
        {
            money = 10000;
        }
        // The text is set after the 10000 cap, so it shows what is paid.
        showText.text = "X" + money.ToString();
        print(money);

        isStop = false;
    }



    public void OnADDMoney(int size)
    {
        switch (size)
        {
            // Only 2 and 5 pay. Any other size pays nothing but still closes the panel.
            case 2:
                //打印一次钱再关闭
                int reward = money * size;
                print(reward);
                _playerFactory.AddYinMoney(reward);
                break;
            case 5:
                //广告视频播放完成后操作
                AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate   //AD_3奖励点击
                {
                    int adReward = money * size;
                    print(adReward);
                    _playerFactory.AddYinMoney(adReward);
                });

                break;
        }
        // The panel closes at once, before the ad callback for the X5 reward has run.
        ShowOff.SetActive(false);
    }

    public void ReturnGame()
    {
        ShowOff.SetActive(false);
    }
}
