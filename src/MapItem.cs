/*
 * Switches a map button between open and locked: OpenMap shows the On sprite and the first child,
 * and LockMap shows Off and hides that child.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItem : MonoBehaviour
{

    public Sprite On;
    public Sprite Off;
    public void OpenMap()
    {
        GetComponent<Image>().sprite = On;
        transform.GetChild(0).gameObject.SetActive(true);
    }
    public void LockMap()
    {
        GetComponent<Image>().sprite = Off;
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
