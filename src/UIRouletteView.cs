/*
 * Runs a prize wheel. StartRotate picks the outcome first with ShowRing and turns it into a target
 * angle with GetArea. It then starts Rotate, which spins the wheel to that angle, while IenumStart
 * lights one light at a time. When Rotate ends, ShowItem grants the prize through PlayerFactory,
 * the chase stops and ShakeLight starts. A spin comes either from a PlayerPrefs "Mf" value of 1,
 * which is then used up, or from a rewarded-ad callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;

public class UIRouletteView : UIBase
{
    private PlayerFactory _playerFactory;
    public GameObject Pan;
    public GameObject[] LightGam;
    public GameObject[] LightChild;
    public GameObject Effect;
    public Button BackButton1;
    public Button BackButton2;
    public Button StartButton;
    public Button donw;
    public Button Mf;
    public GameObject Item;
    public GameObject AwardDiamond;
    public GameObject AwardCoin;
    public GameObject AwardDog;
    public GameObject Firework;
    public GameObject NoMoneyText;
    public Text AwardText;
    private int Last;
    private float engle;
    private string AwardString;

    void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }

    void Start()
    {
        OnEnter();
    }

    public void OnEnter()
    {
        transform.SetAsLastSibling();
        Pan.transform.localRotation = Quaternion.identity;
       // Both arrays have ten fixed slots. Effect must have no more than ten children, each with a
       // child of its own, or the fill loop throws.
       LightGam = new GameObject[10];
       LightChild = new GameObject[10];
        for(int i = 0;i<Effect.transform.childCount;i++)
        {
            LightGam[i] = Effect.transform.GetChild(i).gameObject;
            LightChild[i] = LightGam[i].transform.GetChild(0).gameObject;
        }
        donw.onClick.AddListener(delegate () { OnDown(); });
        Mf.onClick.AddListener(delegate () { OnMf(); });
        
        // GetInt returns 0 for a missing key, so only a stored 1 counts as a free spin.
        if (PlayerPrefs.GetInt("Mf")!=1)
        {
            Mf.transform.GetChild(0).GetComponent<Text>().text = "看视频免费抽";
        }
        else
        {
            Mf.transform.GetChild(0).GetComponent<Text>().text = "免费";
        }
    }
    public void OnDown()
    {
        AdsManager.Instance.ShowAD(AdsType.RewardedAd, StartRotate);
    }
    public void OnMf()
    {
        if (PlayerPrefs.GetInt("Mf")==1)
        {
            StartRotate();
            PlayerPrefs.SetInt("Mf", 2);
            Mf.transform.GetChild(0).GetComponent<Text>().text = "看广告免费";
        }
        else
        {
            AdsManager.Instance.ShowAD(AdsType.RewardedAd,()=> {
                StartRotate();
            });  
        }
    }
    public void StartRotate()
    {
        // GetArea reads Last, so the outcome must be chosen before the angle.
        Last = ShowRing();
        GetArea();
        // Started by name so Rotate and CloseRewardResult can stop them with
        // StopCoroutine(string).
        StartCoroutine("Rotate");
        StartCoroutine("IenumStart");
    }
    private void GetArea()
    {
        switch(Last)
        {
            // Each outcome gets a 38-degree range centred in a 45-degree sector. Case 1 spans 71
            // to 109 around 90, leaving 3.5 degrees to each sector edge. Case 7 runs to 379, which
            // past 360 equals 341 to 19.
            case 1: engle = UnityEngine.Random.Range(71f, 109f); break;
            case 2: engle = UnityEngine.Random.Range(116f, 154f); break;
            case 3: engle = UnityEngine.Random.Range(161f, 199f); break;
            case 4: engle = UnityEngine.Random.Range(206f, 244f); break;
            case 5: engle = UnityEngine.Random.Range(251f, 289f); break;
            case 6: engle = UnityEngine.Random.Range(296f, 334f); break;
            case 7: engle = UnityEngine.Random.Range(341f, 379f); break;
            // Centred on 45, so with case 7 at 360 the eight centres cover the circle in 45-degree
            // steps.
            case 8: engle = UnityEngine.Random.Range(26f, 64f); break;
            default: engle = 0; break;
        }
        Debug.LogError(Last + "   " + engle);
    }
    IEnumerator InsufficentFund()
    {
        NoMoneyText.SetActive(true);
        yield return new WaitForSeconds(3f);
        NoMoneyText.SetActive(false);
    }
    IEnumerator Rotate()
    {
        // The spin starts from identity and turns 360*turns + engle in total, so it rests at engle
        // degrees about z, inside the chosen outcome's sector.
        Pan.transform.rotation = Quaternion.identity;
        int turns = UnityEngine.Random.Range(10,15);
        // The step shrinks by angle/249 each frame for 249 frames, so the total is about 360*turns +
        // engle. For turns=10 and engle=90, the first step is (3600+90)*2/250 = 29.52 degrees.
        float angle = (360 * turns + engle) * 2 / 250f;
        float flame = angle / 249f;
        while (true)
        {
            Pan.transform.Rotate(0, 0, angle);
            angle -= flame;
            // Each step yields one frame, so a spin lasts about 250 frames and its time depends on
            // frame rate. The test follows the decrement, and float rounding can add one tiny
            // extra step.
            if(angle<=0)
            {
                BackButton1.enabled = true;
                BackButton2.enabled = true;
                StartButton.enabled = true;
                ShowItem();
                // Stopping itself takes effect at the next yield, so the rest of this block still
                // runs.
                StopCoroutine("Rotate");
                StartCoroutine("ShakeLight");
                StopCoroutine("IenumStart");
            }
            yield return true;
        }
    }
    public void CloseRewardResult()
    {
        Item.SetActive(false);
        StopCoroutine("ShakeLight");
    }
    private void ShowItem()
    {
        Item.SetActive(true);
        AwardDog.SetActive(false);
        AwardDiamond.SetActive(false);
        AwardCoin.SetActive(false);
        // Cases 1 and 2 call AddMoney, cases 3, 5, 6 and 8 call AddYinMoney, and cases 4 and 7
        // grant nothing. The shown text matches the amount passed.
        switch (Last)
        {
            case 1:
                AwardDiamond.SetActive(true);
                AwardString = "10";
                AwardText.text = AwardString;
                _playerFactory.AddMoney(10);
                break;
            case 2:
                AwardDiamond.SetActive(true);
                AwardString = "500";
                AwardText.text = AwardString;
                _playerFactory.AddMoney(500);
                break;
            case 3:
                AwardCoin.SetActive(true);
                AwardString = "100";
                AwardText.text = AwardString;
                _playerFactory.AddYinMoney(100);
                break;
            case 4:
                AwardDog.SetActive(true);
                AwardString ="谢谢惠顾";
                AwardText.text = AwardString;                
                break;
            case 5:
                AwardCoin.SetActive(true);
                AwardString = "50";
                AwardText.text = AwardString;
                _playerFactory.AddYinMoney(50);
                break;
            case 6:
                AwardCoin.SetActive(true);
                AwardString = "1000";
                AwardText.text = AwardString;
                _playerFactory.AddYinMoney(1000);
                break;
            case 7:
                AwardDog.SetActive(true);
                AwardString = "谢谢惠顾";
                AwardText.text = AwardString;
                break;
            case 8:
                AwardCoin.SetActive(true);
                AwardString = "500";
                AwardText.text = AwardString;
                _playerFactory.AddYinMoney(500);
                break;
        }
    }
    IEnumerator ShakeLight()
    {
        // Lights go on, turn off after 0.2 s, come back on after 0.5 s, and then stay on.
        for(int i = 0;i<LightChild.Length;i++)
        {
            LightChild[i].gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < LightChild.Length; i++)
        {
            LightChild[i].gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < LightChild.Length; i++)
        {
            LightChild[i].gameObject.SetActive(true);
        }

    }
    IEnumerator IenumStart()
    {
        int index = 0;
        while(true)
        {                        
                // Lights one slot for 0.1 s, then moves on and wraps to 0 after the last; it runs
                // until Rotate stops it.
                LightChild[index].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                LightChild[index].gameObject.SetActive(false);            
            index++;
            if (index >= LightChild.Length)
                index = 0;
        }
    }
    private int ShowRing()
    {
        // Integer Random.Range excludes the maximum, so roll runs from 0 to 100000, which is
        // 100001 values. Outcome 8 gets 3 of them (0 to 2), 7 gets 1498, 6 gets 3499, 5 gets
        // 20000, 4 gets 35000, 3 gets 25000, 2 gets 10000 and 1 gets 5001. The boundary values
        // 1500 and 5000 fall to 7 and 5.
        double roll = UnityEngine.Random.Range(0, 100001);
        if (roll <= 2)
        {
            return 8;
        }
        else if (roll <= 1500 && roll > 2)
        {
            return 7;
        }
        else if (roll >1500 && roll < 5000)
        {
            return 6;
        }
        else if (roll >= 5000 && roll < 25000)
        {
            return 5;
        }
        else if (roll >= 25000 && roll < 60000)
        {
            return 4;
        }
        else if (roll >= 60000 && roll < 85000)
        {
            return 3;
        }
        else if (roll >= 85000 && roll <95000)
        {
            return 2;
        }
        else
            return 1;
    }
    public void NoShowThis()
    {
        // Deactivating the object also stops its running coroutines.
        this.gameObject.SetActive(false);
    }
}
