/*
 * Shows a bubble on its first child at intervals. It stays hidden for sizeTime seconds, becomes
 * visible until miao seconds, then is hidden again with a fresh random text or sprite, and the
 * timer restarts. typeName picks whether the bubble holds text ("文字") or an image ("图片").
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectShowUI : MonoBehaviour
{
    private string[] show = new string[]{ "想吃甜甜的糖果", "哪里有糖果", "想给朋友带\n好吃的", "真美味啊", "好饿。。。",
        "真香！。", "小镇越来越热闹了", "喜欢美味的糖果", "今天天气真不错 ", "好开心呀", "又是美好的一天",
        "生活在幸福的小镇", "粉色的天空真美", "欢迎更多新朋友来\n到小镇", "小镇里充满了糖果的芬香 ", "小镇里发生了很多有趣\n的故事",
        "小镇最近要举办盛典\n活动了 ", "迎来更多游客了", "想吃更多的糖果 ", " 我有点喜欢笨笨熊 ", "小镇越来越繁华了"};

    public Sprite[] spr;
    public string typeName;  //类型
    GameObject text;
    GameObject image;
    public float Times;
    public float sizeTime;
    public float miao;
    private void Start()
    {
        // Any other typeName leaves both children unset, and Update's switch then does nothing for
        // it.
        switch (typeName)
        {
            case "文字":
                text = transform.GetChild(0).gameObject;
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to Length - 1.
                text.transform.GetChild(0).GetComponent<Text>().text = show[Random.Range(0, show.Length)];
                break;
            case "图片":
                image = transform.GetChild(0).gameObject;
                image.transform.GetChild(0).GetComponent<Image>().sprite = spr[Random.Range(0, spr.Length)];
                break;
        }

        // Example: sizeTime 15 and miao 15 + 4 = 19, so the bubble is hidden for 0–15 s and shown
        // for 15–19 s. Both values are rolled only here, so every later cycle repeats the same
        // timing.
        sizeTime = Random.Range(12, 20);
        miao = sizeTime + Random.Range(3, 7);
    }

    private void Update()
    {
        Times += Time.deltaTime;
        if (Times > sizeTime)
        {
            switch (typeName)
            {
                case "文字":
                    text.gameObject.SetActive(true);
                    if (Times > miao)
                    {
                        text.transform.GetChild(0).GetComponent<Text>().text = show[Random.Range(0, show.Length)];
                        text.gameObject.SetActive(false);
                        // The replacement text was set while the bubble was hidden, so it appears
                        // in the next cycle.
                        Times = 0;
                    }
                    break;
                case "图片":
                    image.gameObject.SetActive(true);
                    if (Times > miao)
                    {
                        image.transform.GetChild(0).GetComponent<Image>().sprite = spr[Random.Range(0, spr.Length)];
                        image.gameObject.SetActive(false);
                        Times = 0;
                    }
                    break;

            }


        }
    }
}
