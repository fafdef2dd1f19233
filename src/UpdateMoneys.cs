/*
 * Fills an Image as a timer whose rate scales with the profit level. When it is full, it sets the
 * isGo animator flag on every object in go and starts over.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;


public class UpdateMoneys : MonoBehaviour
{
    public float Speed;
    int max;
    Image ima;
    int size;
    
    public Text itex;
    
    private PlayerFactory _playerFactory;
    public Transform spawn;
    public GameObject[] go;
    GameObject s;

    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }
    void Start()
    {
        max = 500;
        ima = this.GetComponent<Image>();
    }
    void Update()
    {
        itex.text = "lv." + _playerFactory.GetProfit();
        Speed += Time.deltaTime;
        // Fill is elapsed seconds divided by 500, times profit. At profit 5 it passes 0.99 after
        // about 99 seconds; at profit 0 it never fills.
        ima.fillAmount = (Speed / max) * _playerFactory.GetProfit();
        if (ima.fillAmount >= 0.99f)
        {
            for (int i = 0; i < go.Length; i++)
            {
                go[i].GetComponent<Animator>().SetBool("isGo", true);
            }
            size = Random.Range(20, 50);
            // Resetting the accumulator starts the next cycle from empty.
            Speed = 0;
        }
    }
    
}
