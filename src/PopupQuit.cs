/*
 * Drives a quit confirmation popup that is hidden at start and shown by ShowPopUp; No closes it
 * and Yes quits the application.
 */
using UnityEngine;

public class PopupQuit : MonoBehaviour
{
    public GameObject Popup;
    void Start()
    {
        Popup.SetActive(false);
    }

    public void ShowPopUp()
    {
        Popup.SetActive(true);
    }
    public void YesClick()
    {
        Application.Quit();
        
    }
    public void NoClick()
    {
        Popup.SetActive(false);
    }
    public void RateClick()
    {
        // Calls a static Java method through Unity's Android bridge, so it only works on Android.
        AndroidJavaClass cls = new AndroidJavaClass("com.unityengine.solrodor.Rise");
        cls.CallStatic("oTopApps");
    }
}
