// View状态

public enum ViewStatus
{
    /// <summary>
    /// Keys that say which screen's package is being removed.
    /// </summary>
    View_Workshop_Remove,      //工坊的移除包
    View_RawMatsShop_Remove,   //原材料商店的移除包
    View_SellGoods_Remove,     //出售商品界面的移除包
}
