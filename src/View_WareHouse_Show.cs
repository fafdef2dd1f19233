/*
 * Warehouse panel that lists one category of stored goods at a time, in pages of _itemCount pooled
 * item views. Open creates a fresh cache and selects the candy category. SetState loads and caches
 * a category's name/count list on its first visit, grows the pool, computes the last page index,
 * fills page 0 and clicks the first view so its details appear. The arrow buttons move
 * PageCurIndex, whose setter keeps the arrows' interactable state in step, and ChangePage refills
 * the views. Each category has a filler in _dataSetDic that looks up the item and wires a click
 * opening the candy or materials detail panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GaltaZa;

 public class View_WareHouse_Show : Base_View_PanelCover
 {
     [Header("Datas")]
     /// <summary>
     /// UI元素数量
     /// </summary>
     [SerializeField] private int _itemCount;

     [Header("Action")]
     [SerializeField] private CustomButton _candy_Btn;
     [SerializeField] private CustomButton _rawMats_Btn;
     [SerializeField] private CustomButton _additive_Btn;
     [SerializeField] private Button _left_Btn;
     [SerializeField] private Button _right_Btn;

     [Header("UI")]
     /// <summary>
     /// UI元素存放根节点
     /// </summary>
     [SerializeField] private RectTransform _uiElemListRoot;
     /// <summary>
     /// 原材料详情面板
     /// </summary>
     [SerializeField] private WareMatsUIPanel _matsUI_Panel;
     /// <summary>
     /// 糖果详情面板
     /// </summary>
     [SerializeField] private WareCandyUIPanel _candyUI_Panel;

     [Header("Prefab")]
     [SerializeField] private WareShowUIItem _goodsItemPre;

     /// <summary>
     /// UI元素
     /// </summary>
     private List<WareShowUIItem> _uiElemList;
     /// <summary>
     /// 重置当前状态（取消选中状态）
     /// </summary>
     private UnityAction _resetCurState;
     /// <summary>
     /// 物品信息字典
     /// </summary>
     private Dictionary<GoodsType, List<KeyValuePair<string, int>>> _goodsDic;
     /// <summary>
     /// 界面配置数据根据类型选择
     /// </summary>
     private Dictionary<GoodsType, UnityAction<string, int, WareShowUIItem>> _dataSetDic;
     /// <summary>
     /// 当前类型
     /// </summary>
     private GoodsType _curType;
     /// <summary>
     /// 当前选择的页码索引
     /// </summary>
     private int _pageCurIndex;
     private int _pageMaxIndex;

     /// <summary>
     /// 当前页码
     /// </summary>
     private int PageCurIndex
     {
         get => _pageCurIndex;
         set
         {
             // The right arrow is disabled on the last page and the left arrow on page 0; with a
             // single page (max 0) both are off. An out-of-range value is logged but still stored.
             if (value == PageMaxIndex) _right_Btn.interactable = false;
             else _right_Btn.interactable = true;

             if (value == 0) _left_Btn.interactable = false;
             else _left_Btn.interactable = true;

             if (value < 0 || value > PageMaxIndex) Debug.LogError(value + " is error!");

             _pageCurIndex = value;
         }
     }
     /// <summary>
     /// 最大页码
     /// </summary>
     private int PageMaxIndex { 
         get => _pageMaxIndex;
         set
         {
             // SetState yields -1 for an empty category (0 / _itemCount - 1), which this clamps to
             // 0 with a warning.
             if(value < 0)
             {
                 Debug.LogWarning("value is " + value);
                 _pageMaxIndex = 0;
                 return;
             }
             _pageMaxIndex = value;
         }
     }

     protected override void Awake()
     {
         base.Awake();
         // Each category button first deselects the previous button through _resetCurState, which
         // the SetState call in Open assigns, then selects itself.
         _candy_Btn.AddListener(() =>
         {
             _resetCurState();
             SetState(_candy_Btn, GoodsType.Candy);
         });
         _rawMats_Btn.AddListener(() =>
         {
             _resetCurState();
             SetState(_rawMats_Btn, GoodsType.RawMaterials);
         });
         _additive_Btn.AddListener(() =>
         {
             _resetCurState();
             SetState(_additive_Btn, GoodsType.Additive);
         });
         _left_Btn.onClick.AddListener(() =>
         {
             PageCurIndex--;
             ChangePage();
         });
         _right_Btn.onClick.AddListener(() =>
         {
             PageCurIndex++;
             ChangePage();
         });

         // SetDatas calls through this map by _curType to fill one item view.
         _dataSetDic = new Dictionary<GoodsType, UnityAction<string, int, WareShowUIItem>>();
         _dataSetDic.Add(GoodsType.Candy, SetCandyData);
         _dataSetDic.Add(GoodsType.RawMaterials, SetRawMatsData);
         _dataSetDic.Add(GoodsType.Additive, SetAddiData);

         _uiElemList = new List<WareShowUIItem>();
     }

     public override void Open()
     {
         base.Open();
         // A new cache on each opening means every category is read again from WarehouseFactory
         // the first time it is shown after opening.
         _goodsDic = new Dictionary<GoodsType, List<KeyValuePair<string, int>>>();
         SetState(_candy_Btn, GoodsType.Candy);
     }

     public override void Close()
     {
         // _resetCurState is null here when Close has already run since the last Open.
         if (_resetCurState != null)
         {
             _resetCurState();
             _resetCurState = null;
         }
         CommonSingleton<ShopGoodsController>.GetInstance().ResetCurItem();
         _goodsDic = null;
         base.Close();
     }

     /// <summary>
     /// 改变按钮显示状态并且根据类型刷新UI
     /// </summary>
     /// <param name="btn"></param>
     /// <param name="type"></param>
     public void SetState(CustomButton btn, GoodsType type)
     {
         _curType = type;
         btn.SetEnable(true);
         // Captures this button so the next category switch or Close can deselect it.
         _resetCurState = () => {
             btn.SetEnable(false);
         };

         ResetUIElments();

         List<KeyValuePair<string, int>> goodsInfo;
         if (_goodsDic.ContainsKey(_curType)) goodsInfo = _goodsDic[_curType];
         else
         {
             goodsInfo = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsDic(_curType);
             _goodsDic.Add(_curType, goodsInfo);

             // The pool only grows, only on a category's first fetch, and never past _itemCount.
             // With _itemCount 8, 20 goods and an empty pool add 8 views; 5 goods with 3 existing
             // views add 2.
             if(goodsInfo.Count > _uiElemList.Count && _uiElemList.Count < _itemCount)
             {
                 int count = goodsInfo.Count > _itemCount ? _itemCount - _uiElemList.Count : goodsInfo.Count - _uiElemList.Count;
                 for (int i = 0; i < count; i++) //如果UI元素不足则增加
                 {
                     WareShowUIItem warehouseElem = Instantiate<WareShowUIItem>(_goodsItemPre, _uiElemListRoot);
                     _uiElemList.Add(warehouseElem);
                 }
             }
         }

         // Last page index: with _itemCount 8, 16 goods give 16 / 8 - 1 = 1 (pages 0 and 1), and
         // 17 goods give 2.
         PageMaxIndex = goodsInfo.Count % _itemCount == 0 ? goodsInfo.Count / _itemCount - 1 : goodsInfo.Count / _itemCount;
         PageCurIndex = 0;
         SetDatas(PageCurIndex);
         if(_uiElemList.Count > 0) _uiElemList[0].InvokeClick();
         // With no goods in this category, both detail panels are cleared.
         if(_goodsDic[type].Count == 0)
         {
             _candyUI_Panel.ResetPanel();
             _matsUI_Panel.ResetPanel();
         }
     }

     private void ResetUIElments()
     {
         foreach (WareShowUIItem item in _uiElemList)
         {
             item.ResetElement();
         }
     }
     /// <summary>
     /// Fills views from the start of the pool with the page's slice; later views stay as
     /// ResetUIElments left them. With 17 goods and _itemCount 8, page 1 covers indexes 8 to 15 and
     /// page 2 only index 16.
     /// </summary>
     private void SetDatas(int pageIndex)
     {
         int len = _goodsDic[_curType].Count;
         int indexMin = pageIndex * _itemCount;
         int indexMax = len - indexMin > _itemCount ? indexMin + _itemCount : len;
         
         for (int i = indexMin, j = 0; i < indexMax; i++, j++)
         {
             WareShowUIItem uiItem = _uiElemList[j];
             KeyValuePair<string, int> itemInfo = _goodsDic[_curType][i];
             int count = itemInfo.Value;
             _dataSetDic[_curType](itemInfo.Key, count, uiItem);
         }
     }
     /// <summary>
     /// Each filler looks the name up in its factory and binds the icon, count and a click that
     /// shows the item in a detail panel.
     /// </summary>
     private void SetCandyData(string name, int count, WareShowUIItem uiItem)
     {
         CandyData data = CommonSingleton<CandyFactory>.GetInstance().GetCandyData(name);
         Sprite icon = data.Icon;
         uiItem.InitElement(icon, count, () =>
         {
             OnCandyGoodsClick(data);
         });
     }
     private void SetRawMatsData(string name, int count, WareShowUIItem uiItem)
     {
         RawMaterialsData data = CommonSingleton<RawMaterialsFactory>.GetInstance().GetRawMaterials(name, CandyMaterialsType.None);
         Sprite icon = data.Icon;
         uiItem.InitElement(icon, count, () =>
         {
             OnRawMatsGoodsClick(data);
         });
     }
     private void SetAddiData(string name, int count, WareShowUIItem uiItem)
     {
         AdditiveData data = CommonSingleton<AdditiveFactory>.GetInstance().GetAdditvie(name, CandyMaterialsType.None);
         Sprite icon = data.Icon;
         uiItem.InitElement(icon, count, () =>
         {
             OnAddiGoodsClick(data);
         });
     }

     private void ChangePage()
     {
         ResetUIElments();
         SetDatas(PageCurIndex);
         // Selecting the first view of the new page refreshes the detail panel.
         if (_uiElemList.Count > 0) _uiElemList[0].InvokeClick();
     }

     private void OnCandyGoodsClick(CandyData data)
     {
         // Each click handler clears the other detail panel before filling its own; raw materials
         // and additives share the materials panel.
         _matsUI_Panel.ResetPanel();
         _candyUI_Panel.InitPanel(data.Name, data.Overview, data.Price, data.Experience, data.SellSpeed, data.Type);
     }

     private void OnRawMatsGoodsClick(RawMaterialsData data)
     {
         _candyUI_Panel.ResetPanel();
         _matsUI_Panel.InitPanel(data.Name, data.SellPrice, data.Variety);
     }

     private void OnAddiGoodsClick(AdditiveData data)
     {
         _candyUI_Panel.ResetPanel();
         _matsUI_Panel.InitPanel(data.Name, data.Price, data.MaterialType);
     }
 }
