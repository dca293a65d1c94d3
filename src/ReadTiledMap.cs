/*
 * Loads a level from a Tiled JSON export in Resources, passes it to GameController, and keeps a
 * table of per-level settings. Read fills LevelConfigs on first use and loads the map asset. It
 * turns the Background layer's flat tile array into a row-by-column grid for InitMap and turns the
 * Player layer's first object into a start cell. SetConfig builds one LevelConfig from each
 * semicolon-separated entry of a built-in string.
 */
using UnityEngine;
using System.Collections.Generic;
// su dung thu vien SimpleJSON de xlu file json cua tiled map
using SimpleJSON;

public class ReadTiledMap : MonoBehaviour
{
    //doc file tiled map
    static string _config;

    /// <summary>
    /// Static, so the parsed entries live for the whole run and are built only once; Read fills
    /// this list but never reads it.
    /// </summary>
    public static List<LevelConfig> LevelConfigs = new List<LevelConfig>();
    /// <summary>
    /// level and map are zero-based and both are incremented for the resource name, so Read(0, 0)
    /// loads Levels/Map1Level1 and Read(4, 1) loads Levels/Map2Level5.
    /// </summary>
    public static void Read(int level = 0,int map = 0)
    {
        // An empty list is the only sign that the table has not been built, so SetConfig runs
        // again only if the list is emptied.
        if (LevelConfigs.Count == 0)
        {
            SetConfig();
        }
		level++;
		map++;
        // The asset must exist as a TextAsset; otherwise the as-cast yields null and reading text
        // throws.
        TextAsset asset = Resources.Load("Levels/Map" + map + "Level" + level) as TextAsset;
        string V = asset.text;  // tra ve chuoi json
        //phan tich chuoi json
        JSONNode info = JSON.Parse(V);
       // nhan du lieu tu chuoi
        // boi vi tiled map luu duoi dang no luu hang bang 1 mang 1 chieu
        // hang dau tien sau khi dc doc se thanh hang dau tien;
        //hang 2 dc doc thanh hang thu 2 tiep den 3 4...
        // thong tin tu tiled map them vao bien map
        // bien _height tiled map bao nhieu hang
        int _height = info["height"].AsInt;
        // _width chua bao nhieu cot
        int _width = info["width"].AsInt;
        //doc theo layer
        JSONArray map_layers = info["layers"].AsArray;

        // Layers with other names are ignored, and layer order decides whether InitMap or
        // SetPlayerStartPos runs first. For the Player layer, the first object's y / 64 is passed
        // first and x / 64 second, using integer division, so a y of 200 gives 3.
        for (int i = 0; i < map_layers.Count; i++)
        {
            //tim layer cos ten laf 'Background'
            if (map_layers[i]["name"].Value == "Background")
            {
                //lay du lieu tu mang map_layer
                JSONArray datas = map_layers[i]["data"].AsArray;
                //tao 1 mang hai chiu luu cac o cung kich thuwowcs voi ban do
                int[,] cells = new int[_height, _width];
                // Tiled stores rows one after another, so cell (j, k) is entry j * width + k: with
                // width 10, row 2 column 3 reads entry 23.
                for (int j = 0; j < _height; j++)
                {
                    // Each entry is converted through its string value, so a non-numeric entry
                    // makes Convert.ToInt32 throw.
                    for (int k = 0; k < _width; k++)
                    {
                        // id cua vong (map co id ) chinh duoc cang vao bien cells
                        cells[j, k] = System.Convert.ToInt32((string)datas[j * _width + k]);
                    }
                }
                // khoi tao map
                GameController.Instance.InitMap(_height, _width, cells);
            }
            else if (map_layers[i]["name"].Value == "Player")
            {
                // lay du lieu tu player 
                GameController.Instance.SetPlayerStartPos(
                  map_layers[i]["objects"][0]["y"].AsInt / 64, map_layers[i]["objects"][0]["x"].AsInt / 64);

            }
        }
    }
    /// <summary>
    /// Each entry splits on '-' into three parts: the first becomes Gifts and the second Monsters,
    /// both kept as strings, and the third becomes Time as an int. For example, 0,0,2,3,2-0,1,2-240
    /// gives five gifts, three monsters and Time 240.
    /// </summary>
    private static void SetConfig()
    {
        // The 120 entries are appended in order, so the n-th entry becomes LevelConfigs[n - 1].
        _config = "0,0,2,3,2-0,1,2-240;";
        _config += "0,0,1,0,2,2,5-0,0,1,2-240;";
        _config += "0,0,1,1,2,2,3,5-0,1,1,2,2-240;";
        _config += "0,5,5,2,1,5-0,0,1,1,2,2,1-240;";
        _config += "0,1,2,2,0,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,3,4,5,5,5,5-0,0,1,1,2,2,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,3,2,4,5-0,0,1,1,2,2,2-240;";
        _config += "0,1,2,3,2,4,5-0,0,1,1,2,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2,2-240;";
        _config += "0,1,2,3,4,3,5-0,0,2,1,1,2,2,2-240;";
        _config += "0,1,2,3,4,3,5-0,0,0,1,1,2,2,2-240;";
        _config += "0,1,2,3,3,4,5-0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,0,0,2,2,2,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,1,1,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,2,5,5,2,3,4,5-0,0,1,1,2,2,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,3,4,5-0,0,0,0,1,1,2,2-240;";
        _config += "0,1,1,1,2,2,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,0,0,3,2,0,2,0,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,0,2,1,2,3,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,1,2,2,2,3,4,5-0,0,1,1,2,2,2,0,1-240;";
        _config += "0,0,0,2,2,1,2,3,4,5-0,0,1,1,2,2,0,1,1-240;";
        _config += "0,2,2,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,3,4,5,5,5,2,2-0,0,0,0,1,1,2,2-240;";
        _config += "0,0,1,2,1,2,3,4,5-0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2,2,1,1-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,2-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2,0-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,0,1,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,0,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,0,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,0,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2,0-240;";
        _config += "0,0,0,1,2,4,4,4,2,2,3,4,5-0,0,0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,0,0,2,2,2,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,1,1,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,2,5,5,2,3,4,5-0,0,1,1,2,2,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,3,4,5-0,0,0,0,1,1,2,2-240;";
        _config += "0,1,1,1,2,2,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,0,0,3,2,0,2,0,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,0,2,1,2,3,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,1,2,2,2,3,4,5-0,0,1,1,2,2,2,0,1-240;";
        _config += "0,0,0,2,2,1,2,3,4,5-0,0,1,1,2,2,0,1,1-240;";
        _config += "0,2,2,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,3,4,5,5,5,2,2-0,0,0,0,1,1,2,2-240;";
        _config += "0,0,1,2,1,2,3,4,5-0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2,2,1,1-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,2-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,0,1,2,3,4,5-0,0,1,1,2,2,1-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2,0-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,0,1,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,0,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,0,2,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,0,2-240;";
        _config += "0,1,2,2,3,4,5-0,0,1,1,2,2,0-240;";
        _config += "0,0,0,1,2,4,4,4,2,2,3,4,5-0,0,0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,0,0,2,2,2,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,1,1,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,2,5,5,2,3,4,5-0,0,1,1,2,2,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,2,2-240;";
        _config += "0,0,0,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,3,4,5-0,0,0,0,1,1,2,2-240;";
        _config += "0,1,1,1,2,2,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,2,2,0,0,3,2,0,2,0,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,0,2,1,2,3,4,5-0,0,1,1,1,1,1,2,2-240;";
        _config += "0,0,0,1,2,2,2,3,4,5-0,0,1,1,2,2,2,0,1-240;";
        _config += "0,0,0,2,2,1,2,3,4,5-0,0,1,1,2,2,0,1,1-240;";
        _config += "0,2,2,1,2,3,4,5-0,0,1,1,1,1,2,2-240;";
        _config += "0,1,2,3,4,5,5,5,2,2-0,0,0,0,1,1,2,2-240;";
        _config += "0,0,1,2,1,2,3,4,5-0,0,1,1,1,2,2,2-240;";
        _config += "0,1,2,3,4,5-0,0,1,1,2,2,2,1,1-240;";
        _config += "0,1,2,2,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300;";
        _config += "0,1,1,4,4,3,3,5,5-1,1,2,2,2,1,1,2,2,2-300;";
        _config += "3,3,0,1,1,2,2,3,3,5,5-0,0,1,1,2,2,1,1,1,2,2,2-300;";
        _config += "0,1,2,5,5,1,2,2,3,3,5,5-0,0,1,1,2,0,2,1,1,1,2,2,2-300;";
        // The last entry has no trailing ';'. One there would leave an empty final piece whose
        // Split('-') has a single element, so array[1] would throw.
        _config += "0,1,1,5,5,2,2,4,4,2,3,3,5,5-0,0,1,1,1,1,1,2,2,2-300";
        //session
        string[] sts = _config.Split(';');
        // Each piece needs at least three '-' parts; extra parts are ignored, fewer throw, and a
        // non-numeric third part makes Convert.ToInt32 throw.
        foreach (string st in sts)
        {
            string[] array = st.Split('-');
            LevelConfig config = new LevelConfig();
            // AddRange keeps order and duplicates, so repeated values such as 5,5,5 stay as
            // separate items.
            config.Gifts.AddRange(array[0].Split(','));
            config.Monsters.AddRange(array[1].Split(','));
            config.Time = System.Convert.ToInt32(array[2]);
            LevelConfigs.Add(config);
        }
    }
}

/// <summary>
/// Per-level settings filled by SetConfig: Time as an int, and Gifts and Monsters as strings in
/// entry order.
/// </summary>
public class LevelConfig
{
    public int Time;
    /// <summary>
    /// The lists are created with the object, so SetConfig can AddRange into them straight away.
    /// </summary>
    public List<string> Gifts = new List<string>();
    public List<string> Monsters = new List<string>();
}
