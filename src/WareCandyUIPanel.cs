/*
 * Detail panel for a warehouse candy: InitPanel shows the panel and fills in the name,
 * description, price, experience, sell speed and classification, and ResetPanel hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class WareCandyUIPanel : MonoBehaviour
{
    [Header("UI")]
    [SerializeField] private Image _bg_Img;
    [SerializeField] private Text _name_Text;
    [SerializeField] private Text _introduce_Text;
    [SerializeField] private Text _experience_Text;
    [SerializeField] private Text _price_Text;
    [SerializeField] private Text _sellSpeed_Text;
    [SerializeField] private Text _classify_Text;

    public void InitPanel(string name, string overview, int price, int experience, int sellSpeed,CandyType classify)
    {
        gameObject.SetActive(true);
        _name_Text.text = name;
        _introduce_Text.text = overview;
        _price_Text.text = price.ToString();
        _experience_Text.text = experience.ToString();
        _sellSpeed_Text.text = sellSpeed.ToString();
        // The enum goes through TranslateFactory rather than ToString, so the label shows its
        // translated display name.
        _classify_Text.text = TranslateFactory.TranslateCandyType(classify);
    }

    public void ResetPanel()
    {
        gameObject.SetActive(false);
    }

}
