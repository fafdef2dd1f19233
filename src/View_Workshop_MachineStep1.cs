/*
 * First production step: the player picks one in-stock raw material for each of the sweet, dairy
 * and colloid categories. A category button opens a shared selection list filled from the
 * warehouse through a pool of MaterialsUIElement views. A pick is stored in the nested
 * MagmaElement and its icon appears on that category's button. Once all three are set,
 * MagmaElement raises activeNextEvent, enabling the next-step button, which sends the combination
 * with CompleteStep1 and moves to step 2. Reset clears the shown picks and drops the MagmaElement,
 * and Open builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;

 public class View_Workshop_MachineStep1 : Base_View
 {
     [Header("Action")]
     [SerializeField] private Button _nextStep_Btn;
     [SerializeField] private Button _sweet_Btn;
     [SerializeField] private Button _dairy_Btn;
     [SerializeField] private Button _colloid_Btn;
     [Header("Show")]
     [SerializeField] private GameObject _selectMaterials_Panel;
     [SerializeField] private Image _overview_Panel;
     [SerializeField] private GameObject _noneTip_Panel;

     [Header("Prefab")]
     [SerializeField] private MaterialsUIElement _matElementPre;
     /// <summary>
     /// 原浆元素中间类
     /// </summary>
     private MagmaElement _magma;
     /// <summary>
     /// 上次选择的物品类型
     /// </summary>
     private CandyMaterialsType _lastSelectType;

     private List<MaterialsUIElement> _matUiElemList;
     private RectTransform _matListRoot;
     private readonly string ASSETBUNDLE_PATH = "workshop.moea/";
     private readonly string SPRITE_MACHINE = "介绍-原浆机器";
     private readonly string SPRITE_SWEET = "介绍-甜味剂";
     private readonly string SPRITE_DAIRY = "介绍-乳品";
     private readonly string SPRITE_COLLOID = "介绍-胶体";
     private Dictionary<CandyMaterialsType, Sprite> _overviewSprites;
 
     private Image _sweetResult_Img;
     private Image _dairyResult_Img;
     private Image _colloidResult_Img;
 
     private void Awake()
     {

         // The list root sits two levels down under the selection panel's first child.
         _matListRoot = _selectMaterials_Panel.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();
         _matUiElemList = new List<MaterialsUIElement>();
 
         // Stays disabled until SelectCompleteEvent runs, which requires all three categories to
         // be chosen.
         _nextStep_Btn.interactable = false;
         _nextStep_Btn.onClick.AddListener(OnNextStepClick);
 
         // Each category button's first child is the image that shows the picked material; Reset
         // hides it.
         _sweetResult_Img = _sweet_Btn.transform.GetChild(0).GetComponent<Image> ();
         _dairyResult_Img = _dairy_Btn.transform.GetChild(0).GetComponent<Image>();
         _colloidResult_Img = _colloid_Btn.transform.GetChild(0).GetComponent<Image>();
 
         _sweet_Btn.onClick.AddListener(() => {
             OpenSelectMatsPanel(CandyMaterialsType.Sweet, _sweetResult_Img);
         });
         _dairy_Btn.onClick.AddListener(() => {
             OpenSelectMatsPanel(CandyMaterialsType.Dairy, _dairyResult_Img);
         });
         _colloid_Btn.onClick.AddListener(() => {
             OpenSelectMatsPanel(CandyMaterialsType.Colloid, _colloidResult_Img);
         });

        Sprite spr_overview_None = AssetManager.LoadAssetFromAssetBundle<Sprite>($"{ASSETBUNDLE_PATH}{SPRITE_MACHINE}");
        Sprite spr_overview_Sweet = AssetManager.LoadAssetFromAssetBundle<Sprite>($"{ASSETBUNDLE_PATH}{SPRITE_SWEET}");
        Sprite spr_overview_Dairy = AssetManager.LoadAssetFromAssetBundle<Sprite>($"{ASSETBUNDLE_PATH}{SPRITE_DAIRY}");
        Sprite spr_overview_Colloid = AssetManager.LoadAssetFromAssetBundle<Sprite>($"{ASSETBUNDLE_PATH}{SPRITE_COLLOID}");
        Debug.Log("sprite");

         // The None entry is the machine picture shown whenever no category list is open.
         _overviewSprites = new Dictionary<CandyMaterialsType, Sprite>();
         _overviewSprites.Add(CandyMaterialsType.None, spr_overview_None);
         _overviewSprites.Add(CandyMaterialsType.Sweet, spr_overview_Sweet);
         _overviewSprites.Add(CandyMaterialsType.Dairy, spr_overview_Dairy);
         _overviewSprites.Add(CandyMaterialsType.Colloid, spr_overview_Colloid);

         _magma = new MagmaElement();
         _magma.activeNextEvent += SelectCompleteEvent;
     }
 
     public override void Open()
     {
         base.Open();
         _selectMaterials_Panel.SetActive(false);
         _overview_Panel.sprite = _overviewSprites[CandyMaterialsType.None];

         // Reset sets _magma to null, so the next Open needs a fresh instance with the event
         // hooked up.
         if (_magma == null)
         {
             _magma = new MagmaElement();
             _magma.activeNextEvent += SelectCompleteEvent;
         }
     }
     public override void Reset()
     {
         _nextStep_Btn.interactable = false;
         _sweetResult_Img.gameObject.SetActive(false);
         _dairyResult_Img.gameObject.SetActive(false);
         _colloidResult_Img.gameObject.SetActive(false);
         // Drops the chosen materials and the last category, so the next category opened lists
         // today's stock.
         _magma = null;
         _lastSelectType = CandyMaterialsType.None;
     }
     
     private void OnNextStepClick()
     {
         Debug.Log("Compelte the Step 1 !");
 
         // _magma.RawMats is only assigned once all three picks exist, which is also the only way
         // this button becomes interactable.
         NotificationCenter.Dispatcher().Send(MachineStatus.CompleteStep1, null, _magma.RawMats);
         TranserView(ViewType.View_Workshop_MachineStep2);
     }
 
     private void OpenSelectMatsPanel(CandyMaterialsType type, Image result)
     {
         // Reopening the same category shows the list already built, without querying the
         // warehouse again.
         if(_lastSelectType == type)
         {
             _selectMaterials_Panel.SetActive(true);
             return;
         }

         _lastSelectType = type;
         _noneTip_Panel.SetActive(false);
         _overview_Panel.sprite = _overviewSprites[type];
 
         // Pooled views are reset before the list is rebuilt for the new category.
         foreach (MaterialsUIElement element in _matUiElemList) element.Reset();

         List<RawMaterialsData> dataList = null;
         switch (type)
         {
             case CandyMaterialsType.Sweet:
                 // The count filter keeps only materials with stock above zero.
                 dataList = CommonSingleton<WarehouseFactory>.GetInstance().GetRawMatList(CandyMaterialsType.Sweet, (num) => { return num > 0; });
                 break;
             case CandyMaterialsType.Dairy:
                 dataList = CommonSingleton<WarehouseFactory>.GetInstance().GetRawMatList(CandyMaterialsType.Dairy, (num) => { return num > 0; });
                 break;
             case CandyMaterialsType.Colloid:
                 dataList = CommonSingleton<WarehouseFactory>.GetInstance().GetRawMatList(CandyMaterialsType.Colloid, (num) => { return num > 0; });
                 break;
             default:
                 Debug.LogError(type.ToString() + " is not belong to this panel.");
                 return;
         }
 
         // With nothing in stock, the panel opens showing only the empty-stock tip.
         if (dataList.Count == 0)
         {
             _noneTip_Panel.SetActive(true);
             _selectMaterials_Panel.SetActive(true);
             return;
         }
 
         // Grows the pool to the list size; extra views from a longer earlier list stay reset.
         if (dataList.Count > _matUiElemList.Count)
         {
             int count = dataList.Count - _matUiElemList.Count;
             for (int i = 0; i < count; i++)
             {
                 MaterialsUIElement matElement = Instantiate<MaterialsUIElement>(_matElementPre, _matListRoot);
                 _matUiElemList.Add(matElement);
             }
         }
 
         for (int i = 0; i < dataList.Count; i++)
         {
             MaterialsUIElement uiElement = _matUiElemList[i];
             RawMaterialsData matData = dataList[i];
             uiElement.name = dataList[i].Name;
             uiElement.SetIcon(matData.Icon);
             // One handler records the pick in _magma and closes the panel; the other puts the
             // material's icon on the category button's result image.
             uiElement.SetClickEvent(() =>
             {
                 OnMatsUiElementClick(matData.Name, matData.Variety);
             });
             uiElement.SetClickEvent(() =>
             {
                 result.sprite = matData.Icon;
                 result.gameObject.SetActive(true);
             });
             uiElement.SetActive(true);
         }
         // Zero offsets put the list root's edges back onto its anchors before the panel is shown.
         _matListRoot.offsetMax = Vector2.zero;
         _matListRoot.offsetMin = Vector2.zero;
         _selectMaterials_Panel.SetActive(true);
     }

     /// <summary>
     /// 原材料选择元素的点击事件
     /// </summary>
     /// <param name="matName"></param>
     /// <param name="type"></param>
     private void OnMatsUiElementClick(string matName, CandyMaterialsType type)
     {
         _magma.SetMat(matName, type);
         _selectMaterials_Panel.SetActive(false);
         // Returns the overview to the machine picture once a material is chosen.
         _overview_Panel.sprite = _overviewSprites[CandyMaterialsType.None];
     }

     private void SelectCompleteEvent()
     {
         _nextStep_Btn.interactable = true;
         // The handler removes itself, so changing a pick afterwards rebuilds RawMats without
         // running this again; the button stays enabled.
         _magma.activeNextEvent -= SelectCompleteEvent;
     }
 
    /// <summary>
    /// 原材料中间类
    /// </summary>
    class MagmaElement
     {
         /// <summary>
         /// Replaced each time SetMat runs with all three names set. After picks A, B and C,
         /// choosing D as the sweet material gives D, B, C.
         /// </summary>
         public MagmaCombin RawMats;
         private string _sweetName = string.Empty;
         private string _dairyName = string.Empty;
         private string _colloidName = string.Empty;
         public event System.Action activeNextEvent;
         /// <summary>
         /// Unknown types change no name but still reach the completeness check.
         /// </summary>
         public void SetMat(string matName, CandyMaterialsType type)
         {
             switch (type)
             {
                 case CandyMaterialsType.Sweet:
                     _sweetName = matName;
                     break;
                 case CandyMaterialsType.Dairy:
                     _dairyName = matName;
                     break;
                 case CandyMaterialsType.Colloid:
                     _colloidName = matName;
                     break;
             }
 
             if (!string.IsNullOrEmpty(_sweetName) && !string.IsNullOrEmpty(_dairyName) && !string.IsNullOrEmpty(_colloidName))
             {
                 RawMats = new MagmaCombin(_sweetName, _dairyName, _colloidName);
                 Debug.Log(RawMats.ToString());
                 if (activeNextEvent != null) activeNextEvent();
                 else Debug.LogWarning("The all raw materials already, but event is null");
             }
         }
     }
 }
