/*
 * Each frame shows the player's gold counter once it reaches a level-based target, and otherwise
 * how much is still missing.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class UpdateMoneyCount : MonoBehaviour
{
    Text tex;
    PlayerFactory _playerFactory;
    float s;
    private void Awake()
    {
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();


    }
    void Start()
    {
        tex = this.GetComponent<Text>();

    }
    void Update()
    {
        // The target is ten times the level cubed: level 2 gives 80, so a count of 50 shows a
        // shortfall of 30.
        s = _playerFactory.GetLevel() * _playerFactory.GetLevel() * _playerFactory.GetLevel() * 10;
        if (_playerFactory.GetMoneyCount() >= s)
        {
            tex.text = _playerFactory.GetMoneyCount().ToString();
        }
        else
        {
            tex.text = "还差" + (s - _playerFactory.GetMoneyCount()) + "金币";
        }

    }
}
