/*
 * Detail panel for a warehouse material: InitPanel activates it and fills in the name, price and
 * translated material type; ResetPanel only deactivates the GameObject and leaves the texts as
 * they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class WareMatsUIPanel : MonoBehaviour
{
    [Header("UI")]
    [SerializeField]
    private Image _bg_Img;
    [SerializeField]
    private Text _name_Text;
    [SerializeField]
    private Text _price_Text;
    [SerializeField]
    private Text _classify_Text;

    public void InitPanel(string name, int price, CandyMaterialsType classify)
    {
        gameObject.SetActive(true);
        _name_Text.text = name;
        _price_Text.text = price.ToString();
        _classify_Text.text = TranslateFactory.TranslatMatsType(classify);
    }

    public void ResetPanel()
    {
        gameObject.SetActive(false);
    }

}
