/*
 * Second workshop step, where the player picks one fruit, one nut and one chemical additive for
 * the magma chosen in step 1. RegisterAllNotify must run before step 1 completes, because the
 * CompleteStep1 message carries the MagmaCombin and starts a fresh CandyElement. That CandyElement
 * collects the picks made through the list elements built on Open. Once all three are set it
 * raises activeNextEvent, which enables Next; Next broadcasts the resulting CandyCombin as
 * CompleteStep2 and switches to step 3. Reset clears the elements and the selection, and makes the
 * next Open rebuild the lists from warehouse stock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
using System;

public class View_Workshop_MachineStep2 : Base_View, INotify
{
    [Header("Action")]
    [SerializeField]
    private Button _nextStep_Btn;
    [SerializeField]
    private Button _frontStep_Btn;

    [Header("List Root")]
    [SerializeField]
    private RectTransform _fruits_ListRoot;
    [SerializeField]
    private RectTransform _nut_ListRoot;
    [SerializeField]
    private RectTransform _chemical_ListRoot;
    
    [Header("UI")]
    [SerializeField]
    private Image _fruitsResult_Img;
    [SerializeField]
    private Image _nutResult_Img;
    [SerializeField]
    private Image _chemicalResult_Img;
    [SerializeField] 
    private GameObject _fruitsNoneTip_Panel;
    [SerializeField]
    private GameObject _nutNoneTip_Panel;
    [SerializeField]
    private GameObject _chemicalNoneTip_Panel;
    
    [Header("Prefab")]
    [SerializeField]
    private MaterialsUIElement _matElementPre = null;
    
    /// <summary>
    /// True until the lists are built; Reset sets it back so the next Open queries the warehouse
    /// again, while ordinary reopenings keep the existing elements.
    /// </summary>
    private bool _fristOpen = true;
    
    /// <summary>
    /// Selections for the current run; null until CompleteStep1 arrives, and clicks made before
    /// then only log an error.
    /// </summary>
    private CandyElement _candyElement;

    /// <summary>
    /// Pooled elements per column; they grow to the largest stock list seen and are only reset,
    /// never removed.
    /// </summary>
    private List<MaterialsUIElement> _fruitsUiList;
    private List<MaterialsUIElement> _nutUiList;
    private List<MaterialsUIElement> _chemicalUiList;

    private void Awake()
    {   
        _frontStep_Btn.onClick.AddListener(() =>{ TranserView(ViewType.View_Workshop_MachineStep1); }); //返回到上一步
        
        _nextStep_Btn.onClick.AddListener(OnNextStepClick);
        
        _fruitsUiList = new List<MaterialsUIElement>();
        _nutUiList = new List<MaterialsUIElement>();
        _chemicalUiList = new List<MaterialsUIElement>();
    }
    
    public override void Open()
    {
        base.Open();
        // Lists are built once per Reset cycle, so stock changes between two opens do not show
        // until Reset runs.
        if (_fristOpen)
        {
            Debug.Log("All ui list data is null.");
            InitAllListElement(_fruits_ListRoot, _fruitsUiList,_fruitsResult_Img,_fruitsNoneTip_Panel, CandyMaterialsType.Fruits);
            InitAllListElement(_nut_ListRoot, _nutUiList,_nutResult_Img,_nutNoneTip_Panel, CandyMaterialsType.Nut);
            InitAllListElement(_chemical_ListRoot, _chemicalUiList,_chemicalResult_Img,_chemicalNoneTip_Panel, CandyMaterialsType.Chemical);
        }
        _fristOpen = false;
        

        ResetRootPos(_fruits_ListRoot);
        ResetRootPos(_nut_ListRoot);
        ResetRootPos(_chemical_ListRoot);
    }

    /// <summary>
    /// Zero offsets make the root fill exactly its anchor rectangle, putting each list back at its
    /// start position on every Open.
    /// </summary>
    private void ResetRootPos(RectTransform trans)
    {
        trans.offsetMax = Vector2.zero;
        trans.offsetMin = Vector2.zero;
    }
    
    public override void Reset()
    {
        // Resets every child under each root, including elements beyond the current stock count.
        ResetAllListElement(_fruits_ListRoot,_fruitsUiList);
        ResetAllListElement(_nut_ListRoot,_nutUiList);
        ResetAllListElement(_chemical_ListRoot,_chemicalUiList);
        _candyElement = null;
        _fristOpen = true;
    }
    
    public void RegisterAllNotify()
    {
        // CompleteStep1 delivers the magma selection; View_Workshop_Remove unregisters both
        // handlers, including itself.
        NotificationCenter.Dispatcher().Register(MachineStatus.CompleteStep1,ResponseMagmaComplete);
        NotificationCenter.Dispatcher().Register(ViewStatus.View_Workshop_Remove,RemoveAllNotify);
    }
    
    public void RemoveAllNotify(object sender, object parameter)
    {
        NotificationCenter.Dispatcher().Remove(MachineStatus.CompleteStep1,ResponseMagmaComplete);
        NotificationCenter.Dispatcher().Remove(ViewStatus.View_Workshop_Remove,RemoveAllNotify);
    }
    
    private void ResponseMagmaComplete(object sender, object parameter)
    {
        // A new magma starts a new selection: earlier result icons are hidden and Next stays
        // disabled until all three additives are picked again.
        _fruitsResult_Img.gameObject.SetActive(false);
        _nutResult_Img.gameObject.SetActive(false);
        _chemicalResult_Img.gameObject.SetActive(false);
        _nextStep_Btn.interactable = false;
        
        // The parameter must be a MagmaCombin; any other type fails the cast.
        MagmaCombin raw = (MagmaCombin) parameter;
        Debug.Log(raw.ToString()+" have entered the Machine Step 2.");
        _candyElement = new CandyElement(raw);
        _candyElement.activeNextEvent += SelectCompleteEvent;
    }
    
    /// <summary>
    /// 下一步被点击
    /// </summary>
    private void OnNextStepClick()
    {
        Debug.Log("Compelte the Step 2 !");
        // Relies on CandyMats having been built; it is set only once all three additives are
        // chosen, which is also when SelectCompleteEvent enables this button.
        NotificationCenter.Dispatcher().Send(MachineStatus.CompleteStep2,null,_candyElement.CandyMats);
        TranserView(ViewType.View_Workshop_MachineStep3);
    }

    private void SelectCompleteEvent()
    {
        _nextStep_Btn.interactable = true;
        // Unsubscribing stops later picks from firing this again; they still rebuild CandyMats in
        // SetMat, but then log the null-event warning instead.
        _candyElement.activeNextEvent -= SelectCompleteEvent;
    }
    
    private void ResetAllListElement(Transform root,List<MaterialsUIElement> list)
    {
        // Walks the root's children, so every child must carry a MaterialsUIElement; a child
        // without one gets null from GetComponent, and the Reset call throws.
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).GetComponent<MaterialsUIElement>().Reset();
        }
    }

    /// <summary>
    /// 初始化整列元素, 查询
    /// </summary>
    /// <param name="root"></param>
    /// <param name="uiList"></param>
    /// <param name="type"></param>
    private void InitAllListElement(RectTransform root, List<MaterialsUIElement> uiList,Image uiResult,GameObject tipPanel, CandyMaterialsType type)
    {
        // Fetches this category's warehouse materials; the predicate keeps only entries whose
        // quantity is above zero.
        List<AdditiveData> dataList = CommonSingleton<WarehouseFactory>.GetInstance().GetAddiMatList(type,(int num)=>{ return num > 0; });
        tipPanel.SetActive(false);
        // Nothing in stock: show the empty tip and leave the column's elements as they are.
        if (dataList.Count == 0)
        {
            tipPanel.SetActive(true);
            return;
        }
        
        // Instantiates only the shortfall, e.g. 5 materials with 3 pooled elements creates 2 more;
        // surplus elements are left untouched.
        if (dataList.Count > uiList.Count)
        {
            int count = dataList.Count - uiList.Count;
            for (int i = 0; i < count; i++)
            {
                MaterialsUIElement matElement = Instantiate(_matElementPre,root);
                uiList.Add(matElement);
            }
        }

        for (int i = 0; i < dataList.Count; i++)
        {
            MaterialsUIElement element = uiList[i];
            // matData is declared inside the loop, so each click lambda captures its own entry
            // rather than the last one.
            AdditiveData matData = dataList[i];
            element.name = matData.Name;
            element.SetIcon(matData.Icon);
            element.SetClickEvent(()=>{ 
                
                // Forwards the pick to the current CandyElement, which files it under the
                // material's own type.
                if(_candyElement != null)
                {
                    _candyElement.SetMat(matData.Name, matData.MaterialType);
                }
                else
                {
                    Debug.LogError("The candy element is null!");
                }
               
            }); //注册进对应的选项元素信息

            // Shows the picked material's icon in this column's result image.
            element.SetClickEvent(() =>
            {
                uiResult.sprite = matData.Icon;
                uiResult.gameObject.SetActive(true);
            });
            
            element.SetActive(true);
        }
    }

    /// <summary>
    /// Holds one run's magma plus the latest pick in each additive category, and builds the
    /// CandyCombin once all three are filled.
    /// </summary>
    private class CandyElement
    {
        public string Fruits { get; private set; }
        public string Nut { get; private set; }
        public string Chemical { get; private set; }
        public MagmaCombin RawMats { get; private set; }
        public CandyCombin CandyMats { get; private set; }
        public event Action activeNextEvent;

        public CandyElement(MagmaCombin rawMats)
        {
            RawMats = rawMats;
        }

        /// <summary>
        /// 设置当前配材料对应缓存
        /// </summary>
        /// <param name="matName">通过点击当前menu的按钮名称传递参数</param>
        /// <param name="type"></param>
        public void SetMat(string matName,CandyMaterialsType type)
        {
            // Types outside the three additive categories change nothing but still reach the
            // completeness check.
            switch (type)
            {
                case CandyMaterialsType.Fruits:
                    Fruits = matName;
                    break;
                case CandyMaterialsType.Nut:
                    Nut = matName;
                    break;
                case CandyMaterialsType.Chemical:
                    Chemical = matName;
                    break;
                
            }

            //三者都被赋值, 发送副食品的选择组合
            if (!string.IsNullOrEmpty(Fruits) && !string.IsNullOrEmpty(Nut) && !string.IsNullOrEmpty(Chemical))
            {
                // Every pick after completion rebuilds CandyMats, so changing a choice still
                // updates what Next sends.
                CandyMats = new CandyCombin(RawMats, Fruits, Nut, Chemical);
                Debug.Log(CandyMats.ToString());
                if (activeNextEvent != null)
                {
                    activeNextEvent();
                }
                else
                {
                    Debug.LogWarning("The all candy materials already, but event is null");
                }
            }
        }
    }
}
