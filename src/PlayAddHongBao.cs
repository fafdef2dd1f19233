/*
 * Drives one animator from a timer. While the player factory's hongbao value is at least 60,
 * seconds accumulate; once they pass a threshold that grows with the square of the hongbao count,
 * the play flag is set. OnAnis clears both flags and restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using GaltaZa;
public class PlayAddHongBao : MonoBehaviour
{
    private static PlayAddHongBao m_instance;
    public static PlayAddHongBao instance { get { return m_instance; } }
    public Animator ani;
    public float times;
    int Min;
    PlayerFactory _playerFactory;
    
    // Use this for initialization
    void Awake()
    {
        m_instance = this;
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }
    // Use this for initialization
    void Start()
    {
        ani = this.GetComponent<Animator>();
    }

    void OnEnable()
    {
        if (times>Min)
        {
            ani.SetBool("isDown", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame; with a count of 2 the threshold is 2*2*10 = 40 seconds.
        Min = _playerFactory.GetHongBaoCount() * _playerFactory.GetHongBaoCount() * 10;
        if (_playerFactory.GetHongBao()>=60)
        {
            times = times + Time.deltaTime;
            if (times>Min)
            {
                ani.SetBool("isPlay", true);
            }
        }
    }


    public void OnAnis()
    {
        this.ani.enabled = true;
        this.ani.SetBool("isPlay", false);
        this.ani.SetBool("isDown", false);

        // Restarting the timer means the threshold must be passed again.
        times = 0;
    }

}
