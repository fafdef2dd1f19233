/// <summary>
/// Base of the filter records GoodsFilterFactory keeps for each goods name.
/// </summary>
public class GoodsFilterData
{
    /// <summary>
    /// 商品名
    /// </summary>
    public string Name { get; private set; }

    public GoodsFilterData(string name)
    {
        this.Name = name;
    }
}
