/*
 * Awake registers child views and wires back to the main map and boss to the chemical shop
 * options. It skips base.Awake, so back does not also close this view. Open then calls
 * MOEUtility.ResetSibThanAtrribute on the transform.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
public class View_Main_ChemicalShop : Base_View_PanelCover
{
    #region UI组件
    [SerializeField]
    private Button _boss_Btn;
    #endregion

    protected override void Awake()
    {
        ViewController.RegisterAllViews(transform);
        back_Btn.onClick.AddListener(() =>
           {
               TranserView(ViewType.View_MainMap);
           });
        _boss_Btn.onClick.AddListener(() =>
        {
            OpenView(ViewType.View_ChemicalShop_Option);
        });
    }

    public override void Open()
    {
        base.Open();
        MOEUtility.ResetSibThanAtrribute(transform);
    }
}
