/*
 * Main map view. Its Awake binds each map button to a target: side panels through the base class's
 * OpenPanel, other main views through TranserView, and the formula view through OpenView. It also
 * opens a user agreement window and a leaderboard window that are loaded from prefabs. The
 * acceleration panel opens from its own button and closes when the panel itself is clicked. Open
 * runs the base Open, then CloseAllPanel, then the sibling reset on this transform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GaltaZa;

public class View_MianMap : Base_View_PanelBeincluded
{
    [SerializeField]
    private Button factory_Btn, hongbao_Btn, DownHongbao_Btn, RunHongbao_Btn, Girl_Btn,zhuanpan_But,RealNameAuthentication_But;

    [SerializeField]
    private Button workshop_Btn, research_Btn, sellGoods_Btn;
    [SerializeField]
    private Button rawMaterialsShop_Btn, fruitsShop_Btn, nutShop_Btn, chemicalShop_Btn;
    [SerializeField]
    private Button _formula_Btn, ranking_Btn;
    [SerializeField]
    private GameObject factorySelect_Panel, hongbao_Panel, RunHongbao_Panel, ZhuanPan_Panel,DownHongBao_Panel,Girl_Panel,RealNameAuthentication_Panel;
    public Button Acceleration;
    public GameObject AccelerationPanel;
    public GameObject Set_UPObj;        //设置界面
    public Button Real_name_authentication_Btn;     //实名认证
    public Button Privacy_policyBtn;        //用户协议按钮
    public Button yszcBtn;     //隐私政策按钮

    public void OpenSet_UPInterface()
    {
        Set_UPObj.SetActive(true);
    }

    //----------------用户和隐私协议---------------
    public void OpenPrivacy_PolicyBtn()
    {
      
        // Loads the prefab from a Resources folder and parents the copy to the object named
        // "Canvas". Both yszcBtn and Privacy_policyBtn open this same window.
        GameObject uiPrefab = Resources.Load<GameObject>("Prefabs/UserAgreement_Panel");
        GameObject go = Instantiate(uiPrefab, GameObject.Find("Canvas").transform);
        // As the last sibling, the window draws above the canvas's other children.
        go.transform.SetAsLastSibling();
   

    }

    public void openRankingInterface()
    {
        GameObject uiPrefab = Resources.Load<GameObject>("Prefabs/UI_Leaderboard");
        // Each click creates a new leaderboard copy under this view.
        Instantiate(uiPrefab, transform);
    }

    protected override void Awake()
    {
        base.Awake();
        factory_Btn.onClick.AddListener(() => { OpenPanel(factorySelect_Panel); } );
        DownHongbao_Btn.onClick.AddListener(() => { OpenPanel(DownHongBao_Panel); });
        hongbao_Btn.onClick.AddListener(() => { OpenPanel(hongbao_Panel); });
        RunHongbao_Btn.onClick.AddListener(() => { OpenPanel(RunHongbao_Panel); });
        zhuanpan_But.onClick.AddListener(() => { OpenPanel(ZhuanPan_Panel); });
        Girl_Btn.onClick.AddListener(() => { OpenPanel(Girl_Panel); });
        // RealNameAuthentication_But opens the settings object. Real_name_authentication_Btn,
        // bound below, is the one that opens RealNameAuthentication_Panel.
        RealNameAuthentication_But.onClick.AddListener(OpenSet_UPInterface);
        yszcBtn.onClick.AddListener(OpenPrivacy_PolicyBtn);
        Privacy_policyBtn.onClick.AddListener(OpenPrivacy_PolicyBtn);
        ranking_Btn.onClick.AddListener(openRankingInterface);
        Real_name_authentication_Btn.onClick.AddListener(() => { OpenPanel(RealNameAuthentication_Panel); });
        workshop_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_Workshop); });
        research_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_Research); });
        sellGoods_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_SellGoods); });
        rawMaterialsShop_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_RawMaterials); });
        fruitsShop_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_FruitsShop); });
        nutShop_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_NutShop); });
        chemicalShop_Btn.onClick.AddListener(delegate () { TranserView(ViewType.View_Main_ChemicalShop); });
        _formula_Btn.onClick.AddListener(delegate () { OpenView(ViewType.View_Research_FormulaShow); });
        Acceleration.onClick.AddListener(()=> { AccelerationPanel.SetActive(true); });       
        // The panel needs its own Button component, so a click anywhere on it hides it.
        AccelerationPanel.GetComponent<Button>().onClick.AddListener(() => { AccelerationPanel.SetActive(false); });
    }

    public override void Open()
    {
        base.Open();
        CloseAllPanel();
        MOEUtility.ResetSibThanAtrribute(transform);
    }


}
