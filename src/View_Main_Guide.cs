/*
 * Step-through guide. Each Next click shows the next sprite, and the last page switches the button
 * to an end sprite. A click past the end either deletes the view or hides its parent and rewinds
 * to page one.
 */
using GaltaZa;
using UnityEngine;
using UnityEngine.UI;

public class View_Main_Guide : Base_View
{
    [SerializeField] private Image _guide_Img;
    [SerializeField] private Sprite[] _guideSprs;
    [SerializeField] private Button _next;
    [SerializeField] private Sprite _endSprite;
    [SerializeField] private Sprite _oneSprite;
    private PlayerFactory _playerFactory;

    private int _index;

    private void Awake()
    {
        Debug.LogError("22222222222222222");
        _guide_Img.sprite = _guideSprs[_index];
        _next.onClick.AddListener(OnNextClick);
        _playerFactory = CommonSingleton<PlayerFactory>.GetInstance();
    }

    private void OnNextClick()
    {
        _index++;
        if (_index < _guideSprs.Length)
        {
            _guide_Img.sprite = _guideSprs[_index];
            // With three sprites, clicks reach index 1 and then 2. On index 2 the end sprite is
            // shown, and when GetHongBao returns zero or less the three prefs are set to 1.
            if (_index == (_guideSprs.Length-1))
            {
                _next.image.sprite = _endSprite;
                if (_playerFactory.GetHongBao() <= 0)
                {
                    PlayerPrefs.SetInt("第一次",1);
                    PlayerPrefs.SetInt("Mf",1);
                    PlayerPrefs.SetInt("Off",1);
                    
                }
            }

        }
        else
        {
            // Both conditions must hold to delete. Otherwise the guide rewinds and can be played
            // again.
            if (PlayerPrefs.GetInt("第一次") == 1&&_playerFactory.GetHongBao()<=0)
            {
                Delete();
                return;
            }
            Debug.LogError("1111111");
            transform.parent.gameObject.SetActive(false);
            _index = 0;
            _guide_Img.sprite = _guideSprs[_index];
            _next.image.sprite = _oneSprite;
        }
    }
}
