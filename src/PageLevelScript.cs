/*
 * Runs the map and level select screens. Start restores each map's progress from PlayerPrefs into
 * _starsInfor, unlocks map buttons up to MaxMapPlayed, and builds one indicator dot per page of
 * level buttons. Choosing an unlocked map repaints the shared level buttons from that map's row
 * and swaps MapPage for LevelPage. Choosing an open level stores its index under "Level" and loads
 * the gameplay scene. Back and Escape step from levels to maps, then to the Home scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class LevelInfor
{
	public bool IsOpen;
	public int NumStar;
	public int Score;
}

public class PageLevelScript : MonoBehaviour
{
    public static PageLevelScript Instance;
	public GameObject LevelPage;
	public GameObject MapPage;
	public GameObject LoadingPage;
	public Sprite DotOn;
	public Sprite DotOff;
	public Transform DotContain;
	public GameObject DotPrefab;
	public List<List<LevelInfor>> LevelsInfor;
	public List<Sprite> LevelImgs;
	public List<LevelItem> LevelsItem;
	public List<DotItem> DotsItem;
	public Transform ScrollRec;
	/// <summary>
	/// One row per map and one entry per level: a star count for an opened level, or -1 for a
	/// locked one.
	/// </summary>
	private List<List<int>> _starsInfor;
	public List<MapItem> MapItems;
	public int _curMap;
    public Sprite StarOn;
    public Sprite StarOff;
	public Sprite LevelLock;
	public Sprite LevelOn2;
	public List<Sprite> LevelOn;
	public List<Sprite> LevelOff;
	/// <summary>
	/// Index of the dot currently lit; it starts at 0, matching the first dot that Init lights.
	/// </summary>
	private int _id;
    private int _totalCoin;
	int maxMapPlayed;
    public bool isClick;

    void Awake()
    {
        Instance = this;
        // Xoá data
         if (PlayerPrefs.GetInt("Version1", 0) == 0)
        {
            PlayerPrefs.SetInt("Version1", 1);
            PlayerPrefs.SetInt("MaxMapPlayed", 0);
            PlayerPrefs.DeleteKey("Map2");
            PlayerPrefs.DeleteKey("Map3");
            PlayerPrefs.DeleteKey("Map4");
         }    
    }

	// Use this for initialization
	void Start()
	{
        AdMobAndroid.hideBanner(false);
        if (PlayerPrefs.GetInt("Sound") != 0)
            AudioListener.pause = true;

		maxMapPlayed = PlayerPrefs.GetInt ("MaxMapPlayed");
		for (int i = 0; i < MapItems.Count; ++i)
		{
			// With maxMapPlayed 1, maps 0 and 1 open and the rest lock.
			if (maxMapPlayed >= i)
			MapItems[i].OpenMap();
			else MapItems [i].LockMap ();
		}
            
		// These default rows are replaced right below by stored rows; in each, level 0 starts open
		// with 0 stars and the rest start locked.
		_starsInfor = new List<List<int>> {
			new List<int>
			{
			 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
			},
			new List<int>
			{
				0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
			},
			new List<int>
			{
				0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
			},
			new List<int>
			{
				0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
			},
			new List<int>
			{
				0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
			},
		};
		_starsInfor [0] = ReadPlayerPrefsMap (0);
		_starsInfor [1] = ReadPlayerPrefsMap (1);
		_starsInfor [2] = ReadPlayerPrefsMap (2);
		_starsInfor [3] = ReadPlayerPrefsMap (3);
		_starsInfor [4] = ReadPlayerPrefsMap (4);
		Init();
		LevelPage.SetActive(false);
        // A set ChristmasMode flag is consumed once and jumps straight into map 3's levels, but
        // only if map 3 is already unlocked.
        if (PlayerPrefs.GetInt("ChristmasMode") == 1)
        {
            PlayerPrefs.SetInt("ChristmasMode", 0);
            MapLevelClick(3);
        }
	}
		
	/// <summary>
	/// Parses a comma list such as "0,3,-1" into a 20-entry list and overwrites only the leading
	/// entries, so here levels 0 and 1 become 0 and 3 and level 2 stays -1. A missing key stores
	/// and returns the default. More than 20 values or non-numeric text throws.
	/// </summary>
	public static List<int> ReadPlayerPrefsMap (int mapIndex)
	{
		List<int> result = new List<int> {
			0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,-1,-1
		};

		string levelsRaw = PlayerPrefs.GetString ("Map" + mapIndex);
		if (levelsRaw != string.Empty)
		{
			string[] levels = levelsRaw.Split (',');
			for (int i = 0; i < levels.Count (); ++i)
			{
				result [i] = Convert.ToInt32 (levels [i]);
			}
		} else
		{
			SavePlayerPrefsMap (mapIndex, result);
		}
		return result;
	}
		
	/// <summary>
	/// Joins the values as "0,3,-1" by appending a comma after each one and trimming the last;
	/// levels must be non-empty for the trim to work.
	/// </summary>
	public static void SavePlayerPrefsMap (int mapIndex, List<int> levels)
	{
		string levelRaw = string.Empty;
		for (int i = 0; i < levels.Count; ++i)
		{
			levelRaw += levels [i] + ",";
		}

		levelRaw = levelRaw.Substring (0, levelRaw.Length - 1);
		PlayerPrefs.SetString ("Map" + mapIndex, levelRaw);
	}
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (LevelPage.activeInHierarchy)
			{
				LevelPage.SetActive(false);
				MapPage.SetActive(true);
			} else if (MapPage.activeInHierarchy)
			{ 
				Application.LoadLevel("Home");
			}
		}
	}

	/// <summary>
	/// Walks each page under ScrollRec and spawns one dot per page. It names every level button
	/// with its zero-based overall index and labels it one-based, so the third button is named "2"
	/// and shows "03".
	/// </summary>
	private void Init()
	{
		int levelIndex = 0;
		foreach (Transform levelPage in ScrollRec)
		{
            GameObject dot = DotPrefab.Spawn(DotContain);
			dot.transform.localScale = new Vector3(1, 1);
            DotsItem.Add(dot.GetComponent<DotItem>());
            foreach (Transform level in levelPage)
            {
				LevelItem levelItem = level.GetComponent<LevelItem> ();
                levelItem.name = levelIndex.ToString();
                Text levelNumb = levelItem.transform.GetChild(0).GetComponent<Text>();
				levelNumb.text = (++levelIndex).ToString("00");

                LevelsItem.Add(levelItem);
            }
        }

        DotsItem[0].Img.sprite = DotOn;
    }

    public void UpdateLevels(int map)
    {
		for (int i = 0; i < LevelsItem.Count; ++i)
        {
			// The button position also indexes the map row, so LevelsItem must not hold more than
			// 20 buttons.
			if (_starsInfor[map][i] >= 0)
            {
				LevelsItem[i].SetStar(_starsInfor[map][i]);
				LevelsItem[i].GetComponent<Image>().sprite = LevelOn[map];
				LevelsItem[i].transform.FindChild("Number").gameObject.SetActive(true);
            }
            else
            {
                LevelsItem[i].GetComponent<Image>().sprite = LevelOff[map];
				LevelsItem[i].HideStars();
				LevelsItem[i].transform.FindChild("Number").gameObject.SetActive(false);
            }
        }
    }

    public void SetDot(int id)
    {
        if (_id != id)
        {
            DotsItem[_id].Img.sprite = DotOff;
            DotsItem[id].Img.sprite = DotOn;
            _id = id;
        }
    }

	public void MapLevelClick(int map)
	{
		SoundController.Ins.PlaySoundEffect (SoundEffect.ButtonClick);
		// A locked map only plays the click sound.
		if (maxMapPlayed >= map)
		{
			_curMap = map;
			UpdateLevels (map);
			MapPage.SetActive (false);
			// ShopController.PlayNow reads this back as the map.
			PlayerPrefs.SetInt ("Map", map);
			LevelPage.SetActive (true);
		}
	}

	public void LevelClicked(GameObject obj)
	{
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
		// The button name set in Init is the level index. isClick stays set, so repeated taps load
		// the scene only once.
		if (_starsInfor [_curMap][Convert.ToInt32(obj.name)] >= 0 && !isClick)
        {
            isClick = true;
            PlayerPrefs.SetString ("Level", obj.name);
			Application.LoadLevel ("GamePlay1");
        }
    }

    public void ButtonBackClick()
    {
        SoundController.Ins.PlaySoundEffect(SoundEffect.ButtonClick);
		if (LevelPage.activeInHierarchy)
		{
			LevelPage.SetActive (false);
			MapPage.SetActive (true);
		} else if (MapPage.activeInHierarchy)
		{ 
			Application.LoadLevel("Home");
		}
    }
}
