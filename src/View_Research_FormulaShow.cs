/*
 * Shows owned formulas grouped by candy type across five tabs, with a detail panel for the
 * selected formula. A tab click unmarks the old tab through _resetCurState and calls SetState.
 * SetState marks the new tab, resets the pooled items, takes that type's owned formulas, grows the
 * pool, binds each item and clicks the first. OnGoodsClick fills the detail panel from several
 * factories. Open creates a new per-type cache and selects the Inflatable tab. Close unmarks the
 * tab, resets the shop controller's current item and drops the cache.
 */
using GaltaZa;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class View_Research_FormulaShow : Base_View_PanelCover
{
    [Header("Action")]
    [SerializeField]
    private CustomButton _InflatableTag_Btn;
    [SerializeField]
    private CustomButton _HardTag_Btn;
    [SerializeField]
    private CustomButton _ToffeeTag_Btn;
    [SerializeField]
    private CustomButton _FudgeTag_Btn;
    [SerializeField]
    private CustomButton _Sandwich_Btn;
    [Header("UI")]
    [SerializeField]
    private RectTransform _uiElemListRoot;
    [SerializeField]
    private GameObject _info_Panel;
    [SerializeField]
    private Image _icon_Img;
    [SerializeField]
    private Text _name_Text, _overview_Text, _type_Text;
    [SerializeField]
    private Image _sweet_Img, _dairy_Img, _colloid_Img, _fruits_Img, _nut_Img, _chemical_Img;
    [Header("Prefab")]
    [SerializeField]
    private FormuleUIItem _goodsItemPre;


    private List<FormuleUIItem> _uiItemList;
    private UnityAction _resetCurState;
    /// <summary>
    /// Per-type cache for one opening of the view. Open creates it and Close sets it to null, so
    /// SetState can only run while the view is open.
    /// </summary>
    private Dictionary<CandyType, List<FormulaData>> _formulaListDic;




    protected override void Awake()
    {
        base.Awake();

        _InflatableTag_Btn.AddListener(delegate ()
        {
            // Depends on Open having set _resetCurState.
            _resetCurState.Invoke();
            SetState(_InflatableTag_Btn, CandyType.Inflatable);
        });
        _HardTag_Btn.AddListener(delegate ()
        {
            _resetCurState.Invoke();
            SetState(_HardTag_Btn, CandyType.Hard);
        });
        _ToffeeTag_Btn.AddListener(delegate ()
        {
            _resetCurState.Invoke();
            SetState(_ToffeeTag_Btn, CandyType.Toffee);
        });
        _FudgeTag_Btn.AddListener(delegate ()
        {
            _resetCurState.Invoke();
            SetState(_FudgeTag_Btn, CandyType.Fudge);
        });
        _Sandwich_Btn.AddListener(delegate ()
        {
            _resetCurState.Invoke();
            SetState(_Sandwich_Btn, CandyType.Sandwich);
        });

        _uiItemList = new List<FormuleUIItem>();
    }

    public override void Open()
    {
        base.Open();

        // A new cache on each Open means formulas owned since the last visit are listed.
        _formulaListDic = new Dictionary<CandyType, List<FormulaData>>();

        SetState(_InflatableTag_Btn, CandyType.Inflatable);
    }

    public override void Close()
    {
        if (_resetCurState != null) { _resetCurState.Invoke(); _resetCurState = null; }

        CommonSingleton<ShopGoodsController>.GetInstance().ResetCurItem();

        _formulaListDic = null;

        base.Close();
    }


    public void SetState(CustomButton btn, CandyType type)
    {
        btn.SetEnable(true);
        _resetCurState = delegate ()
        {
            btn.SetEnable(false);
        };

        _uiElemListRoot.offsetMax = Vector2.zero;
        _uiElemListRoot.offsetMin = Vector2.zero;
        {
            foreach (var item in _uiItemList)
            {
                item.ResetElement();
            }

            List<FormulaData> batchList;
            if (_formulaListDic.ContainsKey(type))
            {
                batchList = _formulaListDic[type];
            }
            else
            {
                // Unlike the raw material list, this list keeps the order in which it is returned.
                batchList = CommonSingleton<GoodsFilterFactory>.GetInstance().GetFormulaList(CandyStatus.Ownership,type);

                _formulaListDic.Add(type, batchList);

                // With 4 pooled items and 6 formulas this adds 2 items. The pool never shrinks.
                if (batchList.Count > _uiItemList.Count)
                {
                    int count = batchList.Count - _uiItemList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        var elem = Instantiate(_goodsItemPre, _uiElemListRoot);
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

                elem.InitElement(icon, delegate ()
                {
                    OnGoodsClick(data);
                });
            }

            Debug.Log(_uiItemList.Count);
            // The pool is always at least as long as the list, so a non-empty list means item 0
            // exists. An empty type hides the detail panel instead of leaving the previous formula
            // on show.
            if (_uiItemList.Count >0&&batchList.Count>0)
            {
                _uiItemList[0].InvokeClick();
                _info_Panel.SetActive(true);
            }
            else
            {
                _info_Panel.SetActive(false);
            }
        }
    }

    private void OnGoodsClick(FormulaData data)
    {
        string name = data.Candy;

        // The icon is looked up by candy name in CandyFactory, not taken from data.Icon as the
        // list items do.
        _icon_Img.sprite = CommonSingleton<CandyFactory>.GetInstance().GetIcon(name);
        _name_Text.text = name;
        _overview_Text.text = data.Overview;
        _type_Text.text = TranslateFactory.TranslateCandyType(data.Candy_Type);


        var magmaID = data.MagmaID;
        // The base materials come from the magma combination looked up by MagmaID, while the
        // additives are read from the formula itself.
        MagmaCombin combin = CommonSingleton<MagmaFactory>.GetInstance().GetMagmaCombin(magmaID);

        _sweet_Img.sprite= CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Sweet,combin.Sweet);
        _dairy_Img.sprite = CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Dairy, combin.Dairy);
        _colloid_Img.sprite = CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Colloid, combin.Colloid);

        _fruits_Img.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Fruits, data.Fruits);
        _nut_Img.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Nut, data.Nut);
        _chemical_Img.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Chemical, data.Chemical);

    }

}
