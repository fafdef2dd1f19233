/*
 * Research screen whose scientist and formula buttons open their views and whose back button goes
 * to the main map. Awake skips base.Awake, so back does not also close this view.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
public class View_Main_Research : Base_View_PanelCover
{
    #region UI组件
    [Header("Action")]
    [SerializeField]
    private Button _scientist_Btn;

    [SerializeField]
    private Button _formula_Btn;
    #endregion

    protected override void Awake()
    {
        ViewController.RegisterAllViews(transform);
        back_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_MainMap);
        });
        _scientist_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Research_Select);
        });
        _formula_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_Research_FormulaShow);
            // The ad's reward callback is empty, so watching it grants nothing; the formula view
            // opens before the ad is shown.
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => { });
        });
    }

    public override void Open()
    {
        base.Open();
        MOEUtility.ResetSibThanAtrribute(transform);
    }
}
