/*
 * Singleton message box: Awake registers and hides it, and Show sets the text, fires animator
 * trigger 0 and reveals it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningScript : MonoBehaviour 
{
	public static WarningScript Instance;
	public Text View;
	// Use this for initialization
	void Awake () 
	{
		Instance = this;
		gameObject.SetActive(false);
	}


	public void Show(string content)
	{
		GetComponent<Animator>().SetTrigger(0);
		View.text = content;
		gameObject.SetActive (true);
	}

	public void Hide ()
	{
		gameObject.SetActive(false);
	}
}
