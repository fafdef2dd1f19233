/*
 * Sell list editor. The shelf boxes show the goods already in SellManager's list, and the items
 * below show each sellable candy from WarehouseFactory. Open clears both and refills them from
 * their sources in enumeration order. Close sends SellStatus.RealTimeSell when the list holds
 * goods, so View_SellGoods_BaseView restarts its customers.
 */
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_SellGoods_Sell : Base_View_PanelCover {
    [SerializeField]
    private RectTransform _shelf_Root;
    [SerializeField]
    private RectTransform _goods_Root;
    [SerializeField]
    private UIGoodsSellItem itemPre;
    private List<UIGoodsSellBox> _boxArray;

    // Use this for initialization
    protected override void Awake() {
        base.Awake();
        _boxArray = new List<UIGoodsSellBox>();
        // Every shelf child must carry a UIGoodsSellBox, and the list follows sibling order.
        for (int i = 0; i < _shelf_Root.childCount; i++) {
            var componet = _shelf_Root.GetChild(i).GetComponent<UIGoodsSellBox>();
            _boxArray.Add(componet);
        }
    }

    public override void Open() {
        base.Open();
        MOEUtility.ResetRectTransOffset(_shelf_Root);
        MOEUtility.ResetRectTransOffset(_goods_Root);
        foreach (var go in _boxArray) {
            go.Clear();
        }
        var candyDic = SellManager.GetInstance().GetSellGoodsDic();
        int i = 0;

        // Entry i fills box i, so the sell list must not have more entries than there are boxes.
        foreach (KeyValuePair<string, int> kv in candyDic) {
            var box = _boxArray[i];
            var icon = CandyFactory.GetInstance().GetIcon(kv.Key);
            box.Init(icon, kv.Key);
            i++;
        }

        var candyList = WarehouseFactory.GetInstance().GetSellCandyList();
        for (int j = 0; j < _goods_Root.childCount; j++) {
            _goods_Root.GetChild(j).GetComponent<UIGoodsSellItem>().Clear();
        }
        // Item objects are only ever added, never removed; any surplus ones stay cleared.
        if (candyList.Count > _goods_Root.childCount) {
            int count = candyList.Count - _goods_Root.childCount;
            for (int j = 0; j < count; j++) {
                Instantiate(itemPre, _goods_Root).Clear();
            }
        }
        int z = 0;
        foreach (var data in candyList) {
            _goods_Root.GetChild(z).GetComponent<UIGoodsSellItem>().Init(data.Name, data.Icon);
            z++;
        }
    }

    public override void Close() {
        // 如果出售列表中没有商品，不进入出售销毁
        if (SellManager.GetInstance().GetTotal() != 0)
        {
            Debug.Log("货物总数：" + SellManager.GetInstance().GetTotal() + ". 发送实时销售消息。");
            NotificationCenter.Dispatcher().Send(SellStatus.RealTimeSell, null, null);
        }
        base.Close();
    }
}
