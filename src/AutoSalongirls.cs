/*
 * Six buttons let the player unlock six characters by watching rewarded ads, with a count for each
 * character kept in PlayerFactory. Tapping a character whose count is below 24 requests an ad and
 * raises that count only in the ad callback. At 24 or more, the tap shows the unlocked state.
 * Button i maps to character i+1 and to sprite show[i], and girlInfo and girl_ima form one shared
 * preview that every tap rewrites. Start binds the buttons and then refreshes every character
 * without playing ads.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;
public class AutoSalongirls : MonoBehaviour
{
    /// <summary>
    /// girl holds the six buttons and show the six preview sprites, both indexed by character
    /// number minus one.
    /// </summary>
    public Button[] girl;
    public Text girlInfo;
    public Sprite[] show;
    public Image girl_ima;
    PlayerFactory _playerFactory;
    /// <summary>
    /// Fetched in Awake, so it exists before the refresh calls in Start read the counts.
    /// </summary>
    void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }
    void Start()
    {
        // Each delegate passes a fixed number, so girl and show need at least six entries in
        // matching order.
        girl[0].onClick.AddListener(delegate
        {
            OnAddCount(1);
        });
        girl[1].onClick.AddListener(delegate
        {
            OnAddCount(2);
        });
        girl[2].onClick.AddListener(delegate
        {
            OnAddCount(3);
        });
        girl[3].onClick.AddListener(delegate
        {
            OnAddCount(4);
        });
        girl[4].onClick.AddListener(delegate
        {
            OnAddCount(5);
        });
        girl[5].onClick.AddListener(delegate
        {
            OnAddCount(6);
        });
        // On start, each character's state is refreshed without playing an ad. Character 1 goes
        // last, so the shared preview, which shows character 1, ends in character 1's state.
        OnAddCount(2, false);
        OnAddCount(3, false);
        OnAddCount(4, false);
        OnAddCount(5, false);
        OnAddCount(6, false);
        OnAddCount(1, false);
    }
    /// <summary>
    /// 添加少女
    /// </summary>
    public void OnAddCount(int s, bool isClick = true)
    {
        // A tap runs the first switch and returns. Startup refreshes, with isClick false, run only
        // the second switch.
        if (isClick)
        {
            switch (s)
            {
                case 1:
                    // The threshold is 24, as the text shows. The count climbs only in the
                    // ad-close callback, so a count of 23 shows "24/24" after the ad and
                    // "unlocked" on the next tap.
                    if (_playerFactory.GetGirl_1_Size() < 24)
                    {
                        // The ad comes first. Text and color change only if the ad manager calls
                        // this callback, so a tap that plays no ad changes only the sprite set
                        // below.
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate
                        {
                            _playerFactory.AddGirl_1_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_1_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        // GetChild(1) means each button needs an Image on its second child.
                        // Turning that image white marks the unlock on the button itself.
                        girl[0].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    // Set on every tap, before any ad has closed, so the preview switches
                    // character at once.
                    girl_ima.sprite = show[0];
                    break;
                case 2:
                    // Cases 2 to 6 repeat case 1 with their own counter, button girl[s-1] and
                    // sprite show[s-1].
                    if (_playerFactory.GetGirl_2_Size() < 24)
                    {
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate
                        {
                            _playerFactory.AddGirl_2_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_2_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        girl[1].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    girl_ima.sprite = show[1];
                    break;
                case 3:
                    if (_playerFactory.GetGirl_3_Size() < 24)
                    {
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate
                        {
                            _playerFactory.AddGirl_3_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_3_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        girl[2].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    girl_ima.sprite = show[2];
                    break;
                case 4:
                    if (_playerFactory.GetGirl_4_Size() < 24)
                    {
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate
                        {
                            _playerFactory.AddGirl_4_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_4_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        girl[3].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    girl_ima.sprite = show[3];
                    break;
                case 5:
                    if (_playerFactory.GetGirl_5_Size() < 24)
                    {
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate ()
                        {
                            _playerFactory.AddGirl_5_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_5_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        girl[4].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    girl_ima.sprite = show[4];
                    break;
                case 6:
                    if (_playerFactory.GetGirl_6_Size() < 24)
                    {
                        AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate ()
                        {
                            _playerFactory.AddGirl_6_size(1);
                            girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_6_Size() + "/24次解锁";
                            girl_ima.color = Color.black;
                        });
                    }
                    else
                    {
                        girlInfo.text = "已解锁";
                        girl[5].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                        girl_ima.color = Color.white;
                    }
                    girl_ima.sprite = show[5];
                    break;
            }
            // Keeps a tap from also running the refresh switch below.
            return;
        }
        // Refresh without ads. Only case 1 writes girlInfo and the sprite. Cases 2 to 6 only
        // whiten the button and the preview for an unlocked character.
        switch (s)
        {

            case 1:
                // Locked state: progress text with a black preview. A count of 10, for example,
                // shows 10/24.
                if (_playerFactory.GetGirl_1_Size() < 24)
                {
                    girlInfo.text = "累计观看任意广告" + _playerFactory.GetGirl_1_Size() + "/24次解锁";
                    girl_ima.sprite = show[0];
                    girl_ima.color = Color.black;
                }
                else
                {
                    girlInfo.text = "已解锁";
                    girl[0].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                    girl_ima.sprite = show[0];
                }
                break;
            case 2:
                // "> 23" is the same integer threshold as "< 24" above, so a count of 24 counts as
                // unlocked in both paths.
                if (_playerFactory.GetGirl_2_Size() > 23)
                {
                    girl[1].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                }
                break;
            case 3:
                if (_playerFactory.GetGirl_3_Size() > 23)
                {
                    girl[2].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                }
                break;
            case 4:
                if (_playerFactory.GetGirl_4_Size() > 23)
                {
                    girl[3].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                }
                break;
            case 5:
                if (_playerFactory.GetGirl_5_Size() > 23)
                {
                    girl[4].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                }
                break;
            case 6:
                if (_playerFactory.GetGirl_6_Size() > 23)
                {
                    girl[5].transform.GetChild(1).GetComponent<Image>().color = Color.white;
                    girl_ima.color = Color.white;
                }
                break;
        }
    }
}
