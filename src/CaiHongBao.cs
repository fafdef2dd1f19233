/*
 * A red-envelope button. While the claim count is 0, a claim pays at once; later claims pay only
 * after a rewarded ad. The payout shrinks as the PlayerFactory balance climbs. The down panel
 * shows the payout and the new balance, and then the claim count rises and this object hides.
 */
using GaltaZa;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CaiHongBao : MonoBehaviour
{
    PlayerFactory _playerFactory;
    [SerializeField] private Button but;
    public GameObject down;
    private float s;
    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }
    private void Start()
    {
        but.onClick.AddListener(delegate { GetHongBaos(); });
    }


    private void OnEnable()
    {
        // Each activation turns off the animator on the shared PlayAddHongBao instance, and OnAnis
        // on that instance is called after every tap.
        PlayAddHongBao.instance.ani.enabled = false;
    }
    public void GetHongBaos()
    {
        if (_playerFactory.GetHongBaoCount() == 0)
        {
            down.SetActive(true);
            // This adds 0, so the display refreshes without the balance growing. Balances of 99 or
            // more, and below 60, match no band below, so s stays 0 and 0 is what gets shown.
            s = 0;
            if (_playerFactory.GetHongBao() >= 99)
            {
                _playerFactory.AddHongBao(0f);
            }
            if (_playerFactory.GetHongBao() >= 60 && _playerFactory.GetHongBao() < 70)
            {
                // The int Range excludes its upper bound, so s is 1 or 2. A balance of 65 becomes
                // 66 or 67, and 69 plus 2 lands in the next band.
                s = UnityEngine.Random.Range(1, 3);
                _playerFactory.AddHongBao(s);
            }
            else if (_playerFactory.GetHongBao() >= 70 && _playerFactory.GetHongBao() < 80)
            {
                // The float Range includes both ends, here 0.1 to 0.9, and the higher bands below
                // pay smaller amounts.
                s = UnityEngine.Random.Range(0.1f, 0.9f);
                _playerFactory.AddHongBao(s);
            }
            else if (_playerFactory.GetHongBao() >= 80 && _playerFactory.GetHongBao() < 90)
            {
                s = UnityEngine.Random.Range(0.05f, 0.09f);
                _playerFactory.AddHongBao(s);
            }
            else if (_playerFactory.GetHongBao() >= 90 && _playerFactory.GetHongBao() < 99)
            {
                s = UnityEngine.Random.Range(0.01f, 0.05f);
                _playerFactory.AddHongBao(s);
            }
            // Both numbers are rounded to two decimals only for display. The stored balance keeps
            // full precision.
            down.transform.GetChild(1).GetComponent<Text>().text = "恭喜您获得红包" + Math.Round(s,2) + "元";
            down.transform.GetChild(2).GetComponent<Text>().text = "目前余额" + Math.Round(_playerFactory.GetHongBao(),2) + "元";

            // Raising the count after the first claim sends every later tap down the ad path.
            _playerFactory.AddHongBaoCount(1);
            gameObject.SetActive(false);

        }
        else
        {
            print("播放广告");
            // The award and the hiding happen only inside the ad callback, so if no callback comes
            // the button stays up.
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate ()
            {
                down.SetActive(true);
                s = 0;
                if (_playerFactory.GetHongBao() >= 99)
                {
                    _playerFactory.AddHongBao(0f);
                }
                if (_playerFactory.GetHongBao() >= 60 && _playerFactory.GetHongBao() < 70)
                {
                    s = UnityEngine.Random.Range(1, 3);
                    _playerFactory.AddHongBao(s);
                }
                else if (_playerFactory.GetHongBao() >= 70 && _playerFactory.GetHongBao() < 80)
                {
                    s = UnityEngine.Random.Range(0.1f, 0.9f);
                    _playerFactory.AddHongBao(s);
                }
                else if (_playerFactory.GetHongBao() >= 80 && _playerFactory.GetHongBao() < 90)
                {
                    s = UnityEngine.Random.Range(0.05f, 0.09f);
                    _playerFactory.AddHongBao(s);
                }
                else if (_playerFactory.GetHongBao() >= 90 && _playerFactory.GetHongBao() < 99)
                {
                    s = UnityEngine.Random.Range(0.01f, 0.05f);
                    _playerFactory.AddHongBao(s);
                }
                down.transform.GetChild(1).GetComponent<Text>().text = "恭喜您获得红包" + Math.Round(s, 2) + "元";
                down.transform.GetChild(2).GetComponent<Text>().text = "目前余额" + Math.Round(_playerFactory.GetHongBao(), 2) + "元";

                _playerFactory.AddHongBaoCount(1);

                gameObject.SetActive(false);

            });
        }
        // Runs right away on every tap, on either path, without waiting for the ad.
        PlayAddHongBao.instance.OnAnis();
    }
}
