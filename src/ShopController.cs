/*
 * Holds the shop's upgrade levels and prices as a singleton and starts a round from the shop
 * screen. PlayNow reads the chosen map and level from PlayerPrefs, loads that map, resets the
 * game, then applies the bought upgrades to GameController and refreshes its displays. The coin
 * total lives only in PlayerPrefs under "TotalCoin"; the methods here read, add to and display it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ShopController : MonoBehaviour
{
    public static ShopController Instance;
    /// <summary>
    /// Current upgrade levels, which PowerScript raises and lowers.
    /// </summary>
    public int BombSize;
    public int NumBomb;
    public int Speed;
    public int Time;

    public int BombSizePrice;
    public int SpeedPrice;
    public int TimePrice;
    public int NumBombPrice;

    public Text TotalScoreView;

    private void Awake()
    {
        Instance = this;
        // Shows the stored coin total as soon as the shop exists.
        UpdateTotalCoin();
    }
    public void PlayNow()
    {
        // Restores normal game speed before play resumes.
        UnityEngine.Time.timeScale = 1;

        GameController.Instance.GamePlay.SetActive(true);
        GameController.Instance.JoyTick.GetComponent<ETCDPad>().visible = true;

		GameController.Instance.Map = PlayerPrefs.GetInt ("Map");
		// "Level" holds the zero-based index that PageLevelScript.LevelClicked saved as a button
		// name.
		GameController.Instance.Level = Convert.ToInt32 (PlayerPrefs.GetString ("Level"));
		ReadTiledMap.Read (GameController.Instance.Level, GameController.Instance.Map);
        GameController.Instance.SetNewGame();
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
        GameController.Instance.NumSpeed = Speed;
        GameController.Instance.UpdateSpeed();
        // Applied after SetNewGame, so each bought Time level adds 15 to the fresh time; for
        // example, Time 2 adds 30.
        GameController.Instance.TimePlay += Time * 15;
        GameController.Instance.BombSize = BombSize;
        GameController.Instance.NumBomb = NumBomb;
        GameController.Instance.CurNumBomb = NumBomb;
        GameController.Instance.UpdateSpeed();
        GameController.Instance.UpdateBomSize();
        GameController.Instance.UpdateNumBomb();
        GameController.Instance.UpdateTime();
        GameController.Instance.UpdateNhinXuyen();
        GameController.Instance.UpdateDongBang();
        GameBoard.Instance.SetState(BoardStates.Playing);
        gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Sound") != 0)
            AudioListener.pause = true;

        // The integer Range returns 0 to 10, so a time_popup of 10 or more always shows the ad,
        // and 0 shows it one time in eleven.
        if (PlayerPrefs.GetInt("time_popup") >= UnityEngine.Random.Range(0, 11))
            Camera.main.GetComponent<ShowFullAds>().ShowFull();
        AdMobAndroid.hideBanner(true);
    }

    public void UpdateTotalCoin()
    {
        TotalScoreView.text = PlayerPrefs.GetInt("TotalCoin").ToString();
    }

    public int GetTotalCoin()
    {
        return PlayerPrefs.GetInt("TotalCoin");
    }

    public void AddToTotalCoin(int number)
    {
        // Read, add and write back; negative numbers spend coins.
        PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + number);
    }
}
