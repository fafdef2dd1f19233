/*
 * Cycles a Text through randomly built notification lines in two phases. While isStart is true,
 * the text is kept transparent (and, for games, the image too) while times counts unscaled
 * seconds. Once times passes ranTime, a new line is built and shown and isStart turns false. The
 * stop coroutine then waits a random interval, draws a new ranTime and sets isStart back to true.
 * The inspector-chosen type sets the message format and both phase lengths.
 */
using GaltaZa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateText : MonoBehaviour
{
    public enum Types 
    { 
        hongbao, 
        games,
    };
    Text tex;
    string info;
    /// <summary>
    /// One of these digits is placed after the leading 1 in the hongbao line.
    /// </summary>
    int[] shu ={8,7,5};
    float times;
    float s=255;
    public Image ima;
    public Types _type;
    bool isStart = true;
    /// <summary>
    /// Drawn once in Start as 1 or 2, since Random.Range with int bounds excludes the upper bound.
    /// Each games instance therefore keeps one message variant.
    /// </summary>
    int ran;
    int ranTime;
    Color c;
    private void Start()
    {
        if (ima != null)
        {
            // Saves the image's starting colour so it can be restored after being hidden with zero
            // alpha.
            c = ima.color;
        }
        ran = Random.Range(1, 3);
        switch (_type)
        {
            case Types.hongbao:
                {
                    int r = Random.Range(0, shu.Length);
                    info = "恭喜用户1" + shu[r] + Random.Range(1, 10) + "····提现" + Random.Range(100, 200) + "红包";
                    // The hidden phase lasts 3 or 4 seconds for hongbao and 10 to 19 for games.
                    ranTime = Random.Range(3, 5);
                    break;
                }
            case Types.games:
                {
                   
                    switch (ran)
                    {
                        case 1:
                            {
                                info = "玩家" + Random.Range(1, 10) + Random.Range(1, 10) + Random.Range(1, 10) + "....成功研发糖果";
                                break;
                            } 
                        case 2:
                            {
                                info = "玩家" + Random.Range(1, 10) + Random.Range(1, 10) + Random.Range(1, 10) + "....等级达到一百级";

                                break;
                            }
                     }
                    ranTime = Random.Range(10, 20);
                    break;
                }


        }
        tex = GetComponent<Text>();
        tex.text = info;
    }
    private void Update()
    {
        switch (_type)
        {
            case Types.hongbao:
                {
                    OnTypeHongBaoStart();

                }break;
            case Types.games:
                {
                    OnTypeGameStart();

                }break;
            
        }
    }

    public void OnTypeGameStart()
    {


        if (isStart == true)
        {
            {
                // Unscaled time keeps the cycle running even while timeScale is 0.
                times += Time.unscaledDeltaTime;
                if (ima != null)
                {
                    ima.color = new Color(ima.color.r, ima.color.g, ima.color.b, 0);

                }
                tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, 0);
                
                
                if (times > ranTime)
                {
                     s = 255;
                    
                        switch (ran)
                        {
                            case 1:
                                {
                                    info = "玩家" + Random.Range(1, 10) + Random.Range(1, 10) + Random.Range(1, 10) + "....成功研发糖果";
                                    break;
                                }
                            case 2:
                                {
                                    info = "玩家" + Random.Range(1, 10) + Random.Range(1, 10) + Random.Range(1, 10) + "....等级达到一百级";

                                    break;
                                }

                        }
                    
                    tex.text = info;
                    
                    // Makes the text visible by setting its alpha to s, and gives the image back
                    // its saved colour.
                    tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, s);
                    if (ima != null)
                    {
                        ima.color = c;
                    }
                    times = 0;   
                    // Clearing isStart stops the counting until stop sets it again, so only one
                    // stop coroutine runs at a time.
                    isStart = false;
                    StartCoroutine("stop");
                }

            }
        }
    }

    public void OnTypeHongBaoStart()
    {
        if (isStart == true)
        {
            {
                times += Time.unscaledDeltaTime;
                tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, 0);
                if (times > ranTime)
                {
                    s = 255;
                    int r = Random.Range(0, shu.Length);
                    info = "恭喜用户1" + shu[r] + Random.Range(1, 10) + "····提现" + Random.Range(100, 200) + "红包";
                    tex.text = info;
                    tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, s);
                    isStart = false;
                    StartCoroutine("stop");
                    times = 0;
                }
            }
        }
    }


    /// <summary>
    /// The shown phase waits 2 or 3 seconds for hongbao and 5 to 7 for games. It then draws the
    /// next hidden-phase length before reopening the cycle.
    /// </summary>
    private IEnumerator stop()
    {
        switch (_type)
        {
            case Types.hongbao:
                { yield return new WaitForSeconds(Random.Range(2, 4));
                    ranTime = Random.Range(3, 5); }break;
            case Types.games:
                { 
                    yield return new WaitForSeconds(Random.Range(5, 8));
                    ranTime = Random.Range(10, 20);
                }break;
        }
        isStart = true;
        StopCoroutine("stop");
    }

    
}
