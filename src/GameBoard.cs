/*
 * Runs the in-game overlay: the pause panel and the game-over and level-complete popups, with the
 * star, score and coin saving behind them. One BoardStates value gates the buttons. It stays None
 * while a popup tween runs and becomes Gameover, Complete, Pause or Playing once the tween ends.
 * Popups finish with Time.timeScale at 0, and the button handlers set it back to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameBoard : MonoBehaviour {

	public static GameBoard Instance;

	public Sprite StarOn;
	public Sprite StarOff;
	BoardStates _state;
	
	public GameObject Pause;
	public GameObject Complete,Gameover, GameBoardObj;
	public GameObject New;
	public Text Score;
	public Text BestScore;
	public List<Image> Stars;
	
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		_state = BoardStates.Shop;
	}
	
	public BoardStates GetState () {
		return _state;
	}
	/// <summary>
	/// Lights the first numStar images and turns the rest off, so Stars needs three entries and
	/// numStar must be 0 to 3.
	/// </summary>
	void SetStar(int numStar)
	{
		for (int i=0; i<numStar; i++) {
			Stars[i].sprite=StarOn;
		}
		for (int i=numStar; i<3; i++) {
			Stars[i].sprite=StarOff;
		}
	}
	void HideStar()
	{
		for (int i=0; i<3; i++) {
			Stars[i].sprite=StarOff;
		}
	}
	
	public void ShowGameover () {
		GameController.Instance.JoyTick.GetComponent<ETCDPad> ().visible = false;
		AdMobAndroid.hideBanner (false);
		HideStar ();
		Reset ();
		Score.text = GameController.Instance.GetScore().ToString();
		Transform parent = Gameover.transform.parent;
		parent.gameObject.SetActive (true);
		Gameover.SetActive (true);
		parent.transform.localScale = Vector2.zero;
		_state = BoardStates.None;
		// The popup grows from zero to full size in 0.3 s. The state stays None meanwhile, so
		// pause presses are ignored, and only at the end is time frozen and the full-screen ad
		// shown.
		parent.transform.DOScale(new Vector3(1,1),0.3f).OnComplete (() => {
			_state = BoardStates.Gameover;
			Time.timeScale=0;
			Camera.main.GetComponent<ShowFullAds>().ShowFull();
		});
	}
	public void ShowLevelComplete()
	{
		GameController.Instance.JoyTick.GetComponent<ETCDPad> ().visible = false;

		List<int> listStarMap = PageLevelScript.ReadPlayerPrefsMap (GameController.Instance.Map);
		// Level 19 is the highest index here. Finishing it raises MaxMapPlayed to Map+1 unless it
		// is already higher; otherwise the next level's entry goes from -1 to 0 and any other
		// value is kept.
		if (GameController.Instance.Level >= 19) {
			print(PlayerPrefs.GetInt("MaxMapPlayed"));
			if(PlayerPrefs.GetInt("MaxMapPlayed")<=GameController.Instance.Map)
				PlayerPrefs.SetInt("MaxMapPlayed",GameController.Instance.Map+1);
		}
		else { if (listStarMap [GameController.Instance.Level + 1] == -1)
				listStarMap [GameController.Instance.Level + 1] = 0;
		}
		
		// Stars come from the score plus half of _time. For example, score 40 with _time 30 gives
		// 55, which with MinScore 50 and MaxScore 70 earns two stars. Saved one- and two-star
		// counts only ever rise.
		if (GameController.Instance.GetScore () + GameController.Instance._time / 2f < GameController.Instance.MinScore) {
			if (listStarMap [GameController.Instance.Level] < 1) {
				listStarMap [GameController.Instance.Level] = 1; 
			}
			
			
			SetStar (1);
		} else if (GameController.Instance.GetScore () + GameController.Instance._time / 2f < GameController.Instance.MaxScore) {
			if (listStarMap [GameController.Instance.Level] < 2) { 
				listStarMap [GameController.Instance.Level] = 2; 
			}
			
			SetStar (2);
		} else {
			listStarMap [GameController.Instance.Level] = 3;
			SetStar (3);
		}
		PageLevelScript.SavePlayerPrefsMap (GameController.Instance.Map, listStarMap);
		SoundController.Ins.PlaySoundEffect (6);
		Reset ();
		Score.text = GameController.Instance.GetScore ().ToString ();
		Transform parent = Gameover.transform.parent;
		parent.gameObject.SetActive (true);
		Complete.SetActive (true);
		parent.transform.localScale = Vector2.zero;
		_state = BoardStates.None;
		parent.transform.DOScale (new Vector3 (1, 1), 0.3f).OnComplete (() => {
			Camera.main.GetComponent<ShowFullAds>().ShowFull();
			_state = BoardStates.Complete;
			Time.timeScale=0;
		});
		// Coins are added at once, not after the tween, as half the score truncated, so a score of
		// 45 adds 22.
		PlayerPrefs.SetInt ("TotalCoin", PlayerPrefs.GetInt ("TotalCoin") + (int)(GameController.Instance.GetScore () / 2f));
	}
	public void Reset()
	{
		GameBoardObj.SetActive (true);
		Pause.SetActive (false);
		Complete.transform.parent.gameObject.SetActive (false);
		Complete.SetActive (false);
		Gameover.SetActive (false);
	}
	public void ButtonMenuClicked()
	{
		SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
		// timeScale is global and persists across scene loads, so it is restored before leaving a
		// frozen popup.
		Time.timeScale = 1;
		Application.LoadLevel("Level");
	}
	public void ButtonRePlayClicked()
	{
		SoundController.Ins.PlaySoundEffect (SoundEffect.ButtonClick);
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void ButtonNextClicked()
	{
		// Below level 19 the next level is saved as a string under Level and GamePlay1 loads;
		// otherwise the Level scene opens.
		if (GameController.Instance.Level < 19) {
			GameController.Instance.Level++;
			PlayerPrefs.SetString("Level",GameController.Instance.Level.ToString());
			Application.LoadLevel("GamePlay1");
		}
		else
			Application.LoadLevel("Level");
		SoundController.Ins.PlaySoundEffect (SoundEffect.ButtonClick);
		Time.timeScale = 1;
	}	

	public void ButtonResumeClicked()
	{
		GameController.Instance.JoyTick.GetComponent<ETCDPad> ().visible = true;
		SoundController.Ins.PlaySoundEffect (SoundEffect.ButtonClick);
		Time.timeScale = 1;
		_state = BoardStates.None;
		Pause.transform.DOScale (Vector2.zero, 0.1f).SetEase (Ease.InCirc).OnComplete (() => {
			_state = BoardStates.Playing;
			GameBoardObj.SetActive (false);
			
		});

	}
	public void ButtonPauseClicked()
	{
		
		SoundController.Ins.PlaySoundEffect (SoundEffect.ButtonClick);
		// Both checks run in turn, but the first leaves the state at None, so one press either
		// opens or closes the panel, never both. Time stops only after the 0.1 s opening tween
		// ends.
		if (_state == BoardStates.Playing) {
			GameController.Instance.JoyTick.GetComponent<ETCDPad> ().visible = false;
			Camera.main.GetComponent<ShowFullAds>().ShowFull();
			_state = BoardStates.None;
			Reset ();
			Pause.SetActive (true);
			gameObject.SetActive (true);
			Pause.transform.localScale = Vector2.zero;
			Pause.transform.DOScale (new Vector3 (1, 1), 0.1f).SetEase (Ease.InCirc).OnComplete (() => {
				Time.timeScale = 0;
				_state = BoardStates.Pause;
				
			});
		}
		if (_state == BoardStates.Pause) {
			GameController.Instance.JoyTick.GetComponent<ETCDPad> ().visible = true;
			Time.timeScale = 1;
			_state = BoardStates.None;
			Pause.transform.DOScale (Vector2.zero, 0.1f).SetEase (Ease.InCirc).OnComplete (() => {
				_state = BoardStates.Playing;
				GameBoardObj.SetActive (false);
				
			});	
		}
	}
	
	public void SetState(BoardStates state)
	{
		_state = state;
	}
}
