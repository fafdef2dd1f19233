/*
 * Runs a panel that turns silver into gold. A slider picks a quantity, and each frame Update keeps
 * the cost label, the quantity label and the slider maximum in step with the player's silver and
 * level. The go button spends the cost; on success it plays a spawned animation and credits gold
 * and the gold counter by the slider quantity, otherwise it shows NoMoneyplane.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class SDMoneyControl : MonoBehaviour
{
    public static GameObject thisObject = null;               //免费金币物体
    int MoneySize = 5;
    private PlayerFactory _playerFactory;
    Slider sli;
    public Text ZSize;
    public GameObject NoMoneyplane;
    public Text Length;
    GameObject so;

    public Button go;
    public GameObject ani;
    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
        thisObject = gameObject;
    }
    void Start()
    {
        go.onClick.AddListener(() =>
        AddMoneys()
        );
        sli = transform.GetChild(1).GetComponent<Slider>();
        // Hides the parent once set up, so the panel stays invisible until OnShow.
        transform.parent.gameObject.SetActive(false);
    }
    private void Update()
    {
        ZSize.text = "消耗银币：" + GetMoney();
        Length.text = "X" + (int)sli.value;
        // Caps the slider at what the silver can pay for: 600 silver at level 3 allows 600 / 30 =
        // 20.
        sli.maxValue = (_playerFactory.GetYinMoney() / (10 * _playerFactory.GetLevel()));
    }
    public int GetMoney()
    {
        // Cost is 10 per unit per level, so 4 units at level 3 cost 120. Update calls this every
        // frame, which keeps MoneySize current for AddMoneys.
        MoneySize = 10 * (int)sli.value * _playerFactory.GetLevel();
        return MoneySize;
    }
    public void AddMoneys()
    {
        if (_playerFactory.ReduceYinMoney(MoneySize) == true)
        {
            so = Instantiate(ani, ani.transform.position, Quaternion.identity);
            so.transform.parent = this.transform;
            so.GetComponent<Animator>().SetBool("isGo", true);
            _playerFactory.AddMoney((int)sli.value);
            _playerFactory.AddMoneyCount((int)sli.value);
        }
        else
        {
            NoMoneyplane.SetActive(true);

        }
        
    }
    public void OnShow()
    {
        this.transform.parent.gameObject.SetActive(true);
    }
}
