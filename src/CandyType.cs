// 糖果机类型

public enum CandyType
{
    /// <summary>
    /// None comes first, so a default-initialised value reads as no type.
    /// </summary>
    None,       // 无，用于初始化
    Inflatable, // 充气
    Hard,       // 硬糖
    Toffee,     // 太妃糖
    Fudge,      // 软糖
    Sandwich,   // 夹心糖
}
