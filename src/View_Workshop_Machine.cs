/*
 * Hosts the production machine steps. Its child views are registered and kept as the step list.
 * Opening shows step 1 only when WrokLineFactory allows another product, otherwise a tip panel.
 * The back button and the step-3 product or failure notifications reset and close every step, and
 * the notifications also close this view. RegisterAllNotify subscribes the handlers.
 * RemoveAllNotify, itself registered for the workshop-remove notification, unsubscribes all three,
 * including itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GaltaZa;


 public class View_Workshop_Machine : Base_View_PanelCover, INotify
 {
     /// <summary>
     /// 流水线已满提示面板
     /// </summary>
     [SerializeField] private Panel_Tip _tip_Panel;

     private List<Base_View> _stepList;

     [SerializeField] public Button _formula_Btn;

     [SerializeField] private Button _formula_Btn2;
     protected override void Awake()
     {
         base.Awake();
         ViewController.RegisterAllViews(this.transform);
         _stepList = ViewController.GetAllViews(this.transform);
         back_Btn.onClick.AddListener(() =>
         {
             // Each step is reset before it is closed, so its selections are cleared while hidden.
             ResetAllStep();
         });
         _formula_Btn.onClick.AddListener(() =>
         {
             OpenView(ViewType.View_Research_FormulaShow);
         });
         _formula_Btn2.onClick.AddListener(() =>
         {
             OpenView(ViewType.View_Research_FormulaShow);
         });

     }

     public override void Open()
     {
         if (CommonSingleton<WrokLineFactory>.GetInstance().CanProduct())
         {
             base.Open();
             OpenView(ViewType.View_Workshop_MachineStep1);
         }
         else
         {
             // When production is not allowed, base.Open is skipped, so only the tip panel
             // appears.
             _tip_Panel.Open();
             Debug.Log("The product line full!");
         }
     }

     private void ResetAllStep()
     {
         Debug.Log("All View Reset and Close.");
         foreach (Base_View item in _stepList)
         {
             item.Reset();
             item.Close();
         }
     }
 
     private void ResponseCompleteStep3(object sender, object parameter)
     {
         ResetAllStep();
         Close();
     }
     public void RegisterAllNotify()
     {
         NotificationCenter.Dispatcher().Register(MachineStatus.CompleteStep3_Product, ResponseCompleteStep3);
         NotificationCenter.Dispatcher().Register(MachineStatus.CompleteStep3_Failure, ResponseCompleteStep3);
         NotificationCenter.Dispatcher().Register(ViewStatus.View_Workshop_Remove, RemoveAllNotify);
     }
     public void RemoveAllNotify(object sender, object parameter)
     {
         NotificationCenter.Dispatcher().Remove(MachineStatus.CompleteStep3_Product, ResponseCompleteStep3);
         NotificationCenter.Dispatcher().Remove(MachineStatus.CompleteStep3_Failure, ResponseCompleteStep3);
         NotificationCenter.Dispatcher().Remove(ViewStatus.View_Workshop_Remove, RemoveAllNotify);
     }
 }
