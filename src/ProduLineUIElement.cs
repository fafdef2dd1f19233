/*
 * Shows one production line as a row with icon, quantity, name, a progress slider, a countdown and
 * a control button. The caller fills the fields, registers the cancel and complete actions, then
 * calls InvokeElement, which starts a coroutine that counts down once per second. When the count
 * reaches zero, the button switches from the cancel sprite to the fetch sprite and its listeners
 * are replaced by the complete action. Reset clears the actions, stops the coroutine and hides the
 * row so it can be reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Time = GaltaZa.MOEUtility.Time;
 public class ProduLineUIElement : MonoBehaviour 
 {
     [SerializeField] private Image _icon_Img;
     [SerializeField] private Text _number_Text;
     [SerializeField] private Text _name_Text;
     [SerializeField] private Slider _progress_Slider;
     [SerializeField] private Text _time_Text;
     [SerializeField] private Button _control_Btn;
     [SerializeField] private Sprite _cancel_Spr;
     [SerializeField] private Sprite _fetch_Spr;
 
     /// <summary>
     /// Seconds left, counted down by UpdateProductTime; GetResidueTime reads it.
     /// </summary>
     private int _residueTime;
     /// <summary>
     /// Kept so Reset can stop the same coroutine that InvokeElement started.
     /// </summary>
     private IEnumerator _updateTime;
     private UnityAction _completeAction;
 
     public void SetIcon(Sprite icon)
     {
         _icon_Img.sprite = icon;
     }
 
     public void SetName(string name)
     {
         _name_Text.text = name;
     }
 
     public void SetQuantity(int quantity)
     {
         _number_Text.text = "X" + quantity;
     }
 
     public void SetMaxTime(int time)
     {
         _progress_Slider.maxValue = time;
     }
 
     public void SetOverTime(DateTime overTime)
     {
         _residueTime = Time.GetTimeDifferSeconds(Time.NowTime, overTime);
         _time_Text.text = Time.GetTimeDifferFormat(_residueTime, "剩余时间： #h##m##s#");
         // Progress is elapsed time, so SetMaxTime must run first. For example, max 60 and 45
         // seconds left give a slider value of 15.
         _progress_Slider.value = _progress_Slider.maxValue - _residueTime;
     }
 
     public void SetCancelClickEvent(UnityAction call)
     {
         // Listeners accumulate; only Reset or completion removes them.
         _control_Btn.onClick.AddListener(call);
     }
 
     public void SetCompleteEvent(UnityAction call)
     {
         _completeAction = call;
     }
 
     public void InvokeElement()
     {
         _control_Btn.image.sprite = _cancel_Spr;
         _updateTime = UpdateProductTime();
         // The object is activated before StartCoroutine, since a coroutine can't be started on an
         // inactive GameObject.
         gameObject.SetActive(true);
         StartCoroutine(_updateTime);
     }
 
     public void Reset()
     {
         _completeAction = null;
         _control_Btn.onClick.RemoveAllListeners();
         StopCoroutine(_updateTime);
         gameObject.SetActive(false);
     }
 
     public int GetResidueTime()
     {
         return _residueTime;
     }
 
     private IEnumerator UpdateProductTime()
     {
         while (_residueTime > 0)
         {
             yield return new WaitForSeconds(1f);
             _residueTime--;
             // The slider and text only update once the remaining time is within maxValue. With
             // max 60 and 70 left, nothing changes for the first 10 ticks.
             if (_residueTime <= _progress_Slider.maxValue)
             {
                 _progress_Slider.value = _progress_Slider.maxValue - _residueTime;
                 _time_Text.text = Time.GetTimeDifferFormat(_residueTime, "剩余时间： #h##m##s#");
             }
         }
 
         Debug.Log("Complete production!");
         _time_Text.text = "完成啦！";
         _control_Btn.image.sprite = _fetch_Spr;
         // The cancel listener is dropped so the button now only runs the complete action.
         _control_Btn.onClick.RemoveAllListeners();
         _control_Btn.onClick.AddListener(_completeAction);
     }
 }
