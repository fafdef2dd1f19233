/*
 * Raw material shop with Sweet, Dairy and Colloid tabs. SetState marks the chosen tab, stores a
 * delegate that unmarks it, resets the pooled item views, takes that category's unlocked materials
 * sorted by price, grows the pool to fit, binds each item and clicks the first one. Clicking an
 * item fills the buy panel. The panel's buy action charges the player, adds the goods to the
 * warehouse and rebuilds the panel for the same material. Close unmarks the current tab and resets
 * the shop controller's current item.
 */
using GaltaZa;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class View_RawMatShop_Goods : Base_View_PanelCover
{
    [SerializeField]
    private SimpleButton _bg_Btn;
    [Header("Action")]
    [SerializeField]
    private CustomButton _sweetTag_Btn;
    [SerializeField]
    private CustomButton _dairyTag_Btn;
    [SerializeField]
    private CustomButton _colloidTag_Btn;
    [Header("UI")]
    [SerializeField]
    private RectTransform _uiElemListRoot;
    [SerializeField]
    private BuyGoodsUIPanel _buyGoods_Panel;
    [Header("Tip")]
    [SerializeField]
    private GameObject oj;
    [Header("Prefab")]
    [SerializeField]
    private BuyGoodsUIItem _uiItemPre;


    private List<BuyGoodsUIItem> _uiItemList;
    /// <summary>
    /// Removes the highlight from the selected tab. Each tab click calls this before selecting the
    /// new tab, so only the new tab stays enabled.
    /// </summary>
    private UnityAction _resetCurState;
    /// <summary>
    /// Per-category lists cached while this view is open; Open clears them, so materials
    /// unlocked later appear the next time the shop opens.
    /// </summary>
    private Dictionary<CandyMaterialsType, List<RawMaterialsData>> _rawMatListDic;


    protected override void Awake()
    {
        base.Awake();

        _bg_Btn.onClick.AddListener(delegate ()
        {
            Close();
        });

        {
            _rawMatListDic = new Dictionary<CandyMaterialsType, List<RawMaterialsData>>();

            _sweetTag_Btn.AddListener(delegate ()
            {
                // Open must have run first, because Open sets the delegate that this calls.
                _resetCurState.Invoke();
                SetState(_sweetTag_Btn, CandyMaterialsType.Sweet);
            });
            _dairyTag_Btn.AddListener(delegate ()
            {
                _resetCurState.Invoke();
                SetState(_dairyTag_Btn, CandyMaterialsType.Dairy);
            });
            _colloidTag_Btn.AddListener(delegate ()
            {
                _resetCurState.Invoke();
                SetState(_colloidTag_Btn, CandyMaterialsType.Colloid);
            });

            _uiItemList = new List<BuyGoodsUIItem>();
        }
    }

    public override void Open()
    {
        base.Open();

        _rawMatListDic.Clear();
        SetState(_sweetTag_Btn, CandyMaterialsType.Sweet);
    }

    public override void Close()
    {
        if (_resetCurState != null) { _resetCurState.Invoke(); _resetCurState = null; }

        CommonSingleton<ShopGoodsController>.GetInstance().ResetCurItem();

        base.Close();
    }

    public void SetState(CustomButton btn, CandyMaterialsType type)
    {
        btn.SetEnable(true);
        _resetCurState = delegate ()
        {
            btn.SetEnable(false);
        };

        // Zero offsets put the list root's edges back on its anchors, which undoes any offset left
        // over from the previous tab.
        _uiElemListRoot.offsetMax = Vector2.zero;
        _uiElemListRoot.offsetMin = Vector2.zero;
        {
            foreach (var item in _uiItemList)
            {
                // Every pooled item is reset first, so items beyond the new list's length stay
                // reset. For example, with 5 items pooled and 3 materials, items 3 and 4 are not
                // filled.
                item.ResetElement();
            }

            List<RawMaterialsData> batchList;
            if (_rawMatListDic.ContainsKey(type))
            {
                batchList = _rawMatListDic[type];
            }
            else
            {
                batchList = CommonSingleton<GoodsFilterFactory>.GetInstance().GetMatsList(type, MaterialsStatus.Unlock);
                // Sorts by price in ascending order, so prices 30, 10, 20 become 10, 20, 30.
                batchList.Sort(delegate (RawMaterialsData x, RawMaterialsData y)
                {
                    return x.SellPrice - y.SellPrice;
                });
                _rawMatListDic.Add(type, batchList);

                // The pool only grows. With 2 pooled and 5 materials it adds 3 items, and a
                // shorter list reuses existing items.
                if (batchList.Count > _uiItemList.Count)
                {

                    int count = batchList.Count - _uiItemList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var elem = Instantiate(_uiItemPre, _uiElemListRoot);
                        _uiItemList.Add(elem);
                    }
                }
            }

            // 填充
            for (int i = 0; i < batchList.Count; i++)
            {
                var data = batchList[i];
                var elem = _uiItemList[i];

                Sprite icon = data.Icon;
                // data is declared inside the loop, so each closure keeps its own material.
                elem.InitElement(icon, delegate ()
                {
                    OnGoodsClick(data);
                });
            }

            // An empty category selects nothing and hides the buy panel, so no item of another
            // category stays on sale under this tab.
            _buyGoods_Panel.gameObject.SetActive(batchList.Count > 0);
            if (batchList.Count > 0)
            {
                _uiItemList[0].InvokeClick();
            }
        }
    }

    private void OnGoodsClick(RawMaterialsData data)
    {
        _buyGoods_Panel.InitPanel(data.Name, data.Icon, data.SellPrice, delegate
        {
            // The quantity is read when the buy button is pressed, not when the panel is filled.
            int quantity = _buyGoods_Panel.GetGoodsQuantity();

            BuyGoods(data.Name, quantity, data.SellPrice);
            // Rebuilds the panel for the same material after every purchase attempt, whether or
            // not it succeeded.
            OnGoodsClick(data);
        });
    }


    private void BuyGoods(string name, int num, int price)
    {
        // For example, 3 units at a price of 20 cost 60.
        int cost = num * price;
        // On false, nothing is added to the warehouse and only a log line is written.
        if (CommonSingleton<PlayerFactory>.GetInstance().ReduceMoney(cost))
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
