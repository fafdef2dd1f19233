/*
 * Third workshop step: shows the chosen magma and additive materials, lets the player set how many
 * candies to make, then starts production or a failure result. The CompleteStep2 message supplies
 * the CandyCombin. ResponseCandyMatCombin then sets the icons, caps the slider from the scarcest
 * stock at five candies per material unit, and checks the formula table to choose the outcome
 * status. Open resets the count to 1, and each slider change recomputes how many units of each
 * material are used and the estimated time. The production click deducts stock, sends the status
 * message and switches view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;

/// <summary>
/// Production order sent with CompleteStep3_Product: the candy name, the total time in seconds
/// (per-candy formula time times count, from SliderChangeEvent) and the number of candies.
/// </summary>
public struct CandyProduct
{
    public string Candy { get; private set; }
    public int TotalTime { get; private set; }
    public int Count { get; private set; }

    public CandyProduct(string candy,int time,int count)
    {
        Candy = candy;
        TotalTime = time;
        Count = count;
    }
}

public class View_Workshop_MachineStep3 : Base_View, INotify
{
    [Header("Action")]
    [SerializeField] private Button _production_Btn;        //生产按钮
    [SerializeField] private Button _frontStep_Btn;         //上一步     

    [Header("UI")]
    [SerializeField] private Image _additiveFruitsImg;      //配剂：水果
    [SerializeField] private Image _additiveNutImg;         //配剂：坚果
    [SerializeField] private Image _additiveChemicalImg;    //配剂：化学
    [SerializeField] private Text _additiveFruitsNum;       //x1
    [SerializeField] private Text _additiveNutNum;          //x1
    [SerializeField] private Text _additiveChemicalNum;     //x1

    [SerializeField] private Image _rawMatsSweetImg;        //原材料：甜味剂 
    [SerializeField] private Image _rawMatsDairyImg;        //原材料：奶基
    [SerializeField] private Image _rawMatsColloidImg;      //原材料：胶体
    [SerializeField] private Text _rawMatsSweetNum;         //x1
    [SerializeField] private Text _rawMatsDairyNum;         //x1 
    [SerializeField] private Text _rawMatsColloidNum;       //x1

    [SerializeField] private Text _changeText;              //糖果变化组合
    [SerializeField] private Slider _ctrlCandyCountSlider;  //糖果生产数量滑动条
    [SerializeField] private Text _candyCountText;          //糖果生产数量

    private int minProduceCandyNum;     //所有原材料/额外材料中保留库存数最少的材料可制造的最小糖果数量
    private int maxProduceCandyNum;     //最小糖果numx5
    private CandyCombin candyCombin;    //组合
    
    /// <summary>
    /// Units of each of the six materials one production uses: the candy count divided by five,
    /// rounded up.
    /// </summary>
    private int _materialChangeCount;
    private CandyProduct candyPro;
    private FormulaData _formula;
    /// <summary>
    /// Outcome set in ResponseCandyMatCombin by whether a formula matches; it decides which message
    /// and view the production click uses.
    /// </summary>
    private MachineStatus status;
    private bool _hasFormula;
    /// <summary>
    /// Estimated total in seconds: per-candy formula time times the slider count.
    /// </summary>
    private int _produceTime;
    private string _candyName;
    private void Awake()
    {
        _frontStep_Btn.onClick.AddListener(() =>
        { 
            TranserView(ViewType.View_Workshop_MachineStep2);
            _production_Btn.interactable = true;
        });//返回到上一步

        _production_Btn.onClick.AddListener(OnProductionClick);

        _ctrlCandyCountSlider.onValueChanged.AddListener(SliderChangeEvent);
    }

    /// <summary>
    ///  生产按钮被点击
    /// </summary>
    private void OnProductionClick()
    {
        // Stock is deducted before the status check, so a failed combination also uses up its
        // materials.
        Debug.Log("click the production button");
        
        //库存减少
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Magma.Sweet,_materialChangeCount);
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Magma.Dairy,_materialChangeCount);
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Magma.Colloid,_materialChangeCount);
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Fruits,_materialChangeCount);
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Nut,_materialChangeCount);
        CommonSingleton<WarehouseFactory>.GetInstance().ReduceGoodsQuantity(candyCombin.Chemical,_materialChangeCount);
        
        Debug.Log("Message:"+status.ToString());
        
        if (status == MachineStatus.CompleteStep3_Product)
        {
            // Count is the slider value truncated to int; _produceTime comes from the last
            // SliderChangeEvent.
            candyPro =new CandyProduct(_candyName,_produceTime,(int) _ctrlCandyCountSlider.value);
            NotificationCenter.Dispatcher().Send(status,null,candyPro);
            TranserView(ViewType.View_Workshop_InProduction);
        }else if (status == MachineStatus.CompleteStep3_Failure)
        {
            NotificationCenter.Dispatcher().Send(status,null);
            TranserView(ViewType.View_Workshop_FailureResult);
        }

    }

    public override void Open()
    {
        base.Open();
        // Labels first get a bare "1"; the explicit Invoke below reruns SliderChangeEvent so they
        // take the "x " form and the time is recomputed, which assigning value alone would not do
        // if it were already 1.
        _materialChangeCount = 1;
        _candyCountText.text = _materialChangeCount.ToString();//初始化糖果数量

        _additiveFruitsNum.text = _materialChangeCount.ToString();//初始化原材料数量
        _additiveNutNum.text = _materialChangeCount.ToString();
        _additiveChemicalNum.text = _materialChangeCount.ToString();
        _rawMatsSweetNum.text = _materialChangeCount.ToString();
        _rawMatsDairyNum.text = _materialChangeCount.ToString();
        _rawMatsColloidNum.text = _materialChangeCount.ToString();

        _ctrlCandyCountSlider.value = _materialChangeCount;
        _ctrlCandyCountSlider.onValueChanged.Invoke(1);
    }
    
    public void RegisterAllNotify()
    {
        // CompleteStep2 carries the CandyCombin from step 2; View_Workshop_Remove unregisters both
        // handlers.
        NotificationCenter.Dispatcher().Register(MachineStatus.CompleteStep2,ResponseCandyMatCombin);
        NotificationCenter.Dispatcher().Register(ViewStatus.View_Workshop_Remove,RemoveAllNotify);
    }
    
    
    public void RemoveAllNotify(object sender, object parameter)
    {
        NotificationCenter.Dispatcher().Remove(MachineStatus.CompleteStep2,ResponseCandyMatCombin);
        NotificationCenter.Dispatcher().Remove(ViewStatus.View_Workshop_Remove,RemoveAllNotify);
    }

    private void ResponseCandyMatCombin(object sender, object parameter)
    {
        // The parameter must be a CandyCombin; other types fail the cast.
        candyCombin = (CandyCombin) parameter;
        Debug.Log("Additived Materials .. :" + candyCombin.Fruits + "," + candyCombin.Nut + "," + candyCombin.Chemical);
        
        //=============================显示材料图标
        _rawMatsSweetImg.sprite = CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Sweet,candyCombin.Magma.Sweet);
        _rawMatsDairyImg.sprite = CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Dairy,candyCombin.Magma.Dairy);
        _rawMatsColloidImg.sprite = CommonSingleton<RawMaterialsFactory>.GetInstance().GetIcon(CandyMaterialsType.Colloid,candyCombin.Magma.Colloid);
        _additiveFruitsImg.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Fruits,candyCombin.Fruits);
        _additiveNutImg.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Nut,candyCombin.Nut);
        _additiveChemicalImg.sprite = CommonSingleton<AdditiveFactory>.GetInstance().GetIcon(CandyMaterialsType.Chemical,candyCombin.Chemical);

        int sweetNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Magma.Sweet);
        int dairyNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Magma.Dairy);
        int colloidNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Magma.Colloid);
        int nutNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Nut);
        int fruitsNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Fruits);
        int chemicalNum = CommonSingleton<WarehouseFactory>.GetInstance().GetGoodsQuantity(candyCombin.Chemical);
        
        // Starting from the sweetener count, the loop keeps the smallest of the six quantities;
        // e.g. stocks 3, 7, 2, 9, 4, 5 give 2, so at most 10 candies.
        minProduceCandyNum = sweetNum;
        int[] nums = new[] { sweetNum, dairyNum, colloidNum, fruitsNum, nutNum,chemicalNum};
        for (int i = 0; i < nums.Length; i++)
        {
            if (minProduceCandyNum > nums[i])
            {
                minProduceCandyNum = nums[i];
            }
        }
        Debug.Log("minProduceCandyNum:"+minProduceCandyNum);
        // Each material unit yields five candies, matching the rounding in SliderChangeEvent.
        maxProduceCandyNum = minProduceCandyNum * 5; 
        
        //=============================显示糖果生产数量库存状态
        _ctrlCandyCountSlider.maxValue = maxProduceCandyNum;
        _ctrlCandyCountSlider.minValue = 1;
        // Default text, replaced by the time estimate only when a formula matches and the candy is
        // owned.
        _changeText.text = "当前配方组合未知";

        // A match selects the product path with the formula's candy and time; no match selects the
        // failure path.
        _hasFormula = CommonSingleton<FormulaFactory>.GetInstance().TryGetFormula(candyCombin, out _formula);
        if (_hasFormula)
        {

            _candyName = _formula.Candy;
            // Only owned candies show an estimate here, using whatever _produceTime the last
            // slider change left.
            if (CommonSingleton<GoodsFilterFactory>.GetInstance().GetCandyStatus(_formula.Candy) == CandyStatus.Ownership)
            {
                ProduceTime();
            }
          

            status = MachineStatus.CompleteStep3_Product;
            Debug.Log("存在于已有配方");
        }
        else
        {
            status = MachineStatus.CompleteStep3_Failure;
            Debug.Log("失败的很彻底");
        }
    }
    
    
    /// <summary>
    /// 当前生产状态
    /// </summary>
    /// <param name="value"></param>
    private void SliderChangeEvent(float value)
    {
        // Reassigning the same value does not fire onValueChanged again, so this does not recurse.
        _ctrlCandyCountSlider.value = value;

        _candyCountText.text = "x "+_ctrlCandyCountSlider.value.ToString("f0");
        // Rounds the candy count up to whole material units: 10 gives 2, and 12 gives 12/5+1 = 3.
        if (_ctrlCandyCountSlider.value%5==0)
        {
             _materialChangeCount = (int) value /5;
        }else
        {
            _materialChangeCount = (int) value /5+1;
        }
        _additiveFruitsNum.text = "x "+_materialChangeCount.ToString();
        _additiveNutNum.text = "x "+_materialChangeCount.ToString();
        _additiveChemicalNum.text = "x "+_materialChangeCount.ToString();
        _rawMatsSweetNum.text = "x "+_materialChangeCount.ToString();
        _rawMatsDairyNum.text = "x "+_materialChangeCount.ToString();
        _rawMatsColloidNum.text = "x "+_materialChangeCount.ToString();

        
        if (_hasFormula)
        {
            // Time scales linearly with count, e.g. 30 seconds per candy times 12 candies is 360
            // seconds.
            _produceTime=_formula.ProductTime*(int) _ctrlCandyCountSlider.value;
            if (CommonSingleton<GoodsFilterFactory>.GetInstance().GetCandyStatus(_formula.Candy) == CandyStatus.Ownership)
            {
                ProduceTime();
            }

        }
    }

    public void ProduceTime()
    {
        // TimeSpan prints as hh:mm:ss, so 360 seconds shows as 00:06:00; totals beyond a day gain
        // a day prefix.
        TimeSpan time = new TimeSpan(0,0,_produceTime);
        _changeText.text = "预计生产时间：\n" + time;
    }
}
