/*
 * Drives the play scene through the shared harness. Each fact sets saved preferences, loads the
 * shop scene, and feeds scripted clicks, keys, joystick pushes and waits through Type. It then
 * checks the controller's grid, counters, HUD texts, scene name, time scale and saved progress.
 * Cells are addressed as Blocks[row, column] against the layout in the class summary, and each
 * joystick push is timed to stop against the bricks listed there. Game and Player read whichever
 * scene is loaded at the time, so they only mean something after Play or Open.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The play scene on the one layout all levels share: the player starts at row 1, column 1 in a
/// pocket of free cells (1,1) (1,2) (1,3) (2,1) (3,1), with bricks at (1,4) (2,3) (3,2) (4,1).
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Both properties read the singleton afresh on every call, so after a second Play in one fact
    /// they refer to the newly loaded controller and player.
    /// </summary>
    static GameController Game { get { return GameController.Instance; } }
    static PlayerScript Player { get { return GameController.Instance.Player; } }
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so reading such a label
    /// throws instead of returning text.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>Opens the play scene on the map and level the Level screen saves, shops, then PlayNow.</summary>
    static void Play(int map = 0, int level = 0, params string[] shop)
    {
        // Map is saved as an int and Level as a string. The shop clicks are typed before PlayNow,
        // so their purchases apply to the round that starts.
        PlayerPrefs.SetInt("Map", map);
        PlayerPrefs.SetString("Level", level.ToString());
        Open("GamePlay1");
        Type(shop);
        Type("click PlayNow");
    }

    /// <summary>
    /// KillMonster takes the monster's Collider2D, not the script.
    /// </summary>
    static void Kill(MonsterScript monster) { Game.KillMonster(monster.GetComponent<Collider2D>()); }

    [Fact]
    public void ShopSpendsAndRefundsCoinsWithWarnings()
    {
        // Six SpeedAdd clicks are more than the speed levels allow: Speed4 lights and the last
        // click shows Max value!, leaving too few coins for a bomb size step.
        PlayerPrefs.SetInt("TotalCoin", 300);
        Open("GamePlay1");
        Type(Enumerable.Repeat("click SpeedAdd", 6).ToArray());
        Assert.Equal("Max value!", Text("WarningText"));
        Assert.Equal("PowerOn", GameObject.Find("Speed4").GetComponent<Image>().sprite.name);
        Type("click BombSizeAdd");
        Assert.Equal("Not enough coin!", Text("WarningText"));
        // No bombs were bought, so removing one is refused at the minimum.
        Type("click NumBombSub");
        Assert.Equal("Min value!", Text("WarningText"));
        // Selling back one speed step refunds coins. The label and the saved TotalCoin both read
        // 100, and the Speed4 icon goes dark.
        Type("click SpeedSub");
        Assert.Equal("100", Text("TotalCoin"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoin"));
        Assert.Equal("PowerOff", GameObject.Find("Speed4").GetComponent<Image>().sprite.name);
        // The warning panel is gone within 1.6 s of the last warning.
        Type("wait 1.6");
        Assert.Null(GameObject.Find("Warning"));
    }

    [Fact]
    public void PlayNowLoadsTheSavedLevelWithTheShopPowers()
    {
        PlayerPrefs.SetInt("TotalCoin", 300);
        // One step each of bomb size, bomb count, speed and time is bought on map 1, level 2. The
        // HUD then starts with those powers and no monsters killed out of 8.
        Play(1, 2, "click BombSizeAdd", "click NumBombAdd", "click SpeedAdd", "click TimeAdd");
        Assert.Null(GameObject.Find("Shop"));
        Assert.Equal(new[] { "1", "04:14", "0", "1", "2", "2", "0/8" },
            new[] { "LifeView", "TimeView", "ScoreView", "SpeedView", "BombSizeView", "NumBombView", "NumMonsterView" }.Select(Text));
        var active = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
        // Only active objects are counted, so inactive gifts or monsters in the scene do not
        // change the totals.
        Assert.Equal(12, active.Count(g => g.tag == "Gift"));
        Assert.Equal(8, active.Count(g => g.tag == "Monster"));
        Assert.Null(GameObject.Find("Finish"));
        // Exactly one block carries gift id 100.
        Assert.Single(Game.Blocks.Cast<BlockScript>(), b => b.IdGift == 100);
        // Map index 1 selects the Map2 sprite set, so map indices count from zero while sprite
        // names count from one.
        Assert.Equal("Map2Da", Game.Blocks[0, 0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Game.Blocks[1, 1].transform.position, Player.transform.position);
    }

    [Fact]
    public void JoystickAndArrowKeysMoveOnTheGridAndTheCameraFollows()
    {
        Play();
        // Arrow keys are ignored unless UNITY_PLATFORM is WindowsPlayer, so the player stays in
        // column 1. A one-second push right then stops at column 3, against the brick at (1,4).
        Type("key RightArrow 1");
        Assert.Equal(1, Player.Coll);
        Type("joy 1 0 1");
        Assert.Equal(3, Player.Coll);
        // The variable is cleared in finally so later facts run without keyboard movement even if
        // this move throws.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsPlayer");
        try { Type("key LeftArrow 1"); }
        finally { Environment.SetEnvironmentVariable("UNITY_PLATFORM", null); }
        Assert.Equal(1, Player.Coll);
        // Pushing down from (1,1) stops at (3,1), above the brick at (4,1). The camera follows the
        // player's height, ending below where it started.
        float top = Camera.main.transform.position.y;
        Type("joy 0 -1 1");
        Assert.Equal(Game.Blocks[3, 1].transform.position, Player.transform.position);
        Assert.Equal(Player.transform.position.y, Camera.main.transform.position.y);
        Assert.True(Camera.main.transform.position.y < top);
    }

    [Fact]
    public void ABombCountsDownThenBreaksTheBlocksBesideIt()
    {
        Play();
        // The bomb goes down at (1,3) and the player walks back to (1,1). It is still armed 2.6 s
        // after the drop and gone at 2.7 s, so the fuse ends between the two.
        Type("joy 1 0 1", "key Space", "joy -1 0 1", "wait 1.6");
        Assert.True(Game.Blocks[1, 3].IsBom);
        Type("wait 0.1", "show");
        Assert.False(Game.Blocks[1, 3].IsBom);
        Assert.Equal(Game.FreeId, Game.Blocks[1, 4].Id);
        Assert.Equal(Game.FreeId, Game.Blocks[2, 3].Id);
        // Breaking the two bricks at (1,4) and (2,3) gives +5 each, hence 10.
        Assert.Equal("10", Text("ScoreView"));
        Assert.Contains("TextMesh Points: +5", Printed);
        Assert.Contains("Sound blast", Printed);
        // A kill 1.1 s later shows a Points popup at full opacity.
        Type("wait 1.1");
        Kill(Game._listMonster[0]);
        Assert.Equal(1f, GameObject.Find("Points").GetComponent<TextMesh>().color.a);
    }

    [Fact]
    public void MonstersWanderByTypeAndDieInABlast()
    {
        Play();
        bool crossedBricks = false;
        // Forty 0.1 s steps cover 4 s. Monster2 must step onto a brick cell at least once, while
        // every other monster stays on free cells throughout.
        for (int i = 0; i < 40; i++)
        {
            Type("wait 0.1");
            foreach (MonsterScript m in Game._listMonster)
                if (m is Monster2) crossedBricks |= Game.Blocks[m.Row, m.Coll].Id == Game.BreakId;
                else Assert.Equal(Game.FreeId, Game.Blocks[m.Row, m.Coll].Id);
        }
        Assert.True(crossedBricks);
        // The bomb drops at (1,1) as the player retreats to (3,1). 2.5 s after the drop a monster
        // is put at (1,2), inside the blast arm. By 2.7 s it has been destroyed, which Unity's
        // overloaded == reports as null. With no brick in reach, the 20 points come from the kill.
        Type("key Space", "joy 0 -1 1", "wait 1.5");
        Game.SetMonsterStartPos(1, 2, 0);
        MonsterScript victim = Game._listMonster.Last();
        Type("wait 0.2");
        Assert.True(victim == null);
        Assert.Equal("1/3", Text("NumMonsterView"));
        Assert.Equal("20", Text("ScoreView"));
        Assert.True(Vector2.Distance(GameObject.Find("MonsterDie(Clone)").transform.position, Game.Blocks[1, 2].transform.position) < 0.2f);
    }

    [Fact]
    public void ABlastRevealsAGiftThatThePlayerCollectsAndALaterBlastBurnsOne()
    {
        Play(1);
        // Bombing from (3,1) and retreating up breaks the brick at (3,2). Its brick sprite child
        // is switched off and the time gift underneath shows.
        Type("joy 0 -1 1", "key Space", "joy 0 1 1", "wait 3");
        GameObject time = Game.Blocks[3, 2].Gift.gameObject;
        Assert.False(Game.Blocks[3, 2].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(time.activeInHierarchy);
        float left = Game.TimePlay;
        // Walking down and then right picks the gift up, adding more than 13 s to the clock.
        Type("joy 0 -1 0.6", "joy 1 0 1");
        Assert.False(time.activeInHierarchy);
        Assert.True(Game.TimePlay > left + 13);
        // A bomb at (3,2) opens (3,3) and reveals a bomb gift. A later bomb placed beside it burns
        // the gift before it is collected, so the bomb count stays 1.
        Type("key Space", "joy -1 0 1", "joy 0 1 1", "wait 3");
        GameObject bomb = Game.Blocks[3, 3].Gift.gameObject;
        Assert.True(bomb.activeInHierarchy);
        Type("joy 0 -1 0.6", "joy 1 0 0.32", "key Space", "joy -1 0 1", "joy 0 1 1", "wait 3");
        Assert.False(bomb.activeInHierarchy);
        Assert.Equal("1", Text("NumBombView"));
    }

    [Fact]
    public void AMonsterTakesALifeAfterTheShieldAndABlastTakesTheLast()
    {
        Play();
        // The start-of-round Protect shield absorbs the first hit, so life stays 2.
        Game.Life = 2;
        Game.SetMonsterStartPos(1, 1, 0);
        Type("wait 0.1");
        Assert.Equal(2, Game.Life);
        Kill(Game._listMonster.Last());
        // After 5 s the shield is gone. The next hit costs a life and brings Protect back.
        Type("wait 5");
        Assert.Null(GameObject.Find("Protect"));
        Game.SetMonsterStartPos(1, 1, 0);
        Type("wait 0.1");
        Assert.Equal("1", Text("LifeView"));
        Assert.NotNull(GameObject.Find("Protect"));
        Kill(Game._listMonster.Last());
        // Once that shield expires, the player stands on their own bomb. 4.2 s covers the fuse and
        // the death, leaving 0 lives, the game-over board and a time scale of 0.
        Type("wait 5", "key Space", "wait 4.2");
        Assert.Equal("0", Text("LifeView"));
        Assert.NotNull(GameObject.Find("Gameover"));
        Assert.Equal(BoardStates.Gameover, GameBoard.Instance.GetState());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void KillingEveryMonsterAndReachingTheExitWinsTheLevel()
    {
        PlayerPrefs.SetInt("TotalCoin", 10);
        Play(0, 1);
        var monsters = Game._listMonster.ToList();
        // Every monster but the first is killed at once. A bomb then opens the way to the exit,
        // but with one monster alive the Complete panel stays hidden.
        foreach (MonsterScript m in monsters.Skip(1)) Kill(m);
        Type("joy 0 -1 1", "key Space", "joy 0 1 1", "wait 3", "joy 0 -1 0.6", "joy 1 0 1", "wait 0.5");
        Assert.Null(GameObject.Find("Complete"));
        // The last monster dies while the player stands on the exit and the pause panel opens;
        // a pause pressed while the result panel scales in is ignored.
        Type("click Pause");
        Kill(monsters[0]);
        Type("wait 0.2", "click Resume", "wait 1", "click Pause", "wait 0.5");
        Assert.NotNull(GameObject.Find("Complete"));
        // A score of 90 plus 10 starting coins gives 55 coins, as half the score is added. Map 0's
        // entries show level 1 at 2 stars, level 2 at 0, and the next entry at -1.
        Assert.Equal("90", Text("Score"));
        Assert.Equal(new[] { "StarOn", "StarOn", "StarOff" }, new[] { "Star1", "Star2", "Star3" }.Select(s => GameObject.Find(s).GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { 0, 2, 0, -1 }, PageLevelScript.ReadPlayerPrefsMap(0).Take(4));
        Assert.Equal(55, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void PauseAndResumeByButtonAndEscapeAndEscapeLeavesTheShop()
    {
        Play();
        // While paused, the clock text does not change over 2 s.
        Type("click Pause", "wait 0.2");
        Assert.Equal(BoardStates.Pause, GameBoard.Instance.GetState());
        string time = Text("TimeView");
        Type("wait 2");
        Assert.Equal(time, Text("TimeView"));
        Type("click Resume", "wait 0.2");
        Assert.Equal(BoardStates.Playing, GameBoard.Instance.GetState());
        // Resume removes the GameBoardObj board.
        Assert.Null(GameObject.Find("GameBoardObj"));
        // Escape opens the Pause panel at time scale 0, and a second Pause click returns to play.
        Type("key Escape", "wait 0.2");
        Assert.NotNull(GameObject.Find("Pause"));
        Assert.Equal(0, Time.timeScale);
        Type("click Pause", "wait 0.2");
        Assert.Equal(BoardStates.Playing, GameBoard.Instance.GetState());
        // In the shop scene, Escape leads back to the Level scene.
        Open("GamePlay1");
        Type("key Escape");
        Assert.Equal("Level", Engine.SceneName);
    }

    [Fact]
    public void ResultButtonsReplayGoToMenuOrOpenTheNextLevel()
    {
        // Next after level 18 loads level 19 at normal time scale. Next after level 19 returns to
        // the Level scene instead.
        Play(0, 18);
        Game.SetWin();
        Type("wait 1.5", "click Next");
        Assert.Equal("GamePlay1", Engine.SceneName);
        Assert.Equal("19", PlayerPrefs.GetString("Level"));
        Assert.Equal(1, Time.timeScale);
        Type("click PlayNow");
        Game.SetWin();
        Type("wait 1.5", "click Next");
        Assert.Equal("Level", Engine.SceneName);
        Play();
        // Running the clock to zero ends the round. Replay reloads the shop with PlayNow, and Menu
        // leads to the Level scene.
        Game.TimePlay = 0;
        Type("wait 0.5", "click Replay");
        Assert.Equal("GamePlay1", Engine.SceneName);
        Assert.NotNull(GameObject.Find("PlayNow"));
        Assert.Equal(1, Time.timeScale);
        Type("click PlayNow");
        Game.TimePlay = 0;
        Type("wait 0.5", "click Menu");
        Assert.Equal("Level", Engine.SceneName);
    }

    [Fact]
    public void ShowAllGiftAndFreezeSpendOneChargeEach()
    {
        // One charge each of XuyenThau and DongBang is saved. ShowAllGift spends the charge shown
        // in NhinXuyenView.
        PlayerPrefs.SetInt("XuyenThau", 1);
        PlayerPrefs.SetInt("DongBang", 1);
        Play();
        Assert.Equal("1", Text("NhinXuyenView"));
        Type("click ShowAllGift", "wait 1.1");
        Assert.Equal("0", Text("NhinXuyenView"));
        Material brick = Game.Blocks[5, 1].transform.GetChild(0).GetComponent<SpriteRenderer>().material;
        // Brick (5,1) turns 30% opaque while gifts are shown, and is back to full opacity 6.6 s
        // after ShowAllGift.
        Assert.Equal(0.3f, brick.color.a, 3);
        // Freezing holds every monster in place with its Bang child on for 4.5 s. With no charge
        // left, a second click does not refreeze them, and they have moved within a second.
        Type("click DongBangQuai");
        Vector3[] at = Game._listMonster.Select(m => m.transform.position).ToArray();
        Type("wait 4.5");
        Assert.Equal(at, Game._listMonster.Select(m => m.transform.position));
        Assert.All(Game._listMonster, m => Assert.True(m.transform.Find("Bang").gameObject.activeSelf));
        Type("click DongBangQuai", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("DongBang"));
        Assert.NotEqual(at, Game._listMonster.Select(m => m.transform.position));
        Assert.Equal(1f, brick.color.a, 3);
    }

    [Fact]
    public void BlastArmsStopAtWallsAndAtTheFirstBrick()
    {
        PlayerPrefs.SetInt("TotalCoin", 400);
        // Four BombSizeAdd purchases lengthen the arms of a bomb at (1,3). The left arm reaches
        // (1,1) but not (1,0), and the up arm misses (0,3). The right and down arms break (1,4)
        // and (2,3) but leave (1,5) and (3,3) standing, so the score is 10 for two bricks.
        Play(0, 0, Enumerable.Repeat("click BombSizeAdd", 4).ToArray());
        Type("joy 1 0 1", "key Space", "joy -1 0 1", "joy 0 -1 1", "wait 0.8");
        Assert.Equal(new[] { true, true, true, true, true }, new[] { Game.Blocks[1, 1], Game.Blocks[1, 2], Game.Blocks[1, 3], Game.Blocks[1, 4], Game.Blocks[2, 3] }.Select(b => b.IsBurnEffect));
        Assert.False(Game.Blocks[0, 3].IsBurnEffect || Game.Blocks[1, 0].IsBurnEffect);
        Assert.Equal(Game.BreakId, Game.Blocks[1, 5].Id);
        Assert.Equal(Game.BreakId, Game.Blocks[3, 3].Id);
        Assert.Equal("10", Text("ScoreView"));
    }

    [Fact]
    public void ABombInABlastGoesOffAtOnceAndBombsAreLimitedToTheCount()
    {
        PlayerPrefs.SetInt("TotalCoin", 100);
        // One NumBombAdd allows two bombs, placed at (1,3) and (1,2). The third press at (1,1) is
        // refused because CurNumBomb is 0.
        Play(0, 0, "click NumBombAdd");
        Type("joy 1 0 1", "click Bomb", "joy -1 0 0.3", "click Bomb", "joy -1 0 0.5", "click Bomb");
        Assert.True(Game.Blocks[1, 2].IsBom);
        Assert.False(Game.Blocks[1, 1].IsBom);
        Assert.Equal(0, Game.CurNumBomb);
        // 2.7 s after the first drop, that bomb has gone off and set off the second, which was
        // only 2.4 s old. Both bombs are back in the count.
        Type("joy 0 -1 1", "wait 0.9");
        Assert.False(Game.Blocks[1, 2].IsBom);
        Assert.True(Game.Blocks[1, 1].IsBurnEffect);
        Assert.Equal(2, Game.CurNumBomb);
    }

    [Fact]
    public void GiftsRaiseTheirPowerUpToFive()
    {
        Play();
        BlockScript cell = Game.Blocks[1, 1];
        // Places a gift of the given id on the player's own cell (1,1) and waits briefly so it is
        // picked up.
        Action<int> collect = id =>
        {
            cell.IdGift = id;
            Game.GiftPrefab.Spawn().GetComponent<GiftScript>().SetGift(cell);
            Type("wait 0.04");
        };
        float time = Game.TimePlay;
        // Gift ids 0 to 5 are collected once each. The powers end at these values, the clock gains
        // over 14 s and the score reaches 50.
        for (int id = 0; id < 6; id++) collect(id);
        Assert.Equal(new[] { 2, 2, 2, 2, 1 }, new[] { Game.BombSize, Game.NumBomb, Game.CurNumBomb, Game.Life, Game.NumSpeed });
        Assert.Equal("50", Text("ScoreView"));
        Assert.True(Game.TimePlay > time + 14);
        // With the powers set to 5, collecting their gifts again leaves them at 5.
        Game.BombSize = Game.NumBomb = Game.Life = Game.NumSpeed = 5;
        foreach (int id in new[] { 0, 2, 3, 5 }) collect(id);
        Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { Game.BombSize, Game.NumBomb, Game.Life, Game.NumSpeed });
    }

    [Fact]
    public void TheLastLifeEndsOnlyAfterTheDieClipAndTimeOutEndsTheRound()
    {
        Play();
        // By 5.1 s the start shield is over, so a monster placed on (1,1) takes the only life.
        // During the death, Bomb is refused and Animation2 is absent.
        Type("wait 5.1");
        Game.SetMonsterStartPos(1, 1, 0);
        Type("wait 0.1", "click Bomb");
        Assert.False(Game.Blocks[1, 1].IsBom);
        Assert.Null(GameObject.Find("Animation2"));
        Type("wait 0.8");
        // Gameover is absent 0.9 s after the monster is placed and present at 1.1 s, so it waits
        // for the die clip.
        Assert.Null(GameObject.Find("Gameover"));
        Type("wait 0.2");
        Assert.NotNull(GameObject.Find("Gameover"));
        Play();
        // A new round with 0.1 s left runs out within 0.2 s, showing Gameover and 00:00.
        Game.TimePlay = 0.1f;
        Type("wait 0.2");
        Assert.NotNull(GameObject.Find("Gameover"));
        Assert.Equal("00:00", Text("TimeView"));
    }

    [Fact]
    public void StarsCompareScorePlusHalfTheTimeLeftWithMinAndMaxScore()
    {
        Play();
        Assert.Equal(new[] { 95, 249 }, new[] { Game.MinScore, Game.MaxScore });
        // Sets the saved score and the time left, builds the result panel, and counts lit stars.
        Func<int, float, int> stars = (score, time) =>
        {
            PlayerPrefs.SetInt("Score", score);
            Game.TimePlay = time;
            GameBoard.Instance.ShowLevelComplete();
            return GameBoard.Instance.Stars.Count(s => s.sprite.name == "StarOn");
        };
        // Stars compare score plus half the time left with MinScore 95 and MaxScore 249. 0+90 is
        // below 95 for 1 star, 10+85 reaches 95 for 2, and 100+150 exceeds 249 for 3. Even 0 earns
        // 1 star.
        Assert.Equal(1, stars(0, 180));
        Assert.Equal(2, stars(10, 170));
        Assert.Equal(3, stars(100, 300));
        Assert.Equal(1, stars(0, 0));
        // The saved entry keeps the best result, 3, and coins grow by half of each score: 0+5+50+0
        // = 55.
        Assert.Equal(3, PageLevelScript.ReadPlayerPrefsMap(0)[0]);
        Assert.Equal(55, PlayerPrefs.GetInt("TotalCoin"));
    }

    [Fact]
    public void WinningOpensTheNextLevelOrAfterTheLastTheNextMap()
    {
        // Winning level 4 of map 2 opens level 5 there without raising MaxMapPlayed. Winning level
        // 19 sets MaxMapPlayed to 3.
        Play(2, 4);
        GameBoard.Instance.ShowLevelComplete();
        Assert.Equal(0, PageLevelScript.ReadPlayerPrefsMap(2)[5]);
        Assert.Equal(0, PlayerPrefs.GetInt("MaxMapPlayed"));
        Play(2, 19);
        GameBoard.Instance.ShowLevelComplete();
        Assert.Equal(3, PlayerPrefs.GetInt("MaxMapPlayed"));
    }
}
