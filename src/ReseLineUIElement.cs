/*
 * Moves one research row through three states. SetNewElement shows the price and duration and
 * binds the start action, and SetStartElement then hides the price, starts a one-second countdown
 * and binds the speed-up action. SetRunningElement rebuilds a row that is already in progress from
 * its end time. The countdown, CompleteImmediately or SetCompleteElement switch the button to the
 * complete sprite. The countdown iterator, the remaining seconds and the stored handlers are
 * shared by these calls, and InitElement resets all of them on every setup.
 */
using GaltaZa;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ReseLineUIElement : MonoBehaviour
{
    [SerializeField]
    private Image _icon_Img;
    [SerializeField]
    private Text _name_Text, _time_Text;
    [SerializeField]
    private Button _research_Btn;
    [SerializeField]
    private Text _price_Text;
    [SerializeField]
    private Image _price_Img;
    [SerializeField]
    private Text _overview_Text;
    [SerializeField]
    private Sprite _research_Spr, _complete_Spr;

    /// <summary>
    /// Seconds left. UpdateResearchTime counts this down, and the time text is formatted from it.
    /// </summary>
    private int _residueTime;
    private UnityAction _speedUpHanler, _completeHandler;
    private IEnumerator _updateTime;
    public event UnityAction CompleteEvent;

    private void InitElement(string name, Sprite icon,string overview)
    {
        _research_Btn.image.sprite = _research_Spr;

        _residueTime = 0;

        _name_Text.text = name;
        _icon_Img.sprite = icon;
        _overview_Text.text = overview;


        _price_Text.gameObject.SetActive(false);
        _price_Img.gameObject.SetActive(false);

        _speedUpHanler = null;
        _completeHandler = null;
        // The view subscribes again after each setup, so handlers of an older setup are dropped.
        CompleteEvent = null;

        // A finished C# iterator cannot be restarted, so each setup builds a new one for
        // StartCoroutine to run.
        _updateTime = UpdateResearchTime();
    }

    public void SetNewElement(string name, Sprite icon, string overview, int time, int money, UnityAction start, UnityAction running, UnityAction complete)
    {
        InitElement(name, icon,overview);

        _price_Text.text = "X" + money;
        _price_Img.gameObject.SetActive(true);
        _price_Text.gameObject.SetActive(true);

        _residueTime = time;
        _time_Text.text = MOEUtility.Time.GetTimeDifferFormat( time, "所需时间： #h##m##s#");

        _speedUpHanler = running;

        _completeHandler = complete;

        _research_Btn.onClick.RemoveAllListeners();
        _research_Btn.onClick.AddListener(start);
    }

    /// <summary>
    /// 开始研究 隐藏价格 同时启动倒计时协程
    /// </summary>
    public void SetStartElement()
    {
        _price_Text.gameObject.SetActive(false);
        _price_Img.gameObject.SetActive(false);

        _time_Text.text = MOEUtility.Time.GetTimeDifferFormat( _residueTime,"剩余时间： #h##m##s#");

        // Needs SetNewElement to have run first, because the iterator and the speed-up handler
        // both come from that setup.
        StartCoroutine(_updateTime);
     
        _research_Btn.onClick.RemoveAllListeners();

        _research_Btn.onClick.AddListener(_speedUpHanler);
    }

    public void SetRunningElement(string name, Sprite icon, string overview, DateTime overTime, UnityAction running, UnityAction complete)
    {
        Debug.Log("Now is Running Status");

        InitElement(name, icon, overview);


        // The remaining time is the span from now to overTime, so a row rebuilt later resumes with
        // the correct count.
        _residueTime = MOEUtility.Time.GetTimeDifferSeconds(MOEUtility.Time.NowTime, overTime);
        _time_Text.text = MOEUtility.Time.GetTimeDifferFormat(_residueTime, "剩余时间： #h##m##s#");

        StartCoroutine(_updateTime);


        _research_Btn.onClick.RemoveAllListeners();
        _research_Btn.onClick.AddListener(running);

        _completeHandler = complete;
    }

    public void SetCompleteElement(string name, Sprite icon, string overview, UnityAction complete)
    {
        InitElement(name, icon, overview);

        CompleteResearch(complete);
    }


    public void CompleteImmediately()
    {
        StopCoroutine(_updateTime);
        _updateTime = null;

        CompleteResearch(_completeHandler);

    }


    private IEnumerator UpdateResearchTime()
    {
      
        // With 3 seconds left, the text shows 2, 1 and 0 one second apart, then the row completes.
        // A value of 0 or less skips the loop and completes at once.
        while (_residueTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            _residueTime--;
            _time_Text.text = MOEUtility.Time.GetTimeDifferFormat(_residueTime, "剩余时间： #h##m##s#");
        }


        // Reads the field at this point, so the handler stored by SetNewElement or
        // SetRunningElement is the one used.
        CompleteResearch(_completeHandler);

    }

    private void CompleteResearch(UnityAction complete)
    {
        Debug.Log("Complete research!");
        _time_Text.text = "Complete!";

        _research_Btn.image.sprite = _complete_Spr;
        _research_Btn.gameObject.SetActive(true);

        _research_Btn.onClick.RemoveAllListeners();
        // The complete action does not run here. It runs only when the player presses the button,
        // and then any CompleteEvent subscribers run after it.
        _research_Btn.onClick.AddListener(delegate
        {
            complete.Invoke();

            if (CompleteEvent != null) CompleteEvent.Invoke();

        });

        // Stops and drops the stored countdown, so a completed row has no timer left to tick.
        if (_updateTime != null)
        {
            StopCoroutine(_updateTime);
            _updateTime = null;
        }
    }
}
