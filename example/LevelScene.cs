// The engine's part: the Level scene, the map page with its carousel and the level page.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The five map cards are the map buttons and the carousel's cards; each level item's
    /// child 0 is its Number text. PageLevelScript names the level items "0" to "19".</summary>
    static void Level()
    {
        Camera camera = MainCamera();
        Sound();
        Transform canvas = Obj("Canvas").transform;

        PageLevelScript page = Obj<PageLevelScript>("PageLevelScript", canvas);
        page.MapPage = Obj("MapPage", canvas);
        page.LevelPage = Obj("LevelPage", canvas);
        page.LoadingPage = Obj("LoadingPage", canvas, false);
        page.StarOn = Art("StarOn");
        page.StarOff = Art("StarOff");
        page.DotOn = Art("DotOn");
        page.DotOff = Art("DotOff");
        page.LevelLock = Art("LevelLock");
        page.LevelOn2 = Art("LevelOn2");
        page.LevelOn = new List<Sprite>();
        page.LevelOff = new List<Sprite>();
        page.MapItems = new List<MapItem>();
        page.LevelsItem = new List<LevelItem>();
        page.DotsItem = new List<DotItem>();

        mapcontrol carousel = Obj<mapcontrol>("MapControl", page.MapPage.transform);
        carousel.LsMap = new List<GameObject>();
        carousel.LsMapPosition = new List<Vector3>();
        carousel.LsMapScale = new List<Vector3>();
        carousel.LsColor = new List<Color>();
        for (int i = 0; i < 5; i++)
        {
            int map = i;
            page.LevelOn.Add(Art("LevelOn" + (i + 1)));
            page.LevelOff.Add(Art("LevelOff" + (i + 1)));
            Button button = ButtonFor("Map" + (i + 1), page.MapPage.transform, () => page.MapLevelClick(map));
            MapItem item = button.gameObject.AddComponent<MapItem>();
            item.On = Art("Map" + (i + 1) + "On");
            item.Off = Art("Map" + (i + 1) + "Off");
            Picture("Open", item.transform, "MapOpen");
            page.MapItems.Add(item);

            // Slot i: the middle card is the largest and brightest.
            float shade = 1 - Mathf.Abs(i - 2) * 0.2f;
            item.transform.position = new Vector3((i - 2) * 3, 0);
            item.transform.localScale = Vector3.one * shade;
            item.GetComponent<Image>().color = new Color(shade, shade, shade);
            item.gameObject.AddComponent<State>().IndexState = i;
            carousel.LsMap.Add(item.gameObject);
        }

        PagedScroll scroll = Obj<PagedScroll>("ScrollRec", page.LevelPage.transform);
        scroll.Width = 2 * camera.orthographicSize * camera.aspect;
        page.ScrollRec = scroll.transform;
        for (int p = 0; p < 2; p++)
        {
            Transform levels = Obj("Page" + (p + 1), page.ScrollRec).transform;
            for (int i = 0; i < 10; i++)
            {
                LevelItem level = ButtonFor("Level" + (p * 10 + i + 1), levels, null).gameObject.AddComponent<LevelItem>();
                level.GetComponent<Button>().onClick.AddListener(() => page.LevelClicked(level.gameObject));
                Label("Number", level.transform);
                level.Stars = new List<Image>();
                for (int s = 1; s <= 3; s++) level.Stars.Add(Picture("Star" + s, level.transform, "StarOff"));
            }
            levels.position = new Vector3(p * scroll.Width, 0);
        }
        page.DotContain = Obj("DotContain", page.LevelPage.transform).transform;
        DotItem dot = Obj<DotItem>("Dot");
        dot.Img = dot.gameObject.AddComponent<Image>();
        dot.Img.sprite = page.DotOff;
        page.DotPrefab = Engine.Prefab(dot.gameObject);

        ButtonFor("Back", canvas, page.ButtonBackClick);
    }
}

/// <summary>The level page's paged horizontal scroll view, one child a page, each a screen wide: a
/// mouse press and release turns to the next page when the press x is greater than the release x,
/// else to the previous one, and lights that page's dot.</summary>
public class PagedScroll : MonoBehaviour
{
    public float Width;
    int page;
    float pressX;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) pressX = Input.mousePosition.x;
        if (!Input.GetMouseButtonUp(0)) return;
        int next = page + (pressX > Input.mousePosition.x ? 1 : -1);
        if (next < 0 || next >= transform.childCount) return;
        page = next;
        transform.position = new Vector3(-page * Width, 0);
        PageLevelScript.Instance.SetDot(page);
    }
}
