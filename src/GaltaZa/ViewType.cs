/*
 * Names the panels the UI can show, grouped by prefix: the part after View_ gives the parent
 * screen and then the panel, as in Workshop then MachineStep1.
 */
namespace GaltaZa
{
    public enum ViewType
    {
        View_Main,
        View_MainMap,
        View_Main_SellGoods,
        View_Main_Workshop,
        View_Main_RawMaterials,
        View_Main_FruitsShop,
        View_Main_NutShop,
        View_Main_ChemicalShop,
        View_Main_Research,
        View_Workshop_InProduction,
        View_Workshop_Machine,
        View_Workshop_MachineStep1,
        View_Workshop_MachineStep2,
        View_Workshop_MachineStep3,
        View_Workshop_FailureResult,
        View_Research_Select,
        View_Research_ResearchFormula,
        View_Research_EmpowerCandy,
        View_Research_UpgradePlant,
        View_RawMatShop_Option,
        View_RawMatShop_Goods,
        View_Attribute,
        View_FruitsShop_Option,
        View_FruitsShop_Goods,
        View_NutShop_Option,
        View_NutShop_Goods,
        View_ChemicalShop_Option,
        View_ChemicalShop_Goods,
        View_Workshop_WareHouse,
        View_Research_FormulaShow,
        View_SellGoods_BaseView,
        View_SellGoods_Sell,
        View_SellGoods_Rehandling,
        View_SellGoods_Preview,
        View_SellGoods_Account,
        /// <summary>
        /// Values carry no explicit numbers, so each takes its position from zero; inserting a name
        /// anywhere but the end shifts the number of every name after it.
        /// </summary>
        View_Main_Guide,
    }
}
