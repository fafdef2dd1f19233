/*
 * Sell screen whose Open opens View_SellGoods_BaseView after the base open. The back button's two
 * listeners run in the order added, closing that base view and then transferring to the main map.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
public class View_Main_SellGoods : Base_View_PanelCover
{
    protected override void Awake()
    {
        ViewController.RegisterAllViews(transform);
        back_Btn.onClick.AddListener(() =>
        {
            CloseView(ViewType.View_SellGoods_BaseView);
        });
        back_Btn.onClick.AddListener(() =>
        {
            TranserView(ViewType.View_MainMap);
        });
    }

    public override void Open()
    {
        base.Open();
        MOEUtility.ResetSibThanAtrribute(transform);
        OpenView(ViewType.View_SellGoods_BaseView);
    }
}
