using UnityEngine;

public class QcTime : MonoBehaviour {
	int dem;
	int timeQc;
	// Use this for initialization
	void Start () {
		dem = 0;
		// A negative setting, including the default -1, turns the timer off.
		timeQc = int.Parse(PlayerPrefs.GetString("popup_time", "-1"));
	}
	
	// Update is called once per frame
	void Update () {
		if(timeQc >= 0)
		{
			dem ++;
			// The timer counts frames, so at about 50 fps a value of 30 waits 1500 frames.
			if(dem >= timeQc * 50)
			{
				ManagerAds.ShowAdmobFull();
				dem = 0;
			}
		}
	}
}
