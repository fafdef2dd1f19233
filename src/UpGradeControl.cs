/*
 * Drives one upgrade button whose upgradeName picks the profit, speed or customer stat of the
 * shared PlayerFactory. Each frame, Update shows that stat's level, its upgrade cost and a ranking
 * line. A click recomputes the cost and charges it through ReduceMoney; the stat goes up by one,
 * or NoMoney is shown if the charge fails. A name matching none of the three keys leaves all three
 * labels untouched.
 */
using UnityEngine;
using GaltaZa;
using UnityEngine.UI;
using System;

public class UpgradeControl : MonoBehaviour
{
    public string upgradeName;
    Button but;
    private PlayerFactory _playerFactory;
    public GameObject NoMoney;
    public Text text;
    public Text info;
    public Text level;


    /// <summary>
    /// Cost of the next level, last computed by Update or ADDUpgrade.
    /// </summary>
    int Size;

    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }

    private void Start()
    {
        but = this.GetComponent<Button>();
        but.onClick.AddListener(() => { ADDUpgrade(); });
    }

    private void Update()
    {
        // Skips the frame when no PlayerFactory instance was obtained, so no label reads from it.
        if (_playerFactory == null)
        {
            return;
        }

        switch (upgradeName)
        {
            case "利润":
                {
                    // Cost grows with the square of the level and is truncated to int: level 3
                    // costs 3 * 3 * 10 = 90.
                    Size = (int)(_playerFactory.GetProfit() * _playerFactory.GetProfit() * 10);
                    text.text = Size.ToString();
                    level.text = _playerFactory.GetProfit().ToString();
                }
                break;
            case "速度":
                {
                    Size = (int)(_playerFactory.GetSpeed() * _playerFactory.GetSpeed() * 10);
                    text.text = Size.ToString();
                    level.text = _playerFactory.GetSpeed().ToString();
                }
                break;
            case "顾客":
                {
                    Size = (int)(_playerFactory.GetCustomer() * _playerFactory.GetCustomer() *10);
                    text.text = Size.ToString();
                    level.text = _playerFactory.GetCustomer().ToString();
                }
                break;
        }
        UpdateLevelInfo();
    }
    /// <summary>
    /// Shows half the current level, rounded to two places, as the percentage of players surpassed.
    /// </summary>
    public void UpdateLevelInfo()
    {
        switch (upgradeName)
        {
            case "利润":
                {
                    info.text = "当前等级超越\n" + Math.Round((_playerFactory.GetProfit() / 2), 2) + "%的玩家";
                    break;
                }
            case "速度":
                {
                    info.text = "当前等级超越\n" + Math.Round((_playerFactory.GetSpeed() / 2), 2) + "%的玩家";
                    break;
                }
            case "顾客":
                {
                    info.text = "当前等级超越\n" + Math.Round((_playerFactory.GetCustomer() / 2), 2) + "%的玩家";
                    break;
                }
        }
    }
    /// <summary>
    /// Recomputes Size itself so the charge always matches the current level. It then raises the
    /// level only when ReduceMoney accepts the charge.
    /// </summary>
    public void ADDUpgrade()
    {
        switch (upgradeName)
        {
            case "利润":
                {
                    Size = (int)(_playerFactory.GetProfit() * _playerFactory.GetProfit() * 10);
                    text.text = Size.ToString();
                    break;
                }
            case "速度":
                {
                    Size = (int)(_playerFactory.GetSpeed() * _playerFactory.GetSpeed() *10);
                    text.text = Size.ToString();
                    break;
                }
            case "顾客":
                {
                    Size = (int)(_playerFactory.GetCustomer() * _playerFactory.GetCustomer() * 10);
                    text.text = Size.ToString();
                    break;
                }
        }

        // ReduceMoney decides whether the player can pay. On false, the NoMoney panel is shown and
        // no stat changes.
        if (_playerFactory.ReduceMoney(Size))
        {
            Debug.Log("升级成功");
            switch (upgradeName)
            {
                case "利润":
                    {
                        _playerFactory.AddProfit(1);
                    }
                    break;
                case "速度":
                    {
                        _playerFactory.AddSpeed(1);
                        break;
                    }
                case "顾客":
                    {
                        _playerFactory.AddCustomer(1);
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            NoMoney.SetActive(true);
        }
    }
}
