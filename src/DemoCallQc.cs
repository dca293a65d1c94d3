/*
 * Wires two UI buttons in Start to ManagerAds' static show methods, which both make the same Java
 * call.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoCallQc : MonoBehaviour {
    public Button BtnShowQcFull;
    public Button BtnShowQc;
    
	// Use this for initialization
	void Start () {
        BtnShowQcFull.onClick.AddListener(ShowAdmobFull);
        BtnShowQc.onClick.AddListener(ShowCBFull);
	}

    public void ShowAdmobFull()
    {
        ManagerAds.ShowAdmobFull();
    }
    public void ShowCBFull()
    {
        ManagerAds.ShowQcChartBoots();
    }
}
