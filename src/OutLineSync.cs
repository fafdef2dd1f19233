using UnityEngine;
using System;
public class OutLineSync : MonoBehaviour
{
    //存储离线时间
    private DateTime OutLineTime;

    PlayerFactory _PlayerFactory;
    private void Awake()
    {
        _PlayerFactory = GaltaZa.CommonSingleton<PlayerFactory>.GetInstance();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 离开游戏的时候存储时间
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        // Only on leaving, not on resume. Local device time, not the corrected clock the reward
        // uses, so the two can differ.
        if (isPause)
        {
            _PlayerFactory.AddOff_LineTime(System.DateTime.Now.ToBinary());

            print(_PlayerFactory.GetOff_LineTime());
        }
    }
}
