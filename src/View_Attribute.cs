/*
 * Top bar that shows the player's money, diamonds, level and YinMoney, driven by PlayerFactory
 * events; the initial DataLoadOver is handled only once. On quit, the current time is stored
 * through AddOff_LineTime as a DateTime binary value, which Awake prints decoded. AddMoneys plays
 * a rewarded ad and, when it pays out, grants money scaled by level and spawns a coin animation
 * under down.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
using System;
public class View_Attribute : Base_View
{
    #region UI组件
    [SerializeField]
    private Text _money_Text;

    [SerializeField]
    private Text _diamond_Text;

    [SerializeField]
    private Text _Level_Text;

    [SerializeField]
    private Text YinMoney_Text;

    public GameObject down;

    #endregion

    public GameObject ani;

    #region 逻辑组件

    [SerializeField]
    private PlayerFactory _playerFactory;

    #endregion
private int s;
public void Awake()
{
   
    _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    
    // These events are subscribed in Awake, drive all the text updates and are dropped in OnDestroy.
    _playerFactory.DataLoadOver += Show;
    _playerFactory.UpdateMoney += UpdateMoney;
    _playerFactory.UpdateDiamond += UpdateDiamond;
    _playerFactory.UpdateLevel += UpdateLevel;
    _playerFactory.UpdateYinMoney += UpdateYinMoney;
    _playerFactory.UpdateHongBaoCount += UpdateHongBao;
        
        print(_playerFactory.GetOff_LineTime());
        print(DateTime.FromBinary(_playerFactory.GetOff_LineTime()));
        print(DateTime.Now);
}

    /// <summary>
    /// Takes the whole loaded data set but shows only four values. It then unsubscribes, so later
    /// DataLoadOver raises no longer reach it.
    /// </summary>
    private void Show(int money, int diamond,int level,int yinMoney,int moneyCount,int couny,long time)
    {
        _money_Text.text = money.ToString();
        _diamond_Text.text = diamond.ToString();
        _Level_Text.text = level.ToString();
        YinMoney_Text.text = yinMoney.ToString();
        _playerFactory.DataLoadOver -= Show;
    }

    private void UpdateMoney(int money)
    {
        _money_Text.text = money.ToString();
    }

    private void UpdateDiamond(int diamond)
    {
        _diamond_Text.text = diamond.ToString();
    }

    /// <summary>
    /// The argument is ignored and the level is read back from PlayerFactory; UpdateYinMoney below
    /// does the same.
    /// </summary>
    private void UpdateLevel(int s)
    {
        _Level_Text.text = _playerFactory.GetLevel().ToString();
    }
    private void UpdateYinMoney(int money)
    {
        YinMoney_Text.text = _playerFactory.GetYinMoney().ToString();
    }
   
    private void UpdateHongBao(int count)
    {
        print(count);
    }
    private void OnDestroy()
    {
        _playerFactory.DataLoadOver -= Show;
        _playerFactory.UpdateMoney -= UpdateMoney;
        _playerFactory.UpdateDiamond -= UpdateDiamond;
        _playerFactory.UpdateLevel -= UpdateLevel;
        _playerFactory.UpdateYinMoney -= UpdateYinMoney;
        _playerFactory.UpdateHongBaoCount -= UpdateHongBao;
    }
    private void OnApplicationQuit()
    {
        _playerFactory.AddOff_LineTime(DateTime.Now.ToBinary());
        print(_playerFactory.GetOff_LineTime());
    }
public void AddMoneys()
{
    AdsManager.Instance.ShowAD(AdsType.RewardedAd,()=> {

      // The reward grows with level: level 4 gives 500 × 4 = 2000, which goes to both AddMoney and
      // AddMoneyCount.
      s= 500*_playerFactory.GetLevel();

        // The ani prefab needs an Animator, because a null from GetComponent would make the next
        // line throw.
        GameObject coin= GameObject.Instantiate(ani, down.transform);
        coin.GetComponent<Animator>().SetBool("isPath", true);
        _playerFactory.AddMoney(s);
        _playerFactory.AddMoneyCount(s);

    });

}
public void Show_Plane()
{
        down.gameObject.SetActive(true);
}
}
