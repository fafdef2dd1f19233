/*
 * Agreement panel that walks its own hierarchy once at Start, caching nodes by name and wiring
 * every Button it finds to one click handler. Btn1 to Btn3 show the Content child that matches a
 * cached Text node's name. YBtn, NBtn, ShowImg and Back hide the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UserAgreement_Panel : MonoBehaviour
{
    Text text1;
    Text text2;
    Text text3;

    Image ShowImg;
    Transform Content;
    delegate void ShowText(string str);
    ShowText showText;
    GameObject yes;
    GameObject no;

    public System.Action action= new System.Action(() => { });
	void Start()
    {
        showText = null;
        Init(gameObject.transform);
	}
    /// <summary>
    /// 遍历子物体
    /// </summary>
    public void Init(Transform tf)
    {


        GetNodeComponent(tf.name, tf.gameObject);


        Button btn = tf.GetComponent<Button>();

        if (btn != null)
        {
           // The lambda captures this node's button, so each click passes the GameObject that was
           // pressed.
           btn.onClick.AddListener(() => { OnButtonClick(btn.gameObject); });
        }

        for (int i = 0; i < tf.childCount; i++)
        {
            Init(tf.GetChild(i));
        }
    }
    private void SetActive(GameObject obj, bool onOff)
    {
        obj.SetActive(onOff);
    }
    /// <summary>
    /// Names not listed here fall through and leave every field unchanged.
    /// </summary>
    private void GetNodeComponent(string name, GameObject obj)
    {
        switch (name)
        {
            case "Text1":
                text1 = obj.GetComponent<Text>();
                break;
            case "Text2":
                text2 = obj.GetComponent<Text>();
                break;
            case "Text3":
                text3 = obj.GetComponent<Text>();
                break;

            case "ShowImg":
                ShowImg = obj.GetComponent<Image>();
                break;
            case "Content":
                Content = obj.transform;
                break;
            case "YBtn":
                yes = obj;
                break;
            case "NBtn":
                no = obj;
                break;

        }
    }
    private void OnButtonClick(GameObject obj)
    {
        string name = obj.name;

        switch (name)
        {

            case "Btn1":
                // text1 was cached from the node named Text1, so this shows the Content child
                // named Text1.
                TextPanel(text1.name);
                break;
            case "Btn2":
                TextPanel(text2.name);
                break;
            case "Btn3":
                TextPanel(text3.name);
                break;
            case "YBtn":
                gameObject.SetActive(false); 
                break;
            case "NBtn":
            case "ShowImg":
            case "Back":
                gameObject.SetActive(false);
                break;
        }
    }
    private void TextPanel(string str)
    {
        // Only the children whose name equals str stay active. If none match, every child is
        // hidden.
        for (int i = 0; i < Content.childCount; i++)
        {
            if (str == Content.GetChild(i).name)
            {
                Content.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Content.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
