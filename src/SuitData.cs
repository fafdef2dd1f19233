using UnityEngine;

/// <summary>
/// Skin set: one style name with a price and the sprites for each screen it reskins.
/// </summary>
public class SuitData
{
    /// <summary>
    /// 套装风格
    /// </summary>
    public string Style { get; private set; }
    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get; private set; }
    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon { get; private set; }
    /// <summary>
    /// 成就展示图
    /// </summary>
    public Sprite Achievement { get; private set; }
    /// <summary>
    /// 背景贴图
    /// </summary>
    public Sprite BG { get; private set; }
    /// <summary>
    /// 收藏馆贴图
    /// </summary>
    public Sprite Collection { get; private set; }
    /// <summary>
    /// 小熊猫贴图
    /// </summary>
    public Sprite Panda { get; private set; }
    /// <summary>
    /// 糖果铺贴图
    /// </summary>
    public Sprite Sell { get; private set; }
    /// <summary>
    /// 展示台贴图
    /// </summary>
    public Sprite Table { get; private set; }

    /// <summary>
    /// Nine positional arguments; the six sprite slots are easy to swap by mistake since they share
    /// a type.
    /// </summary>
    public SuitData(string style, int price, Sprite icon, Sprite achievement, Sprite bg, Sprite collection, Sprite panda, Sprite sell, Sprite table)
    {
        Style = style;
        Price = price;
        Icon = icon;
        Achievement = achievement;
        BG = bg;
        Collection = collection;
        Panda = panda;
        Sell = sell;
        Table = table;
    }
}
