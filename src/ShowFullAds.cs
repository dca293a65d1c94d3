/*
 * Button handler that calls the static oPopup method of an Android Java class.
 */
using UnityEngine;

public class ShowFullAds : MonoBehaviour {
    bool ischeck ;

    public void ShowFull()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unityengine.zhanghaz.Rise");
        jc.CallStatic("oPopup");ischeck=false;
    }
    
    
}
