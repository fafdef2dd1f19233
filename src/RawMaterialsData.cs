using UnityEngine;

/// <summary>
/// 原材料数据
/// </summary>
public class RawMaterialsData
{
    /// <summary>
    /// 原材料名字
    /// </summary>
    private string _name;
    /// <summary>
    /// 原材料种类
    /// </summary>
    private CandyMaterialsType _variety;
    /// <summary>
    /// 售价
    /// </summary>
    private int _sellPrice;
    /// <summary>
    /// 图标
    /// </summary>
    private Sprite _icon;

    /// <summary>
    /// 原材料名字
    /// </summary>
    public string Name { get => _name; private set => _name = value; }
    /// <summary>
    /// 原材料种类
    /// </summary>
    public CandyMaterialsType Variety { get => _variety; private set => _variety = value; }
    /// <summary>
    /// 售价
    /// </summary>
    public int SellPrice { get => _sellPrice; private set => _sellPrice = value; }
    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon { get => _icon; private set => _icon = value; }

    /// <summary>
    /// Raw material record; the sell price and icon are kept as passed.
    /// </summary>
    public RawMaterialsData(string name, CandyMaterialsType variety, int sellPrice, Sprite icon)
    {
        this._name = name;
        this._variety = variety;
        this._sellPrice = sellPrice;
        this._icon = icon;
    }
}
