/*
 * Shows a shop panel for unlocked chemical additives. Opening lists them as item buttons, and
 * clicking an item loads it into the buy panel. Confirming there charges the player and stores the
 * goods in the warehouse. The item list and its UI elements are built on the first open and reused
 * afterwards, and closing clears the shop controller's current item.
 */
using System;
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_Chemical_Goods : Base_View_PanelCover
{
    #region Event Method

    protected override void Awake()
    {
        base.Awake();
        _bg_Btn.onClick.AddListener(() => { Close(); });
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

    #endregion


    #region Inner Method

    /// <summary>
    /// Which material category this panel lists.
    /// </summary>
    [SerializeField] private CandyMaterialsType _addiType = CandyMaterialsType.Chemical;


    [Header("UI")]
    [SerializeField] private RectTransform _uiElemListRoot;

    [SerializeField] private SimpleButton   _bg_Btn;
    [SerializeField] private BuyGoodsUIPanel _buyGoods_Panel;
    [Header("Tip")]
    [SerializeField] private GameObject oj;

    [Header("Prefab")]
    [SerializeField] private BuyGoodsUIItem _uiItemPre;

    private List<BuyGoodsUIItem> _uiItemList;
    private List<AdditiveData>   _chemicalList;

    /// <summary>
    /// Resets the list root and every existing element first, so stale entries don't remain shown.
    /// </summary>
    private void ShowGoodsList()
    {
        MOEUtility.ResetRectTransOffset(_uiElemListRoot);
        foreach (BuyGoodsUIItem item in _uiItemList)
        {
            item.ResetElement();
        }

        List<AdditiveData> item_List;
        // The first open fetches unlocked additives, sorts them by ascending price and caches
        // them. Later opens reuse that list without fetching again.
        if (_chemicalList != null)
        {
            item_List = _chemicalList;
        }
        else
        {
            item_List = CommonSingleton<GoodsFilterFactory>.GetInstance()
                .GetAddiList(_addiType, MaterialsStatus.Unlock);
            item_List.Sort((x, y) => x.Price - y.Price);
            _chemicalList = item_List;
            // Only adds elements: with 5 items and 3 existing elements, 2 more are instantiated
            // under the list root. Surplus elements stay in the list.
            if (item_List.Count > _uiItemList.Count)
            {
                int _needNum = item_List.Count - _uiItemList.Count;
                for (int i = 0; i < _needNum; i++)
                {
                    var _ui = Instantiate(_uiItemPre, _uiElemListRoot);
                    _uiItemList.Add(_ui);
                }
            }
        }

        for (int i = 0; i < item_List.Count; i++)
        {
            // A fresh local in each iteration lets each click callback capture its own item.
            AdditiveData additiveData = item_List[i];
            var          ui_ele      = _uiItemList[i];
            var          spr         = additiveData.Icon;
            ui_ele.InitElement(spr, () => { OnGoodsClick(additiveData); });
        }

        // Clicks the first element so the buy panel opens with an item already selected.
        if (_uiItemList.Count > 0)
        {
            _uiItemList[0].InvokeClick();
        }
    }

    private void OnGoodsClick(AdditiveData data)
    {
        // The confirm callback reads the quantity when it is pressed, not when the item was
        // selected.
        _buyGoods_Panel.InitPanel(data.Name, data.Icon, data.Price, () =>
        {
            int _num = _buyGoods_Panel.GetGoodsQuantity();
            BuyGoods(data.Name, _num, data.Price);
        });
    }


    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="num">购买数量</param>
    private void BuyGoods(string name, int num, int price)
    {
        // Total cost is quantity times unit price. The goods are added only after ReduceMoney
        // accepts that amount.
        int _needMoney = num * price;
        if (CommonSingleton<PlayerFactory>.GetInstance().ReduceMoney(_needMoney))
        {
            Debug.Log("Price: " + num * price);
            CommonSingleton<WarehouseFactory>.GetInstance().AddGoods(name, num);
        }
        else
        {
            Debug.Log("Not buy, no money.");
        }
    }
    #endregion
}
