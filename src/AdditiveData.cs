using UnityEngine;

/// <summary>
/// 添加物数据包
/// </summary>
public class AdditiveData
{
    /// <summary>
    /// 名称
    /// </summary>
    private string _name;
    /// <summary>
    /// 添加物类型
    /// </summary>
    private CandyType _candyType;
    /// <summary>
    /// 原材料种类
    /// </summary>
    private CandyMaterialsType _materialsType;
    /// <summary>
    /// 价格
    /// </summary>
    private int _price;
    /// <summary>
    /// 图标
    /// </summary>
    private Sprite _icon;

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get => _name; private set => _name = value; }
    /// <summary>
    /// 添加物类型
    /// </summary>
    public CandyType CandyType { get => _candyType; private set => _candyType = value; }
    /// <summary>
    /// 原材料种类
    /// </summary>
    public CandyMaterialsType MaterialType { get => _materialsType; private set => _materialsType = value; }
    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get => _price; private set => _price = value; }
    /// <summary>
    /// 图标
    /// </summary>
    public Sprite Icon { get => _icon; private set => _icon = value; }

    /// <summary>
    /// Plain record filled once; every property has a private setter.
    /// </summary>
    public AdditiveData(string name, CandyType candyType, CandyMaterialsType materialsType, int price, Sprite icon)
    {
        this._name = name;
        this._candyType = candyType;
        this._materialsType = materialsType;
        this._price = price;
        this._icon = icon;
    }
}
