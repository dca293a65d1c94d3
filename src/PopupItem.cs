/*
 * Shows one reward offer and adds its Point value to the saved TotalCoin when its button is
 * clicked. Init runs as a coroutine after the properties are set. It hides offers already in the
 * done list, picks a button sprite by Type, resumes any saved share cooldown and then loads the
 * Icon. Clicks on Type 2 or 3 add the offer to the done list, and clicks on Type 1 start
 * Countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupItem : MonoBehaviour
{

    private TimeSpan _timeSpan;

    public string ID { get; set; }
    public string Type { get; set; }
    public string Name { get; set; }
    public string Link { get; set; }
    public string Icon { get; set; }
    public string Description { get; set; }
    public string Point { get; set; }
    public string Time { get; set; }
    public Sprite Share;
    public Sprite Rate;
    public Sprite Install;
    /// <summary>
    /// Seconds left in the share cooldown; Init seeds it from Time and Countdown lowers it.
    /// </summary>
    private int _time;
    /// <summary>
    /// Gate for ButtonClick, false during a share cooldown or right after a click.
    /// </summary>
    private bool _canClick;
    public Image Img;
    public Text Content;
    public Text TimeView;
    public Text PointView;
    // Use this for initialization
    void Start()
    {
        transform.FindChild("Button").GetComponent<Button>().onClick.AddListener(ButtonClick);
    }
    /// <summary>
    /// Ticks once per second, so 3725 seconds left shows 1H2M5S. At zero it clears the saved share
    /// time, restores the full duration, allows clicks again and hides the timer.
    /// </summary>
    IEnumerator Countdown()
    {
        while (_time > 0)
        {
            _time--;
            _timeSpan = TimeSpan.FromSeconds(_time);
            TimeView.text = _timeSpan.Hours + "H" + _timeSpan.Minutes + "M" + _timeSpan.Seconds + "S";
            Debug.Log(_time);
            if (_time <= 0)
            {
                PlayerPrefs.DeleteKey("GameID=" + ID);
                _time = Convert.ToInt32(Time);
                _canClick = true;
                StopCoroutine("Countdown");
                Debug.Log("Countdown Complete!");
                TimeView.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(1f);
        }

    }
    public IEnumerator Init()
    {
        _canClick = true;
        TimeView.gameObject.SetActive(false);
        if (GetListId().Contains(ID))
        {
            gameObject.SetActive(false);
        }
        else
        {
            _time = Convert.ToInt32(Time);

            Content.text = Description;
            PointView.text = "+" + Point;
            transform.localScale = new Vector3(1, 1);
            if (Type == "2" || Type == "3")
            {
                transform.FindChild("Button").GetComponent<Image>().sprite = Rate;
            }
            else if (Type == "1")
            {
                transform.FindChild("Button").GetComponent<Image>().sprite = Share;
                // The saved value has the form ID;timestamp, as written by ButtonClick, so
                // Split(';')[1] is the click time.
                if (PlayerPrefs.GetString("GameID=" + ID) != string.Empty)
                {
                    print(PlayerPrefs.GetString("GameID=" + ID));
                    print(PlayerPrefs.GetString("GameID=" + ID).Split(';')[1]);
                    var time = Convert.ToDateTime(PlayerPrefs.GetString("GameID=" + ID).Split(';')[1]);
                    print("Time = " + time);
                    print("Second = " + (DateTime.Now - time).TotalSeconds);
                    // Example: with Time 3600 and a click 600 seconds ago, 3000 seconds are left
                    // to count down with clicks off. After more than 3600 seconds the entry is
                    // dropped instead.
                    if ((DateTime.Now - time).TotalSeconds > _time)
                    {
                        print(time);
                        _canClick = true;
                        PlayerPrefs.DeleteKey("GameID=" + ID);
                    }
                    else
                    {
                        print(time);
                        _time = _time - (int)(DateTime.Now - time).TotalSeconds;
                        TimeView.gameObject.SetActive(true);
                        _canClick = false;
                        StartCoroutine("Countdown", 1);
                    }
                    
                }
            }

            // Runs for every offer left visible; the sprite covers the whole texture with a
            // centered pivot.
            WWW www = new WWW(Icon);
            yield return www;
            Img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            Img.SetNativeSize();
        }
    }

    public void ButtonClick()
    {
        if (_canClick)
        {
            _canClick = false;
            Application.OpenURL(Link);
            // Type 2 and 3 offers join the done list, so the next Init hides them for good.
            if (Type == "2" || Type == "3")
            {
                if (!GetListId().Contains(ID))
                {
                    List<string> list = GetListId();
                    list.Add(ID);
                    SetListId(list);
                    gameObject.SetActive(false);
                }
            }
            else if (Type == "1")
            {
                FacebookController.ShareLink(Link);
                StartCoroutine("Countdown", 1);
                TimeView.gameObject.SetActive(true);
                // Stores the click time that Init reads back to resume the cooldown after a
                // restart.
                PlayerPrefs.SetString("GameID=" + ID, ID + ";" + DateTime.Now);

            }
            Debug.Log("+ " + Point + " coin");
            // Points are added for any Type, as long as the click was allowed.
            PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + Convert.ToInt32(Point));
        }
    }
    /// <summary>
    /// An unset or empty listrated yields an empty list; otherwise each semicolon-separated piece
    /// becomes an entry.
    /// </summary>
    public List<string> GetListId()
    {
        List<string> result = new List<string>();
        string list = PlayerPrefs.GetString("listrated");
        if (list != string.Empty)
        {

            string[] array = list.Split(';');
            foreach (var item in array)
            {
                result.Add(item);
            }
        }
        return result;

    }
    public void SetListId(List<string> list)
    {
        string result = string.Empty;
        foreach (var item in list)
        {
            result = result + item + ";";
        }
        // Drops the trailing separator, so 5 and 9 give 5;9; an empty list stores an empty string.
        if (result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        PlayerPrefs.SetString("listrated", result);
    }
}
