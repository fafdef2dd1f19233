/// <summary>
/// 翻译工厂，将所有的英文信息转化为汉字显示
/// </summary>
public static class TranslateFactory
{
    #region 常量字符串
    /// <summary>
    /// Display labels for CandyType values, one for each case that TranslateCandyType handles.
    /// </summary>
    private const string VALUE_TOFFEE = "奶糖";
    private const string VALUE_HARD = "硬糖";
    private const string VALUE_FUDGE = "软糖";
    private const string VALUE_INFLATABLE = "充气糖";
    private const string VALUE_SANDWICH = "夹心糖";

    /// <summary>
    /// The first three labels are the same strings that RawMaterialsFactory matches in its Variety
    /// column.
    /// </summary>
    private const string VALUE_SWEET = "甜味品";
    private const string VALUE_DAIRY = "乳品";
    private const string VALUE_COLLOID = "胶体";
    private const string VALUE_FRUIT = "水果";
    private const string VALUE_NUT = "坚果";
    private const string VALUE_CHEMICAL = "化工原料";
    #endregion

    /// <summary>
    /// Maps a candy type to its label; an unhandled value is logged and yields an empty string
    /// rather than null.
    /// </summary>
    public static string TranslateCandyType(CandyType type)
    {
        string str = string.Empty;
        switch (type)
        {
            case CandyType.Toffee:
                str = VALUE_TOFFEE;
                break;
            case CandyType.Hard:
                str = VALUE_HARD;
                break;
            case CandyType.Fudge:
                str = VALUE_FUDGE;
                break;
            case CandyType.Inflatable:
                str = VALUE_INFLATABLE;
                break;
            case CandyType.Sandwich:
                str = VALUE_SANDWICH;
                break;
            default:
                UnityEngine.Debug.LogError(type.ToString() + " is not candy type.");
                break;
        }
        return str;
    }

    /// <summary>
    /// Follows the same pattern for material categories: six categories have labels, while None or
    /// any other value logs an error and returns an empty string.
    /// </summary>
    public static string TranslatMatsType(CandyMaterialsType type)
    {
        string str = string.Empty;
        switch (type)
        {
            case CandyMaterialsType.Sweet:
                str = VALUE_SWEET;
                break;
            case CandyMaterialsType.Dairy:
                str = VALUE_DAIRY;
                break;
            case CandyMaterialsType.Colloid:
                str = VALUE_COLLOID;
                break;
            case CandyMaterialsType.Fruits:
                str = VALUE_FRUIT;
                break;
            case CandyMaterialsType.Nut:
                str = VALUE_NUT;
                break;
            case CandyMaterialsType.Chemical:
                str = VALUE_CHEMICAL;
                break;
            default:
                UnityEngine.Debug.LogError(type.ToString() + " is not Mats type.");
                break;
        }
        return str;
    }
}
