/*
 * Lists every active production line from WrokLineFactory, using a pool of ProduLineUIElement rows
 * that grows but never shrinks. Each Open first resets every row, which hides it, then fills and
 * starts one row per line, so unused rows stay hidden. Cancelling a row goes through a
 * confirmation panel. Completion removes the line and moves the product into the warehouse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
 
 public class View_Workshop_InProduction : Base_View_PanelCover
 {
     [SerializeField] private SimpleButton _bg_Btn;

     [Header("UI")]
     [SerializeField] private RectTransform _uiElemList_Root;
     [SerializeField] private Panel_CancelTip _cancelTip_Panel;

     [Header("Prefab")]
     [SerializeField] private ProduLineUIElement _productLinePre;
 
     private List<ProduLineUIElement> _uiElemList;
 
     protected override void Awake()
     {
         base.Awake();
         _bg_Btn.onClick.AddListener(Close);
         _uiElemList = new List<ProduLineUIElement>();
     }
 
     public override void Open()
     {
         base.Open();
         foreach (ProduLineUIElement element in _uiElemList) element.Reset();
         List<ProductLineData> productLines = CommonSingleton<WrokLineFactory>.GetInstance().GetProductLines();
 
         // Adds only the missing rows; with 5 lines and 3 existing rows, 2 are instantiated.
         if (productLines.Count > _uiElemList.Count)
         {
             int count = productLines.Count - _uiElemList.Count;
             for (int i = 0; i < count; i++)
             {
                 ProduLineUIElement proElement = Instantiate<ProduLineUIElement>(_productLinePre, _uiElemList_Root);
                 _uiElemList.Add(proElement);
             }
         }

         for (int i = 0; i < productLines.Count; i++)
         {
             ProduLineUIElement uiElement = _uiElemList[i];
             ProductLineData data = productLines[i];

             uiElement.SetName(data.Result);
             uiElement.SetIcon(data.Icon);
             uiElement.SetQuantity(data.Quantity);
             uiElement.SetMaxTime(data.TotalTime);
             uiElement.SetOverTime(data.OverTime);
             // uiElement and data are declared inside the loop body, so each closure captures its
             // own row and line.
             uiElement.SetCancelClickEvent(() => {
                 _cancelTip_Panel.InvokeCancelTip(() => {
                     OnControlClick(uiElement, data.ID);
                 });
             });
             uiElement.SetCompleteEvent(() =>
             {
                 OnControlClick(uiElement, data.ID);
                 // After the line is removed, the finished quantity is added to the warehouse and
                 // the candy is marked as known.
                 CommonSingleton<WarehouseFactory>.GetInstance().AddGoods(data.Result, data.Quantity);
                 CommonSingleton<GoodsFilterFactory>.GetInstance().SetCandyStatus(data.Result, CandyStatus.Known);
             });
 
             uiElement.InvokeElement();
         }
     }
 
     /// <summary>
     /// Shared by cancel and completion: removes the line by ID, then resets the row so the pool
     /// can reuse it.
     /// </summary>
     private void OnControlClick(ProduLineUIElement element, string id)
     {
         CommonSingleton<WrokLineFactory>.GetInstance().RemoveProductLine(id);
         element.Reset();
     }
 }
