/*
 * Singleton that tracks the one selected BuyGoodsUIItem. Selecting or clearing first resets the
 * previous item's button and border, so at most one item stays disabled and bordered.
 */
using UnityEngine;
using GaltaZa;

public class ShopGoodsController : CommonSingleton<ShopGoodsController>
{
    private BuyGoodsUIItem _curItem;
    private ShopGoodsController()
    {

    }

    public void ResetCurItem()
    {
        if (_curItem != null)
        {
            _curItem.ResetStatus();
        }
        _curItem = null;
    }

    public void SetCurItem(BuyGoodsUIItem item)
    {
        if (_curItem != null)
        {
            _curItem.ResetStatus();
        }
        _curItem = item;
    }
}
