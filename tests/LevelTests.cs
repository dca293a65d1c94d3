/*
 * Check the Level scene's map cards, level pages, stars, locks, swipes and back keys through typed
 * input and the lines printed by show. The last test loads every level map directly. It runs each
 * read on a task with a timeout, then checks the wall ring and where the player starts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Level scene as the start program builds it, and the level maps the play scene loads.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Joining with NewLine makes Contains check that the lines appear one after another, in this
    /// order.
    /// </summary>
    static string Lines(params string[] lines) { return string.Join(Environment.NewLine, lines); }

    /// <summary>
    /// Strips the " (x.xx, y.yy)" positions that show prints, so the checks compare only names and
    /// sprites.
    /// </summary>
    string PrintedWithoutPositions { get { return Regex.Replace(Printed, @" \(-?\d+\.\d\d, -?\d+\.\d\d\)", ""); } }

    [Fact]
    public void MapsOpenUpToMaxMapPlayedAndShowTheirLevelsStarsAndLocks()
    {
        PlayerPrefs.SetInt("Version1", 1);
        PlayerPrefs.SetInt("MaxMapPlayed", 1);
        // Card MapN reads the key Map(N-1), so this list fills the Map2 card: level 1 has 2 stars,
        // level 2 is open with none, and the rest are locked.
        PlayerPrefs.SetString("Map1", "2,0,-1");
        Open("Level");
        // Map3 lies past MaxMapPlayed, so clicking it opens no level page and no level number is
        // printed.
        Type("click Map3", "show");
        Assert.Contains(Lines("Image Map2: Map2On", "Image Open: MapOpen", "Image Map3: Map3Off", "Image Map4: Map4Off"), PrintedWithoutPositions);
        Assert.DoesNotContain("Text Number", Printed);

        Type("click Map2", "show");
        Assert.Contains(Lines("Image 0: LevelOn2", "Text Number: 01", "Image Star1: StarOn", "Image Star2: StarOn", "Image Star3: StarOff",
            "Image 1: LevelOn2", "Text Number: 02", "Image Star1: StarOff", "Image Star2: StarOff", "Image Star3: StarOff",
            "Image 2: LevelOff2", "Image 3: LevelOff2"), PrintedWithoutPositions);
    }

    [Fact]
    public void AnOpenLevelSavesItAndLoadsThePlaySceneOnce()
    {
        Open("Level");
        // On a fresh map only level 0 is open, so clicking level 1 must not load a scene.
        Type("click Map1", "click 1");
        Assert.DoesNotContain("LoadLevel", Printed);

        Button level = GameObject.Find("0").GetComponent<Button>();
        // Two clicks before one Step must still give exactly one LoadLevel line.
        level.onClick.Invoke();
        level.onClick.Invoke();
        Engine.Step();
        Assert.Single(Printed.Split(Environment.NewLine), "LoadLevel GamePlay1");
        Assert.Equal("0", PlayerPrefs.GetString("Level"));
        Assert.Equal("GamePlay1", Engine.SceneName);
    }

    [Fact]
    public void BackAndEscapeGoFromLevelsToMapsToHome()
    {
        Open("Level");
        foreach (string back in new[] { "key Escape", "click Back" })
        {
            Type("click Map1", back);
            Assert.NotNull(GameObject.Find("Map1"));
            Assert.Null(GameObject.Find("LevelPage"));
        }
        Type("key Escape");
        Assert.Equal("Home", Engine.SceneName);
        Open("Level");
        Type("click Back");
        Assert.Equal("Home", Engine.SceneName);
    }

    [Fact]
    public void SwipesTurnTheLevelPagesWithinThePagesAndLightTheirDot()
    {
        Open("Level");
        // Two drags to the left go to the second page and stop there. Level 0 ends 17.78 to the
        // left, which is 2 × 5 × 1280/720, the screen's world width at the stub's default camera
        // and screen size.
        Type("click Map1", "swipe 900 300", "swipe 900 300", "show");
        Assert.Contains("Image 0: LevelOn1 (-17.78, 0.00)", Printed);
        Assert.Contains("Image 10: LevelOff1 (0.00, 0.00)", Printed);
        Type("swipe 300 900", "swipe 300 900", "show");
        // There are two dots on each of two shows. After the left swipes the second page is lit;
        // after the right swipes the first page is.
        Assert.Equal(new[] { "DotOff", "DotOn", "DotOn", "DotOff" },
            Printed.Split(Environment.NewLine).Where(l => l.StartsWith("Image Dot")).Select(l => l.Split(' ')[2]));
    }

    [Fact]
    public void SwipesLeftAndRightShiftTheCardsOppositeWays()
    {
        Open("Level");
        Transform middle = GameObject.Find("Map3").transform;
        Type("swipe 900 300", "wait 0.5");
        // The 0.5 s wait lets the cards finish moving. Positions are compared to 3 decimal places.
        Assert.Equal(-3, middle.position.x, 3);
        Assert.Equal(6, GameObject.Find("Map1").transform.position.x, 3);
        Type("swipe 300 900", "wait 0.5");
        Assert.Equal(0, middle.position.x, 3);
    }

    [Fact]
    public void TheFirstStartResetsProgressOnce()
    {
        // On the first start, progress is reset, so Map3 stays locked and no level page opens. On
        // the second start the saved prefs are kept.
        for (int start = 1; start <= 2; start++)
        {
            PlayerPrefs.SetInt("MaxMapPlayed", 2);
            PlayerPrefs.SetString("Map2", "3");
            Open("Level");
            Type("click Map3");
            Assert.Equal(start == 2, GameObject.Find("LevelPage") != null);
        }
        Type("show");
        // The 3 stars saved under Map2 show on the Map3 card.
        Assert.Contains("Image Star3: StarOn", Printed);
    }

    /// <summary>A map that cannot be played never finishes InitMap, throws, or puts the player
    /// off a free cell or out of the wall ring.</summary>
    [Fact]
    public async Task EveryLevelMapLoadsWithItsConfigAndThePlayerOnAFreeCellBesideAnother()
    {
        // Loads all 100 maps (5 maps × 20 levels). Each read runs on a task, so a map that loops
        // forever fails after 5 s instead of hanging the run; awaiting it again rethrows any
        // exception. Border cells must have Id 2. The player's cell and at least one of its four
        // neighbours must have Id 1.
        for (int map = 0; map < 5; map++)
            for (int level = 0; level < 20; level++)
            {
                Open("GamePlay1");
                GameController game = GameController.Instance;
                game.Map = map;
                game.Level = level;
                string name = "Map" + (map + 1) + "Level" + (level + 1);
                Task read = Task.Run(() => ReadTiledMap.Read(game.Level, game.Map));
                Assert.True(await Task.WhenAny(read, Task.Delay(5000)) == read, name + " never finishes");
                await read;
                BlockScript[,] b = game.Blocks;
                for (int i = 0; i < game.NumRow; i++)
                    for (int j = 0; j < game.NumCol; j++)
                        if (i == 0 || j == 0 || i == game.NumRow - 1 || j == game.NumCol - 1) Assert.Equal(2, b[i, j].Id);
                int r = game.Player.Row, c = game.Player.Coll;
                Assert.Equal(1, b[r, c].Id);
                Assert.Contains(1, new[] { b[r - 1, c].Id, b[r + 1, c].Id, b[r, c - 1].Id, b[r, c + 1].Id });
            }
    }
}
