/*
 * Workshop screen that links to the machine, in-production, warehouse and formula views; both
 * formula buttons open the same view. Awake skips base.Awake, so back only transfers to the main
 * map. Delete sends View_Workshop_Remove through NotificationCenter before base.Delete runs.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
public class View_Main_Workshop : Base_View_PanelCover
{
    #region UI组件
    [Header("Action")]
    [SerializeField]
    private Button _machine_Btn;

    [SerializeField]
    private Button _inProduction_Btn;

    [SerializeField]
    private Button _wareHouse_Btn;

    [SerializeField]
    private Button _formula_Btn;

    [SerializeField]
    private Button _formula_Btn1;

    #endregion

    protected override void Awake()
    {
        ViewController.RegisterAllViews(transform);
        back_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_MainMap);
        });
        _machine_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Workshop_Machine);
            // The machine and in-production buttons each show a rewarded ad right after opening
            // their view, with an empty reward callback, so nothing is granted.
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => { });
        });
        _inProduction_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Workshop_InProduction);
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => { });
        });
        _wareHouse_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Workshop_WareHouse);
        });
        _formula_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Research_FormulaShow);
        });
        _formula_Btn1.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Research_FormulaShow);
        });
    }

    public override void Open()
    {
        base.Open();
        MOEUtility.ResetSibThanAtrribute(transform);
    }
    public override void Delete()
    {
        NotificationCenter.Dispatcher().Send(ViewStatus.View_Workshop_Remove, null, null);
        base.Delete();
    }
}
