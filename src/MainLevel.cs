/*
 * Shows the player's level-up condition and performs the upgrade. Each frame it recomputes the
 * coin threshold from the current level, updates the text and enables the button only when the
 * coin count reaches that threshold. Clicking calls AddLevel, which raises any level below 100:
 * directly at level 1 or lower, and through a rewarded ad above that.
 */
using UnityEngine;
using UnityEngine.UI;

using GaltaZa;
using DG.Tweening;
public class MainLevel : MonoBehaviour
{
    PlayerFactory _playerFactory;
    public Text showInfo;
    public Button but;
    public GameObject good;
    public Text info;
    public Text s;
    private int size;
    string No = "还未到达升级条件，快去，\n赚取更多金币\n等级越高越有可能获得红包";
    string Yes = "恭喜满足升级条件，点击，\n升级挑战";
    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }

    void Start()
    {
        but.onClick.AddListener(delegate ()
        {
            AddLevel();

        });
        // Hides the parent right after wiring the button; OnNoShow shows it again.
        this.transform.parent.gameObject.SetActive(false);
    }
    void Update()
    {
        // The figure is the level times 0.2, so level 50 reads as 10%.
        s.text = "当前等级超越了" + _playerFactory.GetLevel() * 0.2f + "%的玩家";
        // The threshold is ten times the level cubed, so level 3 needs 3*3*3*10 = 270 coins;
        // AddLevel reuses this value as computed in the last frame.
        size = (_playerFactory.GetLevel() * _playerFactory.GetLevel() * _playerFactory.GetLevel() * 10);
        if (_playerFactory.GetMoneyCount() >= size)
        {
            showInfo.text = Yes;
           
            but.enabled = true;
        }
        else
        {
            showInfo.text = No;
            but.enabled = false;
        }
    }
    public void OnEnable()
    {
        good.SetActive(false);
    }
    public void OnNoShow()
    {
         this.transform.parent.gameObject.SetActive(true);
    }
    public void AddLevel()
    {
        if (_playerFactory.GetLevel() < 100)
        {
            if (_playerFactory.GetMoneyCount() >= size && _playerFactory.GetLevel() <= 1)
            {
                _playerFactory.AddLevel(1);
                info.text = "恭喜您升级成功，当前等级是" + _playerFactory.GetLevel().ToString();
                good.SetActive(true);
            }
            else if (_playerFactory.GetMoneyCount() >= size && _playerFactory.GetLevel() > 1)
            {
                // The level rises only when AdsManager invokes this callback.
                AdsManager.Instance.ShowAD(AdsType.RewardedAd, delegate ()
                 {
                     _playerFactory.AddLevel(1);
                     info.text = "恭喜您升级成功，当前等级是" + _playerFactory.GetLevel().ToString();
                     good.SetActive(true);
                 });
            }
        }
    }
}
