/*
 * Pairs two toggle buttons over the PlayerStyle preference. On start, each button shows On or Off
 * depending on whether the stored value selects it. A click stores that button's choice and swaps
 * the two sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStyle : MonoBehaviour
{
    public Sprite OnSprite;
    public Sprite OffSprite;

    public Image OtherButton;
    public int Style;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ButtonStyleClick);
        // A stored 0, which is also what a missing key reads as, selects the Style 1 button; any
        // other value selects the other button.
        if (PlayerPrefs.GetInt("PlayerStyle") == 0)
        {
            if (Style == 1)
                GetComponent<Image>().sprite = OnSprite;
            else
                GetComponent<Image>().sprite = OffSprite;
        }
        else if (PlayerPrefs.GetInt("PlayerStyle") != 0)
        {
            if (Style == 1)
                GetComponent<Image>().sprite = OffSprite;
            else
                GetComponent<Image>().sprite = OnSprite;
        }
    }

    private void ButtonStyleClick()
    {
        if (Style == 1)
            PlayerPrefs.SetInt("PlayerStyle", 0);
        else
            PlayerPrefs.SetInt("PlayerStyle", 1);
        // The clicked button turns on and OtherButton turns off using this button's OffSprite, so
        // OtherButton should be its partner.
        GetComponent<Image>().sprite = OnSprite;
        OtherButton.sprite = OffSprite;
    }
}
