using UnityEngine;
/// <summary>
/// 建议语的数据
/// </summary>
public struct MagmaData
{
    /// <summary>
    /// ID
    /// </summary>
    public string ID { get; private set; }
    /// <summary>
    /// 原材料
    /// </summary>
    public MagmaCombin RawMats { get; private set; }
    /// <summary>
    /// 类别
    /// </summary>
    public CandyType Category { get; private set; }
    /// <summary>
    /// A struct, so copies are independent values; the setters are private to the struct.
    /// </summary>
    public MagmaData(string id, MagmaCombin rawMats, CandyType category)
    {
        this.ID = id;
        this.RawMats = rawMats;
        this.Category = category;
    }
}
