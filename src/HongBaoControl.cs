/*
 * Drives a two-panel reward display from the PlayerFactory balance. Child 1 shows while the
 * balance is below 60 and child 2 at 60 or above; this is rechecked every frame, and the balance
 * is shown rounded to two decimals. Start wires the panel buttons once, and the claim button adds
 * 66 to the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GaltaZa;
public class HongBaoControl : MonoBehaviour
{
    PlayerFactory _playerFactory;
    public Button.ButtonClickedEvent onClick;
    private void Awake()
    {
        // Cached in Awake so that Start and Update can read it.
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }
    // Start is called before the first frame update
    void Start()
    {

        if (_playerFactory.GetHongBao() < 60 && _playerFactory.GetHongBao() != 60)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        RunTimeButton();
    }

    // Update is called once per frame
    void Update()
    {
        if (_playerFactory.GetHongBao() < 60)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }

        // Expects child 2 to have a fifth child that carries a Text component.
        transform.GetChild(2).GetChild(4).GetComponent<Text>().text = System.Math.Round(_playerFactory.GetHongBao(), 2).ToString();

    }
    public void RunTimeButton()
    {
        transform.GetChild(2).GetChild(0).GetComponent<Button>().onClick.AddListener(delegate ()
        {

        });
        transform.GetChild(2).GetChild(1).GetComponent<Button>().onClick.AddListener(delegate ()
        {
            this.gameObject.SetActive(false);
        });
        transform.GetChild(1).GetChild(3).GetComponent<Button>().onClick.AddListener(delegate ()
        {
            oneHongBao();
        });
    }
    public void oneHongBao()
    {

        // Starting from a zero balance this gives 66, so the next Update switches the display to
        // child 2.
        _playerFactory.AddHongBao(66);
        Debug.Log(_playerFactory.GetHongBao());
    }
}
