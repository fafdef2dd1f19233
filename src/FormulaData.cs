/*
 * Describes one candy recipe: the candy it yields, its icon and type, the suggestion ID and three
 * ingredient levels that identify it, and its production and research figures. The ingredient
 * levels and the suggestion ID are all held as strings. A recipe is recognised by comparing
 * exactly those four strings in Equals, so lookups elsewhere only need those four values and not a
 * whole FormulaData.
 */
using UnityEngine;

/// <summary>
/// 糖果配方数据
/// </summary>
public class FormulaData
{
    /// <summary>
    /// 配方名称
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 配方Icon
    /// </summary>
    public Sprite Icon { get; private set; }
    /// <summary>
    /// 糖果名
    /// </summary>
    public string Candy { get; private set; }
    /// <summary>
    /// 配方类型
    /// </summary>
    public CandyType Candy_Type { get; private set; }
    /// <summary>
    /// 建议语ID
    /// </summary>
    public string MagmaID { get; private set; }
    /// <summary>
    /// 水果的登记
    /// </summary>
    public string Fruits { get; private set; }
    /// <summary>
    /// 坚果的等级
    /// </summary>
    public string Nut { get; private set; }
    /// <summary>
    /// 化学剂的等级
    /// </summary>
    public string Chemical { get; private set; }
    /// <summary>
    /// 生产时间（单位S）
    /// </summary>
    public int ProductTime { get; private set; }
    /// <summary>
    /// 研发花费（metals）
    /// </summary>
    public int ResearchPrice { get; private set; }
    /// <summary>
    /// 研发时间（单位：s）
    /// </summary>
    public int ResearchTime { get; private set; }
    /// <summary>
    /// 加速研发花费（metals）
    /// </summary>
    public int EmpowerPrice { get; private set; }
    /// <summary>
    /// 简介
    /// </summary>
    public string Overview { get; private set; }
    /// <summary>
    /// Stores every argument as given, with no checks; candyType goes to Candy_Type and magmaID
    /// goes to MagmaID.
    /// </summary>
    public FormulaData(string name, Sprite icon, string candy, CandyType candyType, string magmaID, string fruits, string nut, string chemical,
        int productTime, int researchPrice, int researchTime, int empowerPrice, string overview)
    {
        this.Name = name;
        this.Icon = icon;
        this.Candy = candy;
        this.Candy_Type = candyType;
        this.MagmaID = magmaID;
        this.Fruits = fruits;
        this.Nut = nut;
        this.Chemical = chemical;
        this.ProductTime = productTime;
        this.ResearchPrice = researchPrice;
        this.ResearchTime = researchTime;
        this.EmpowerPrice = empowerPrice;
        this.Overview = overview;
    }

    /// <summary>
    /// This is a four-string overload, not an override of object.Equals. String != is ordinal and
    /// case-sensitive, so "1" and "01" differ, and two nulls count as equal.
    /// </summary>
    public bool Equals(string magamID, string fruits, string nut, string chemical)
    {
        // The checks run in order and stop at the first field that differs, which returns false.
        if (this.MagmaID != magamID) return false;
        if (this.Fruits != fruits) return false;
        if (this.Nut != nut) return false;
        if (this.Chemical != chemical) return false;
        return true;
    }
}
