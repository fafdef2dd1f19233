/*
 * Buy list for unlocked materials of the serialized _addiType. Open refills a reusable pool of
 * entries from a price-sorted list and selects the first. Selecting an entry fills the buy panel,
 * whose button deducts money and adds goods to the warehouse. Close clears the shared selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GaltaZa;

public class View_NutShop_Goods : Base_View_PanelCover
{
    #region UI组件
    [SerializeField]
    private SimpleButton _bg_Btn;

    [Header("UI")]
    [SerializeField]
    private RectTransform _uiElemListRoot;

    [SerializeField]
    private BuyGoodsUIPanel _buyGoods_Panel;

    [Header("Tip")]
    [SerializeField]
    private GameObject oj;
    #endregion

    #region UI_Prefab
    [Header("Prefab")]
    [SerializeField]
    private BuyGoodsUIItem _uiItemPre;
    #endregion

    private List<BuyGoodsUIItem> _uiItemList;

    private List<AdditiveData> _nutList;

    [SerializeField]
    private CandyMaterialsType _addiType = CandyMaterialsType.Chemical;

    protected override void Awake()
    {
        // base.Awake wires back to close this view; the background button goes through Close so
        // the selection is cleared too.
        base.Awake();
        _bg_Btn.onClick.AddListener(() =>
        {
            Close();
        });
        _uiItemList = new List<BuyGoodsUIItem>();
    }

    public override void Open()
    {
        base.Open();
        ShowGoodsList();
    }

    public override void Close()
    {
        CommonSingleton<ShopGoodsController>.GetInstance().ResetCurItem();
        base.Close();
    }

    private void ShowGoodsList()
    {
        MOEUtility.ResetRectTransOffset(_uiElemListRoot);
        // Every entry is cleared and hidden first, so InitElement below does not stack listeners
        // on top of those from the previous open.
        foreach (var item in _uiItemList)
        {
            item.ResetElement();
        }
        // The filtered list is fetched, sorted and cached only on the first open; later opens
        // reuse it unchanged.
        var list = _nutList;
        if (list == null)
        {
            list = CommonSingleton<GoodsFilterFactory>.GetInstance().GetAddiList(_addiType, MaterialsStatus.Unlock);
            list.Sort((x, y) =>
            {
                // Sorted by ascending price: prices 50 and 30 compare as 20, so 30 comes first.
                return x.Price - y.Price;
            });
            _nutList = list;

            if (list.Count > _uiItemList.Count)
            {
                // The pool only grows: 5 goods and 3 entries instantiate 2 more.
                int overNum = list.Count - _uiItemList.Count;
                for (int i = 0; i < overNum; i++)
                {
                    var item = Instantiate(_uiItemPre, _uiElemListRoot);
                    _uiItemList.Add(item);
                }
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            var item = _uiItemList[i];
            Sprite icon = data.Icon;
            item.InitElement(icon, () =>
            {
                OnGoodsClick(data);
            });
        }
        // A click from code selects the cheapest good and fills the buy panel on every open.
        if (_uiItemList.Count > 0)
            _uiItemList[0].InvokeClick();
    }

    private void OnGoodsClick(AdditiveData data)
    {
        _buyGoods_Panel.InitPanel(data.Name, data.Icon, data.Price, () =>
        {
            int quantity = _buyGoods_Panel.GetGoodsQuantity();
            BuyGoods(data.Name, quantity, data.Price);
            // Re-initializing after a purchase puts the slider back to its minimum and replaces
            // the buy listener.
            OnGoodsClick(data);
        });
    }

    private void BuyGoods(string name, int num, int price)
    {
        // Buying 3 at 20 needs 60; the goods are added only when ReduceMoney reports success.
        int needMoney = num * price;
        if (CommonSingleton<PlayerFactory>.GetInstance().ReduceMoney(needMoney))
        {
            Debug.Log("Price: " + num * price);
            CommonSingleton<WarehouseFactory>.GetInstance().AddGoods(name, num);
        }
        else
        {
            Debug.Log("Not buy, no money.");
        }
    }
}
