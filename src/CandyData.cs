/*
 * Immutable record for one candy: name, type, icon, unit price, selling speed, the experience
 * gained by producing it and a short description. Every value is fixed by the constructor and only
 * readable afterwards.
 */
using UnityEngine;

public class CandyData
{
    /// <summary>
    /// 糖果名
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 糖果类型
    /// </summary>
    public CandyType Type { get; private set; }
    public Sprite Icon { get; private set; }
    /// <summary>
    /// 糖果单价
    /// </summary>
    public int Price { get; private set; }
    /// <summary>
    /// 售卖效率
    /// </summary>
    public int SellSpeed { get; private set; }
    /// <summary>
    /// 生产糖果所获得的经验
    /// </summary>
    public int Experience { get; private set; }
    /// <summary>
    /// 糖果简介
    /// </summary>
    public string Overview { get; private set; }
    /// <summary>
    /// Each argument is stored exactly as given, with no checks, so null text or icons and negative
    /// numbers pass through unchanged.
    /// </summary>
    public CandyData(string name, CandyType type, Sprite icon, int price, int sellSpeed, int experience, string overview)
    {
        this.Name = name;
        this.Type = type;
        this.Icon = icon;
        this.Price = price;
        this.SellSpeed = sellSpeed;
        this.Experience = experience;
        this.Overview = overview;
    }
}
