/*
 * Runs the home screen: it applies the stored sound setting at start, turns button clicks into
 * scene loads or Android calls, and calls Android to quit on Escape. The PlayerPrefs key Sound is
 * 0 for sound on and non-zero for muted, and muting pauses the AudioListener and swaps the icon
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePage : MonoBehaviour {

    public Sprite SoundOn;
    public Sprite SoundOff;
    public Image Sound;
	void Start () {
       if (PlayerPrefs.GetInt("Sound") !=0)
        {
            AudioListener.pause = true;
            Sound.sprite = SoundOff;
         }else
            {
                AudioListener.pause = false;
                Sound.sprite = SoundOn;
            }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is polled every frame and calls the same static oQuit method of an Android
            // Java class that the Quit button uses.
            AndroidJavaClass _class = new AndroidJavaClass("com.unityengine.zhanghaz.Rise");
            _class.CallStatic("oQuit");
        }
    }
    void OnApplicationQuit()
    {
        print("Quit");
        // Because Sound is reset to 0 here, a launch after a normal quit starts unmuted, whatever
        // the player chose.
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void ButtonPlayClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        Application.LoadLevel("Level");
    }

    public void ButtonMoreGameClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);

    }

    public void ButtonShareClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);

    }
    /// <summary>
    /// Toggles the stored flag and applies the sprite to the image passed in, not to the Sound
    /// field used in Start.
    /// </summary>
    public void ButtonSoundClicked(Image img)
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        if (PlayerPrefs.GetInt("Sound")==0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            img.sprite = SoundOff;
            AudioListener.pause = true;
        }else
        {
            PlayerPrefs.SetInt("Sound", 0);
            img.sprite = SoundOn;
            AudioListener.pause = false;
        }
    }

    public void ButtonQuitClicked()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        AndroidJavaClass _class = new AndroidJavaClass("com.unityengine.zhanghaz.Rise");
        _class.CallStatic("oQuit");
    }

    public void ButtonQuestClicked()
    {
        // The banner is hidden before Popup1 loads, and this button plays no click sound.
        AdMobAndroid.hideBanner(true);
        Application.LoadLevel("Popup1");
    }

    public void ButtonChristmasClick()
    {
        // Unlike ButtonPlayClicked, this stores ChristmasMode as 1 before loading Level and plays
        // no click sound.
        PlayerPrefs.SetInt("ChristmasMode",1);
        Application.LoadLevel("Level");
    }
}
