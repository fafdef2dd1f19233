/*
 * Every frame copies the PlayerFactory red-envelope balance into the text, rounded to two
 * decimals, so the text follows any change without events.
 */
using UnityEngine;
using UnityEngine.UI;

public class HongBao : MonoBehaviour
{
    public Text text;
    float size;
    PlayerFactory _playerFactory;
    void Awake()
    {
        _playerFactory = GaltaZa.CommonSingleton<PlayerFactory>.GetInstance();
    }
    void Start()
    {
    }
    public void Update()
    {
        size = _playerFactory.GetHongBao();
        text.text = System.Math.Round(size, 2).ToString();
    }
}
