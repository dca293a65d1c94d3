/*
 * Closing the popup hides the AdMob banner and loads the Home scene.
 */
using UnityEngine;

public class ButtonClosePopup : MonoBehaviour {

	public void ButtonCloseClick () {
		AdMobAndroid.hideBanner(false);
		Application.LoadLevel("Home");
	}
}
