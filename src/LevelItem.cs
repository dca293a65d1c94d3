/*
 * Shows a level button's three stars: SetStar lights the first numStar with StarOn and the rest
 * with StarOff, both taken from the PageLevelScript singleton, while HideStars hides all three.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public List<Image> Stars;
    /// <summary>
    /// numStar should be 0 to 3, and Stars needs at least three entries or indexing throws.
    /// </summary>
    public void SetStar(int numStar)
    {
        for (int i = 0; i < numStar; ++i)
        {
            Stars[i].sprite = PageLevelScript.Instance.StarOn;
            Stars[i].gameObject.SetActive(true);
        }
        for (int i = numStar; i < 3; ++i)
        {
            Stars[i].sprite = PageLevelScript.Instance.StarOff;
            Stars[i].gameObject.SetActive(true);
        }
    }

    public void HideStars()
    {
        for (int i = 0; i < 3; ++i)
            Stars[i].gameObject.SetActive(false);
    }
}
