/*
 * Drives one row showing a name, a numeric value and a challenge button. Set_IntegralData must run
 * before Start, because Start compares the stored value with PlayerFactory's money, hides the
 * button for one literal name, and restores an earlier challenge from PlayerPrefs keyed by the
 * row's name. Challenge writes that entry, locks the button and spawns a copy of text_Victory that
 * a coroutine destroys after the clip length. Start and IsChallengeBtn do nothing when IsType is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class InformtionScript : MonoBehaviour
{
    public Text text_Name;
    public Text text_integral;
    private Image BgSprite;
    public Button Btn_Challenge;
    private float ThisGold;
    private string ThisName;
    public Text text_Victory;
    public bool IsType;
    public AnimationClip AnimLenth;
    public Image Sprites;

    void Start()
    {
        if (!IsType)
        {
            IsChallengeBtn(CommonSingleton<PlayerFactory>.GetInstance()._moneyCount);
            if (ThisName == "我")
            {
                Btn_Challenge.gameObject.SetActive(false);
            }
            else
            {
                // The PlayerPrefs key is the displayed name itself, so rows with the same name
                // share one saved state.
                if (PlayerPrefs.GetString(ThisName) == "已收购")
                {
                    Acquisition();
                }
                Btn_Challenge.onClick.AddListener(Challenge);
            }
        }
    }

    private void Acquisition()
    {
        Btn_Challenge.interactable = false;
        Btn_Challenge.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString(ThisName);
        Btn_Challenge.transform.GetChild(0).GetComponent<Text>().color=new Color(0,255,255,255);
    }

    public void Set_IntegralData(string playerName, string gold)
    {
        text_Name.text = playerName;
        text_integral.text = gold;
        // float.Parse uses the current culture and throws FormatException before ThisName is set.
        ThisGold = float.Parse(gold);
        ThisName = playerName;
    }

    public void IsChallengeBtn(float _Money)
    {
        if(IsType)
        {
            return;
        }
        // Disabled when the row's value is at or above the money passed in: 500 against 300
        // disables it, and 500 against 800 enables it.
        if (ThisGold >= _Money)
        {
            Btn_Challenge.interactable = false;
            Btn_Challenge.transform.GetChild(0).GetComponent<Text>().color = new Color32(118, 113, 113, 255);
        }
        else
        {
            Btn_Challenge.interactable = true;
        }
    }

    public void Challenge()
    {
        var AddText = UnityEngine.Object.Instantiate(text_Victory, text_Victory.transform.position, Quaternion.identity);
        // Reparents the copy to the transform four levels above this row, so that chain of
        // ancestors must exist.
        AddText.transform.SetParent(transform.parent.parent.parent.parent);
        AddText.gameObject.SetActive(true);
        StartCoroutine(VictoryText_Move(AddText.transform));
        PlayerPrefs.SetString(ThisName, "已收购");
        PlayerPrefs.Save();
        Acquisition();        
    }

    IEnumerator VictoryText_Move(Transform _movepos)
    {
        while (true)
        {
            if (_movepos != null)
            {
                yield return new WaitForSeconds(AnimLenth.length);
                UnityEngine.Object.Destroy(_movepos.gameObject);                
                // Destroy takes effect at the end of the frame. After this one-frame yield,
                // Unity's overloaded null check reports the object as null, so the loop leaves
                // through yield break.
                yield return 0;
            }
            else
            {
                yield break;
            }
        }
    }
}
