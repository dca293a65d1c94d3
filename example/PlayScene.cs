// The engine's part: the play scene, the shop and then the round on the saved map and level.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A prefab: a root with a sprite and, when it touches things, a tagged circle collider.</summary>
    static GameObject Piece(string name, string tag = "Untagged", float radius = 0)
    {
        // Piece builds its prefab from a new object made by Obj, then sets the tag, a sprite named
        // after the piece and, only when radius is above 0, a collider.
        GameObject go = Engine.Prefab(Obj(name));
        go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        // Radius 0 is the default and adds no collider, so the Block, Bom, BomNoen and MonsterDie
        // prefabs get none; the tag is set either way and is "Untagged" unless one is given.
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        return go;
    }

    static GameObject Burn(string name)
    {
        // Every burn piece is tagged Effect and gets a 0.25 circle, a little larger than the 0.2
        // used for gifts, monsters, the player and the finish.
        GameObject go = Piece(name, "Effect", 0.25f);
        go.AddComponent<BurnEffect>();
        return go;
    }

    static GameObject Monster<T>(string name, float secondsPerCell) where T : MonsterScript, new()
    {
        GameObject go = Piece(name, "Monster", 0.2f);
        // The value goes into MoveSpeed as given; the list below passes 1, 1.2 and 0.6 for the
        // three kinds.
        go.AddComponent<T>().MoveSpeed = secondsPerCell;
        Obj<SpriteRenderer>("Bang", go.transform, false).sprite = Art("Ice");
        return go;
    }

    static void GamePlay1()
    {
        Camera camera = MainCamera();
        // A close view, so that the camera has room to follow the player on the small board.
        camera.orthographicSize = 2;
        camera.gameObject.AddComponent<CameraFollow>();
        camera.gameObject.AddComponent<ShowFullAds>();
        Sound();
        Transform canvas = Obj("Canvas").transform;

        GameController game = Obj<GameController>("GameController");
        game.Speed = 2;
        game.BlockSize = 0.64f;
        game.HideColor = new Color(1, 1, 1, 0.3f);
        game.TilesImg = new List<MapInfor>();
        // Map numbers 1 to 5 land at TilesImg indices 0 to 4, and each map holds the TileNames
        // values 0 to 3 in order, so entry t's Name equals (TileNames)t. Its art name joins the
        // map number and the tile name: map 2 with tile 1 gives "Map2" followed by the name of
        // (TileNames)1.
        for (int map = 1; map <= 5; map++)
        {
            var tiles = new MapInfor { TilesImg = new List<TileInfor>() };
            for (int t = 0; t < 4; t++)
                tiles.TilesImg.Add(new TileInfor { Name = (TileNames)t, Img = Art("Map" + map + (TileNames)t) });
            game.TilesImg.Add(tiles);
        }
        game.ImgGift = new List<Sprite>();
        // ImgGift keeps this order, so index 0 holds the GiftBombSize art and index 7 holds
        // GiftGift7.
        foreach (string gift in new[] { "BombSize", "Score", "Bomb", "Life", "Time", "Speed", "BombNoen", "Gift7" })
            game.ImgGift.Add(Art("Gift" + gift));

        GameObject block = Piece("Block");
        block.AddComponent<BlockScript>();
        Obj<SpriteRenderer>("Animation", block.transform);
        game.BlockPrefab = block;
        game.BomNormal = Piece("Bom");
        game.BomNormal.AddComponent<BomScript>();
        game.BomNoen = Piece("BomNoen");
        game.BomNoen.AddComponent<BomScript>();
        game.BurnCenter = Burn("BurnCenter");
        game.BurnConnect = Burn("BurnConnect");
        game.BurnFinal = Burn("BurnFinal");
        game.BurnPrefab = Burn("BurnBlock");
        GameObject giftPrefab = Piece("Gift", "Gift", 0.2f);
        // The gift's Img is the prefab root's own renderer, the one Piece gave the Gift art.
        giftPrefab.AddComponent<GiftScript>().Img = giftPrefab.GetComponent<SpriteRenderer>();
        game.GiftPrefab = giftPrefab;
        game.ScoreUp = Engine.Prefab(Obj("ScoreUp"));
        GameObject points = Obj("Points", game.ScoreUp.transform);
        points.AddComponent<TextMesh>();
        points.AddComponent<TextScore>();
        // Clip reads its arguments as time and name pairs, so the Points Animator lists
        // SetCheckTrue at 0.5 and Remove at 1.
        Clip(points, 0.5f, "SetCheckTrue", 1f, "Remove");
        game.MonsterDieEffect = Piece("MonsterDie");
        game.MonsterDieEffect.AddComponent<MonsterDieEffect>();
        Clip(game.MonsterDieEffect, 0.5f, "RemoveEffect");
        game.MonsterPrefabs = new List<GameObject>
        {
            Monster<Monster1>("Monster1", 1f), Monster<Monster2>("Monster2", 1.2f), Monster<Monster3>("Monster3", 0.6f)
        };

        GameBoard board = Obj<GameBoard>("GameBoard", canvas);
        board.StarOn = Art("StarOn");
        board.StarOff = Art("StarOff");
        // GameBoardObj starts inactive, and Pause, Panel, Complete and Gameover are its
        // descendants. None of them is active in the hierarchy until GameBoardObj is activated,
        // and the click command only finds buttons that are active in the hierarchy.
        board.GameBoardObj = Obj("GameBoardObj", board.transform, false);
        board.Pause = Obj("Pause", board.GameBoardObj.transform);
        ButtonFor("Resume", board.Pause.transform, board.ButtonResumeClicked);
        Transform panel = Obj("Panel", board.GameBoardObj.transform).transform;
        board.Score = Label("Score", panel);
        board.Stars = new List<Image>();
        for (int i = 1; i <= 3; i++) board.Stars.Add(Picture("Star" + i, panel, "StarOff"));
        ButtonFor("Menu", panel, board.ButtonMenuClicked);
        ButtonFor("Replay", panel, board.ButtonRePlayClicked);
        board.Complete = Obj("Complete", panel);
        ButtonFor("Next", board.Complete.transform, board.ButtonNextClicked);
        board.Gameover = Picture("Gameover", panel, "Gameover").gameObject;

        // GamePlay sits at the root and starts inactive. The HUD labels, its buttons, the player,
        // the finish and the joystick below stay inactive in the hierarchy until it is activated,
        // and the joy command only finds an active joystick.
        game.GamePlay = Obj("GamePlay", null, false);
        Transform hud = game.GamePlay.transform;
        game.LifeView = Label("LifeView", hud);
        game.TimeView = Label("TimeView", hud);
        game.ScoreView = Label("ScoreView", hud);
        game.SpeedView = Label("SpeedView", hud);
        game.BombSizeView = Label("BombSizeView", hud);
        game.NumBombView = Label("NumBombView", hud);
        game.NumMonsterView = Label("NumMonsterView", hud);
        game.NhinXuyenView = Label("NhinXuyenView", hud);
        game.DongBangView = Label("DongBangView", hud);
        ButtonFor("Bomb", hud, game.SetBom);
        ButtonFor("Pause", hud, board.ButtonPauseClicked);
        ButtonFor("ShowAllGift", hud, game.ShowAllGift);
        ButtonFor("DongBangQuai", hud, game.DongBangQuai);

        PlayerScript player = Obj<PlayerScript>("Player", hud);
        player.Trans = player.transform;
        player.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
        GameObject die = Obj("Die", player.transform, false);
        die.AddComponent<PlayerDie>();
        Clip(die, 1f, "Gameover");
        Obj<SpriteRenderer>("Protect", player.transform, false).sprite = Art("Protect");
        Clip(Obj("Animation1", player.transform));
        // Only the second animation child is kept as PlayerAni; Animation1 gets an Animator with
        // no events.
        player.PlayerAni = Clip(Obj("Animation2", player.transform));
        game.Player = player;
        GameObject finish = Obj("Finish", hud, false);
        finish.tag = "Finish";
        finish.AddComponent<CircleCollider2D>().radius = 0.2f;
        game.Finish = finish.transform;
        ETCDPad pad = Obj<ETCDPad>("JoyTick", hud);
        // ETCDPad inherits ETCJoystick's Update, so player.Move runs each frame the pad is off
        // centre and EndMove runs once when the pad comes back.
        pad.onMove.AddListener(() => player.Move(pad));
        pad.onMoveEnd.AddListener(player.EndMove);
        game.JoyTick = pad.gameObject;

        ShopController shop = Obj<ShopController>("Shop", canvas);
        // BombSize and NumBomb start at 1, which the rows below draw as one lit square; Speed and
        // Time are not set here.
        shop.BombSize = shop.NumBomb = 1;
        shop.BombSizePrice = shop.NumBombPrice = 100;
        shop.SpeedPrice = shop.TimePrice = 50;
        shop.TotalScoreView = Label("TotalCoin", shop.transform);
        foreach (PowerTypes type in new[] { PowerTypes.BombSize, PowerTypes.NumBom, PowerTypes.Speed, PowerTypes.Time })
        {
            // NumBom is the only type whose object name differs from its enum name, so its squares
            // are NumBomb0 to NumBomb4 and its buttons are NumBombSub and NumBombAdd.
            string name = type == PowerTypes.NumBom ? "NumBomb" : type.ToString();
            PowerScript row = Obj<PowerScript>(name, shop.transform);
            row.PowerType = type;
            row.OnImg = Art("PowerOn");
            row.OffImg = Art("PowerOff");
            row.PowerImg = new List<Image>();
            int level = type == PowerTypes.BombSize || type == PowerTypes.NumBom ? 1 : 0;
            // Square i is lit when i is below the starting level: BombSize gets BombSize0 on and
            // BombSize1 to BombSize4 off, while Speed gets all five off.
            for (int i = 0; i < 5; i++) row.PowerImg.Add(Picture(name + i, row.transform, i < level ? "PowerOn" : "PowerOff"));
            // The Sub and Add buttons get no listener here.
            row.ButtonSub = ButtonFor(name + "Sub", row.transform, null);
            row.ButtonAdd = ButtonFor(name + "Add", row.transform, null);
        }
        ButtonFor("PlayNow", shop.transform, shop.PlayNow);

        WarningScript warning = Obj<WarningScript>("Warning", canvas);
        warning.View = Label("WarningText", warning.transform);
        Clip(warning.gameObject, 1.5f, "Hide");
    }
}
