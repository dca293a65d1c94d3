/*
 * Builds and runs one round of a grid-based bomb game. InitMap turns an int grid into block
 * objects, frames it with border blocks, hides gifts and one finish marker under breakable blocks,
 * and places monsters on free cells. SetNewGame then resets the player's counters and the timer
 * from the level config and switches the board to Playing. While playing, Update counts the timer
 * down and places bombs on Space; an exploding bomb calls SetBurnEffect, which walks outward
 * through CheckBurn, clearing breakable blocks, chaining into other bombs and adding points to the
 * PlayerPrefs key "Score" that the score label shows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Set in Awake; gift, bomb and monster scripts reach the grid and the counters through it, so
    /// with two controllers in a scene the later Awake wins.
    /// </summary>
    public static GameController Instance;
    public GameObject GamePlay;
    public GameObject JoyTick;
    public int MinScore;
    public int MaxScore;
    public int NormalScore;
    public Text NhinXuyenView;
    public Text DongBangView;
    public Color HideColor;
    /// <summary>
    /// World size of one cell: cell (i, j) sits at x = j*BlockSize, y = -i*BlockSize plus half a
    /// cell, so row 0 is the top row and rows grow downward.
    /// </summary>
    public float BlockSize = 0.64f;
    /// <summary>
    /// Indexed by Map; each entry's sprite list is read at indices 0 to 3 while building blocks, so
    /// every map entry needs at least four sprites.
    /// </summary>
    public List<MapInfor> TilesImg;
    /// <summary>
    /// Map and Level together select ReadTiledMap.LevelConfigs[Map*20+Level]; for example Map 1,
    /// Level 3 reads entry 23.
    /// </summary>
    public int Map;
    public int Level;
    public int NumRow;
    public int NumCol;
    public float Speed;
    public int WallId;
    /// <summary>
    /// InitAndSetPosBlocks overwrites FreeId with 1 and BreakId with 3; burn and monster code
    /// compare block Ids against these two values.
    /// </summary>
    public int BreakId;
    public int FreeId;
    public Text LifeView;
    public Text TimeView;
    public Text ScoreView;
    public Text SpeedView;
    public Text BombSizeView;
    public Text NumBombView;
    public Text NumMonsterView;
    public GameObject BlockPrefab;
    public GameObject ScoreBonusPrefab;
    public GameObject MonsterDieEffect;
    public GameObject BurnCenter;
    public GameObject BurnConnect;
    public GameObject BurnFinal;
    public GameObject BomPrefab;
    public GameObject BurnPrefab;
    public GameObject GiftPrefab;
    public GameObject BomNormal;
    public GameObject BomNoen;
    public GameObject Board;
    public GameObject BoardPause;
    public GameObject ScoreUp;
    public GameObject Bang;
    public List<GameObject> MonsterPrefabs;
    public PlayerScript Player;
    /// <summary>
    /// Indexed [row, column] and sized NumRow by NumCol; the border blocks from AddTreeHor and
    /// AddTreeVer are not stored here.
    /// </summary>
    public BlockScript[,] Blocks;
    public List<Sprite> ImgGift;
    public Transform Finish;

    private TimeSpan _timeSpan;
    /// <summary>
    /// Seconds left in the round; UpdateTime lowers it by the frame time on each call and shows
    /// game over once it is zero or less.
    /// </summary>
    public float _time;
    private int _life;
    private int _score;
    private int _numSpeed;
    private int _numMonster;
    /// <summary>
    /// Number of monsters killed so far, shown against _numMonster as "killed/total".
    /// </summary>
    private int _curNumMonster;
    /// <summary>
    /// _curNumBomb is how many bombs can be placed right now and _numBomb is the cap; placing a
    /// bomb lowers the first, and each explosion gives one back without passing the cap.
    /// </summary>
    private int _curNumBomb = 1;
    private int _numBomb = 1;
    /// <summary>
    /// Blast reach in cells per direction, copied into each new bomb; gifts raise it to at most 5.
    /// </summary>
    private int _bombSize = 1;
    private Vector3 _margin;
    private Vector3 _pos;
    /// <summary>
    /// _listFree holds free cells (Id 1) where monsters may start, _listBreak breakable cells (Id
    /// 3) that may hide a gift or the finish, and _listBlockGift the breakable cells that received
    /// a gift.
    /// </summary>
    private List<BlockScript> _listFree;
    private List<BlockScript> _listBreak;
    private List<BlockScript> _listBlockGift;
    /// <summary>
    /// Killed monsters are not removed from this list; a destroyed Unity object compares equal to
    /// null, which the freeze loops test for.
    /// </summary>
    public List<MonsterScript> _listMonster;
    private LevelConfig _levelConfig;

    /// <summary>
    /// Running counter used to name spawned monsters; nothing in this class resets it.
    /// </summary>
    private  int index;

    public float TimePlay {
        get {
            return _time;
        }
        set {
            _time = value;
        }
    }

    public int Life {
        get {
            return _life;
        }
        set {
            _life = value;
        }
    }

    public int Score {
        get {
            return _score + 101;
        }
        set {
            _score = value - 101;
        }
    }

    /// <summary>
    /// Reads the accumulated points from PlayerPrefs, which gives 0 if the key was never set.
    /// </summary>
    public int GetScore() {
        return PlayerPrefs.GetInt("Score");
    }

    /// <summary>
    /// Adds to the stored value rather than replacing it, so SetScore(5) on a stored 40 gives 45;
    /// SetNewGame writes 0 to reset it.
    /// </summary>
    public void SetScore(int score) {
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + score);
    }

    public int CurNumBomb {
        get {
            return _curNumBomb;
        }
        set {
            _curNumBomb = value;
        }
    }

    public int NumBomb {
        get {
            return _numBomb;
        }
        set {
            _numBomb = value;
        }
    }

    public int NumSpeed {
        get {
            return _numSpeed;
        }
        set {
            _numSpeed = value;
        }
    }

    public int NumMonster {
        get {
            return _numMonster;
        }
        set {
            _numMonster = value;
        }
    }

    public int CurNumMonster {
        get {
            return _curNumMonster;
        }
        set {
            _curNumMonster = value;
        }
    }

    public int BombSize {
        get {
            return _bombSize;
        }
        set {
            _bombSize = value;
        }
    }



    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// The timer, Space and Escape are handled only in the Playing state. In the Shop state, Escape
    /// first sets timeScale back to 1 so the loaded "Level" scene does not run under the old time
    /// scale.
    /// </summary>
    void Update() {
        if(GameBoard.Instance.GetState() == BoardStates.Playing) {
            UpdateTime();
            if(Input.GetKeyDown(KeyCode.Space)) {
                SetBom();
            }
            if(Input.GetKeyDown(KeyCode.Escape)) {
                GameBoard.Instance.ButtonPauseClicked();
            }
        }
        if(Input.GetKeyDown(KeyCode.Escape) && (GameBoard.Instance.GetState() == BoardStates.Shop)) {
            Time.timeScale = 1;
            Application.LoadLevel("Level");
        }
    }

    /// <summary>
    /// Order matters: blocks must exist before gifts and monsters are placed on them, and gifts
    /// must be placed before the finish so that the loop below can skip any block whose IdGift is
    /// not -1.
    /// </summary>
    public void InitMap(int numRow, int numCol, int[,] arr) {
        NumRow = numRow;
        NumCol = numCol;
        InitAndSetPosBlocks(arr);
        _levelConfig = ReadTiledMap.LevelConfigs[Map*20+Level];
        CreateGift();
        CreateMonster();
        // Draws random breakable blocks until it finds one without a gift, then marks it with
        // IdGift 100, the value CheckBurn treats as the finish. The loop only ends if at least one
        // breakable block has no gift.
        var j = 0;
        do {
            j = UnityEngine.Random.Range(0, _listBreak.Count);
        } while (_listBreak[j].IdGift != -1);
        _listBreak[j].IdGift = 100;
    }

    /// <summary>
    /// For each gift id in the level config, picks a random breakable block with no gift yet,
    /// records it, stores the id in IdGift and spawns a gift object on it. Integer Random.Range
    /// excludes its upper bound, so picks come from indices 1 to numBreak-1, and there must be more
    /// such gift-free blocks than gifts for the while loop to end.
    /// </summary>
    void CreateGift() {
        int numGift = _levelConfig.Gifts.Count;
        int numBreak = _listBreak.Count;
        int index = 0;
        for(int i = 0; i<numGift; i++) {
            index = UnityEngine.Random.Range(1, numBreak);
            while (_listBreak[index].IdGift != -1) {
                index = UnityEngine.Random.Range(1, numBreak);
            }
            _listBlockGift.Add(_listBreak[index]);
            _listBreak[index].IdGift = Convert.ToInt32(_levelConfig.Gifts[i]);
            GameObject obj = GiftPrefab.Spawn();
            obj.GetComponent<GiftScript>().SetGift(_listBreak[index]);
            // Re-enables the block's own base sprite (TilesImg entry 0), which InitAndSetPosBlocks
            // hid for breakable cells.
            _listBreak[index].GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    /// <summary>
    /// Spawns one monster per config entry, each on a random free cell, with the entry value
    /// choosing the prefab; cells are drawn with replacement, so two monsters can start on the same
    /// cell.
    /// </summary>
    void CreateMonster() {
        _numMonster = _levelConfig.Monsters.Count;
        BlockScript blockT;
        int numF = _listFree.Count;
        for(int i=0;i<_numMonster;i++) {
            blockT = _listFree[UnityEngine.Random.Range(0, numF)];
            SetMonsterStartPos(blockT.Row, blockT.Coll, Convert.ToInt32(_levelConfig.Monsters[i]));
        }
    }

    /// <summary>
    /// Sets the total and clears the killed count; CreateMonster sets the same total directly
    /// without touching the killed count.
    /// </summary>
    public void SetNumMonster(int num) {
        _numMonster = num;
        _curNumMonster =0;
    }

    /// <summary>
    /// Must run after InitMap, which loads _levelConfig and fills the monster and breakable lists
    /// used below; writing 0 to "Score" starts the shown score from zero.
    /// </summary>
    public void SetNewGame() {
        PlayerReset();
        _life = 1;
        PlayerPrefs.SetInt("Score", 0);
        _time = _levelConfig.Time;
        GameBoard.Instance.SetState(BoardStates.Playing);//Set PLaying
        UpdateLife();
        UpdateTime();
        Player.SetNew();
        UpdateNumMonster();
        UpdateScore();
        Finish.gameObject.SetActive(false);
        // For example, 4 monsters and a 90 s limit give MinScore 4*30+5 = 125 and MaxScore 120 +
        // (int)(90/1.5) = 180.
        MinScore = _listMonster.Count * 30+5;
        MaxScore = _listMonster.Count * 30 + _listBreak.Count * 5*0 + (int)(_time/1.5f);

        Player.LoadPlayerStyle();
    }

    /// <summary>
    /// Restores one bomb of size 1 and no speed boosts, then refreshes the three matching labels.
    /// </summary>
    public void PlayerReset() {
        _numBomb = 1;
        _curNumBomb = 1;
        _numSpeed = 0;
        _bombSize = 1;
        UpdateSpeed();
        UpdateBomSize();
        UpdateNumBomb();
    }

    /// <summary>
    /// Only lowers the counter; LifeView changes only when UpdateLife is called.
    /// </summary>
    public void KillPlayer() {
        _life--;
    }

    public int GetLife() {
        return _life;
    }

    /// <summary>
    /// Spawns one row of border blocks outside the grid. Here y = row*BlockSize rather than -row,
    /// so row 1 is the row above grid row 0 and -NumRow is the row below the last grid row. z is
    /// set equal to y, the same rule monsters apply each frame.
    /// </summary>
    void AddTreeHor(int row) {
        for(int j = 0; j < NumCol; j++) {
            BlockScript block = BlockPrefab.Spawn().GetComponent<BlockScript>();
            block.Init(0);
            _pos.x = j * BlockSize;
            _pos.y = row * BlockSize;
            _pos.z = _pos.y;
            block.transform.parent = transform;
            block.transform.position = _pos+_margin;
            block.GetComponent<SpriteRenderer>().sprite = TilesImg[Map].TilesImg[0].Img;
            SpriteRenderer rendererBlock = block.transform.FindChild("Animation").GetComponentInChildren<SpriteRenderer>();
            rendererBlock.sprite = TilesImg[Map].TilesImg[2].Img;
        }
    }

    /// <summary>
    /// Spawns a column of border blocks at the given column for rows NumRow down to -1, which
    /// covers the grid height plus the two corner cells the border rows leave out.
    /// </summary>
    void AddTreeVer(int col) {
        for(int j = NumRow; j >= -1; j--) {
            BlockScript block = BlockPrefab.Spawn().GetComponent<BlockScript>();
            block.Init(0);
            _pos.x = col * BlockSize;
            _pos.y = -j * BlockSize;
            block.transform.parent = transform;
            block.transform.position = _pos+_margin;
            block.GetComponent<SpriteRenderer>().sprite = TilesImg[Map].TilesImg[0].Img;
            SpriteRenderer rendererBlock = block.transform.FindChild("Animation").GetComponentInChildren<SpriteRenderer>();
            rendererBlock.sprite = TilesImg[Map].TilesImg[2].Img;
        }
    }

    /// <summary>
    /// Rebuilds the lists and the Blocks array, adds the border, then spawns one block per grid
    /// value. Value 1 is free: base sprite only, child hidden, added to _listFree. Value 2 shows
    /// TilesImg entry 1 on the child with the base hidden; it is neither free nor breakable, so
    /// blasts stop there and monsters cannot enter it. Value 3 is breakable: entry 3 on the child,
    /// added to _listBreak. Any other value keeps the prefab's renderer states.
    /// </summary>
    public void InitAndSetPosBlocks(int[,] arr) {
        _listFree = new List<BlockScript>();
        _listBreak = new List<BlockScript>();
        _listBlockGift = new List<BlockScript>();
        _listMonster = new List<MonsterScript>();
        FreeId = 1;
        BreakId = 3;
        Blocks = new BlockScript[NumRow, NumCol];
        // A Vector2 assigned to a Vector3 gets z 0, so _margin moves each block half a cell right
        // and half a cell down, onto its cell centre.
        _margin = new Vector2(BlockSize, -BlockSize) / 2;
        AddTreeVer(-1);AddTreeVer(NumCol);
        AddTreeHor(1);AddTreeHor(-NumRow);
        for(int i = 0; i < NumRow; i++) {
            for(int j = 0; j < NumCol; j++) {
                Blocks[i, j] = BlockPrefab.Spawn().GetComponent<BlockScript>();
                _pos.x = j * BlockSize;
                _pos.y = -i * BlockSize;
                Blocks[i, j].transform.parent = transform;
                Blocks[i, j].transform.position = _pos+_margin;

                Blocks[i, j].GetComponent<SpriteRenderer>().sprite = TilesImg[Map].TilesImg[0].Img;
                SpriteRenderer rendererBlock = Blocks[i, j].transform.FindChild("Animation").GetComponent<SpriteRenderer>(); //anim
                Blocks[i, j].Id = arr[i, j];
                switch(arr[i, j]) {
                    case 1:
                        rendererBlock.sprite = TilesImg[Map].TilesImg[0].Img;
                        rendererBlock.enabled = false;
                        _listFree.Add(Blocks[i, j]);
                    break;
                    case 2:
                        rendererBlock.sprite = TilesImg[Map].TilesImg[1].Img;
                        Blocks[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        rendererBlock.enabled = true;
                    break;
                    case 3:
                        Blocks[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        rendererBlock.sprite = TilesImg[Map].TilesImg[3].Img;
                        rendererBlock.enabled = true;
                        _listBreak.Add(Blocks[i, j]);
                    break;
                }
                Blocks[i, j].Init(arr[i, j]);
                Blocks[i, j].name = "[" + i + "," + j + "]";
                Blocks[i, j].Row = i;
                Blocks[i, j].Coll = j;
                // -1 means no gift; CreateGift and the finish loop in InitMap only pick blocks
                // still at -1.
                Blocks[i, j].IdGift = -1;
            }
        }

    }

    /// <summary>
    /// Puts the player on a cell by setting its grid indices and NextBlock and moving it to that
    /// block, so it must run after InitAndSetPosBlocks.
    /// </summary>
    public void SetPlayerStartPos(int row, int coll) {
        Player.NextBlock = Blocks[row, coll];
        Player.Coll = coll;
        Player.Row = row;
        Player.Trans.position = Blocks[row, coll].transform.position;
    }

    /// <summary>
    /// type indexes MonsterPrefabs directly, so level config monster values must be valid prefab
    /// indices; Row and Coll are set here without calling the monster's Init.
    /// </summary>
    public void SetMonsterStartPos(int row, int coll,int type) {
        MonsterScript monster = MonsterPrefabs[type].Spawn().GetComponent<MonsterScript>();
        monster.Row = row;
        monster.Coll =coll;
        monster.transform.position = Blocks[row, coll].transform.position;
        _listMonster.Add(monster);
        monster.name = index.ToString();
        index++;
    }

    /// <summary>
    /// Runs when a bomb goes off. It frees the bomb's cell, returns one bomb to the player up to
    /// the cap and spawns the centre effect. It then spreads up (row-i, angle 180), down (row+i,
    /// 0), left (-90) and right (90) for up to BomSize cells each. Each arm stops at the first cell
    /// CheckBurn rejects, and its last step uses the end piece instead of a connector. With BomSize
    /// 2 upward, row-1 gets a connector and row-2 an end piece; a breakable block at row-1 breaks
    /// and ends that arm.
    /// </summary>
    public void SetBurnEffect(BomScript bom) {
        Blocks[bom.Row, bom.Coll].IsBom = false;
        if(_curNumBomb<_numBomb) _curNumBomb++;
        GameObject center = BurnCenter.Spawn(Blocks[bom.Row, bom.Coll].transform.position);
        center.GetComponent<BurnEffect>().SetCell(bom.Row, bom.Coll);

        // Marking the centre makes another bomb's arm that reaches this cell stop here without
        // drawing a second effect.
        Blocks[bom.Row, bom.Coll].IsBurnEffect = true;
        for(int i = 1; i <= bom.BomSize; i++) {
            if(i<bom.BomSize) {
                if(!CheckBurn(Blocks[bom.Row - i, bom.Coll], 180, false)) {
                    break;
                }
            }
            else
            {
                if (!CheckBurn(Blocks[bom.Row - i, bom.Coll], 180, true)) {
                    break;
                }
            }
                
        }
        for(int i = 1; i <= bom.BomSize; i++) {
            if (i < bom.BomSize) {
                if (!CheckBurn(Blocks[bom.Row + i, bom.Coll], 0, false)) {
                    break;
                }
            }
            else
            {
                if (!CheckBurn(Blocks[bom.Row + i, bom.Coll], 0, true)) {
                        break;
                    }
               }
        }
        for(int i = 1; i <= bom.BomSize; i++) {
            if (i < bom.BomSize) {
                if (!CheckBurn(Blocks[bom.Row, bom.Coll - i], -90, false)) {
                    break;
                }
            }
            else
            {
                if (!CheckBurn(Blocks[bom.Row, bom.Coll - i], -90, true)) {
                        break;
                    }
               }
        }
        for(int i = 1; i <= bom.BomSize; i++) {
            if (i < bom.BomSize) {
                if (!CheckBurn(Blocks[bom.Row, bom.Coll + i], 90, false)) {
                    break;
                }
            }
            else
            {
                if (!CheckBurn(Blocks[bom.Row, bom.Coll + i], 90, true)) {
                        break;
                    }
               }
        }
    }

    /// <summary>
    /// Returns true only when the blast may continue past this cell. On a free cell holding a bomb
    /// it detonates that bomb at once and stops. On a free cell not yet burning it spawns a
    /// connector, or an end piece when isFinal, rotated by direct, and continues. A free cell that
    /// is already burning stops the arm. A breakable cell adds 5 points and stops, and the first
    /// time it is hit it reveals its content, spawns the break effect and turns the cell free. Any
    /// other Id stops the blast.
    /// </summary>
    bool CheckBurn(BlockScript block, int direct, bool isFinal) {
        if(block.Id == FreeId) {
            if(block.IsBom) {
                block.Bom.ImmediatelyBurn();
                block.IsBurnEffect = true;
                return false;
            }
            if(!block.IsBurnEffect) {
                if(isFinal) {
                    GameObject burn =  BurnFinal.Spawn(block.transform.position);
                    burn.GetComponent<BurnEffect>().SetCell(block.Row, block.Coll);
                    burn.transform.localEulerAngles = new Vector3(0, 0, direct);
                }
                else {
                    GameObject burn = BurnConnect.Spawn(block.transform.position);
                    burn.GetComponent<BurnEffect>().SetCell(block.Row, block.Coll);
                    burn.transform.localEulerAngles = new Vector3(0, 0, direct);
                }
                block.IsBurnEffect = true;
                return true;
            }
            return false;
        }
        if(block.Id == BreakId) {
            block.GetComponent<SpriteRenderer>().enabled = true;
            CongDiem(5, block.transform.position);
            if(!block.IsBurnEffect) {
                // IdGift 100 is the finish marker set in InitMap; any other non-negative value has
                // a GiftScript from CreateGift, which becomes collectable 0.3 s later through
                // ActiveCanRemove.
                if(block.IdGift>=0) {
                    if(block.IdGift == 100) {
                        Finish.gameObject.SetActive(true);
                        Finish.position = block.transform.position;
                    }
                    else
                        block.Gift.ActiveCanRemove();
                }
                GameObject burn = BurnPrefab.Spawn(block.transform.position);
                burn.GetComponent<BurnEffect>().SetCell(block.Row, block.Coll);
                block.SetState(FreeId);
                block.IsBurnEffect = true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Places a bomb on the player's cell when one is available and Life is not 0, and allows only
    /// one bomb per cell through IsBom. The bomb copies the current BombSize, so later size gifts
    /// do not change bombs already on the board.
    /// </summary>
    public void SetBom() {
        if(_curNumBomb>0 && Life != 0) {
            var temp = Blocks[Player.Row, Player.Coll];
            if (temp.IsBom) {
                return;
            }
            BomScript bom = BomPrefab.Spawn().GetComponent<BomScript>();
            bom.Row = Player.Row;
            bom.Coll = Player.Coll;
            bom.BomSize = _bombSize;
            bom.transform.position = Blocks[Player.Row, Player.Coll].transform.position;
            Blocks[Player.Row, Player.Coll].IsBom = true;
            Blocks[Player.Row, Player.Coll].Bom = bom;
            _curNumBomb--;
            bom.transform.SetParent(transform);
        }
    }
    
	/// <summary>
	/// Repeat calls for a monster already marked not alive do nothing, so each kill adds 20 points
	/// and one to the killed count only once. Destroy takes effect at the end of the frame, so the
	/// collider's position is still readable for the score text and death effect.
	/// </summary>
	public void KillMonster(Collider2D coll) {
        if(coll.GetComponent<MonsterScript>().IsLive) {
            coll.GetComponent<MonsterScript>().IsLive = false;
            Destroy(coll.gameObject);
            print("Monster" + coll.name);
            CongDiem(20, coll.transform.position);
            MonsterDieEffect.Spawn(coll.transform.position);
            _curNumMonster++;
            UpdateNumMonster();
        }
	}

    /// <summary>
    /// Adds points to the PlayerPrefs total, spawns a floating "+n" text at pos and refreshes the
    /// label; breaking a block passes 5 and shows "+5".
    /// </summary>
    public void CongDiem(int diem, Vector3 pos) {
        SetScore(diem);
        GameObject objText = ScoreUp.Spawn(pos);
        objText.GetComponentInChildren<TextMesh>().text = "+" + diem;
        UpdateScore();
    }

    /// <summary>
    /// State None stops the timer, input and monster movement at once, since those run only in
    /// Playing; the win screen follows one second later through Invoke.
    /// </summary>
    public void SetWin() {
        GameBoard.Instance.SetState(BoardStates.None); //complete
        Invoke("ShowWin", 1f);
    }

    void ShowWin() {
        GameBoard.Instance.ShowLevelComplete();

    }

    public void UpdateBomSize() {
        BombSizeView.text = _bombSize.ToString();
    }

    public void UpdateSpeed() {
        SpeedView.text = _numSpeed.ToString();
    }

    public void UpdateNumBomb() {
        NumBombView.text = _numBomb.ToString();
    }
    
    public void UpdateLife() {
        LifeView.text = _life.ToString();
    }

    /// <summary>
    /// Shows killed over total, for example "2/5".
    /// </summary>
    public void UpdateNumMonster() {
        NumMonsterView.text = _curNumMonster+"/"+_numMonster;
    }

    /// <summary>
    /// Runs every frame while playing, so it both redraws the clock and lowers _time by the frame
    /// time; 90.4 s left shows "01:30". Once _time is zero or below it calls ShowGameover instead.
    /// </summary>
    public void UpdateTime() {
        if(_time <= 0) {
            GameBoard.Instance.ShowGameover();
        }
        else {
            _timeSpan = TimeSpan.FromSeconds(_time);
            TimeView.text = _timeSpan.Minutes.ToString("00") + ":" + _timeSpan.Seconds.ToString("00");
            _time -= Time.deltaTime;
        }

    }

    public void UpdateScore() {
        ScoreView.text = GetScore().ToString();
    }

    /// <summary>
    /// Spends one "XuyenThau" charge from PlayerPrefs, if any remain, to call ShowGift on every
    /// gift block; the finish block is not in _listBlockGift, so it stays hidden.
    /// </summary>
    public void ShowAllGift() {
        if(PlayerPrefs.GetInt("XuyenThau")>0) {
            PlayerPrefs.SetInt("XuyenThau", PlayerPrefs.GetInt("XuyenThau") - 1);
            UpdateNhinXuyen();
            foreach(var block in _listBlockGift) {
                block.ShowGift();
            }
        }
    }
    /// <summary>
    /// Spends one "DongBang" charge to freeze every living monster for 5 seconds. It shows the
    /// "Bang" child, disables the script so its Update stops choosing moves, and pauses its DOTween
    /// movement. Cancelling any pending unfreeze first makes a second use restart the 5 s from now.
    /// </summary>
    public void DongBangQuai() {
        if (PlayerPrefs.GetInt("DongBang") > 0) {
            PlayerPrefs.SetInt("DongBang", PlayerPrefs.GetInt("DongBang") - 1);
            UpdateDongBang();
            CancelInvoke("RemoveDongBangQuai");
            foreach(var monster in _listMonster) {
                if(monster!=null) {
                    monster.transform.FindChild("Bang").gameObject.SetActive(true);
                    monster.enabled = false;
                    monster.transform.DOPause();
                }
            }
            Invoke("RemoveDongBangQuai", 5);
        }
    }
    /// <summary>
    /// Undoes each freeze step on monsters still alive; the null check skips those destroyed by
    /// KillMonster.
    /// </summary>
    public void RemoveDongBangQuai() {
        foreach (var monster in _listMonster) {   
            if(monster!=null) {
                monster.transform.FindChild("Bang").gameObject.SetActive(false);
                monster.enabled = true;
                monster.transform.DOPlay();
            }
        }
    }
    /// <summary>
    /// UpdateDongBang and UpdateNhinXuyen show the charges left in PlayerPrefs and must be called
    /// after the keys change.
    /// </summary>
    public void UpdateDongBang() {
        DongBangView.text = PlayerPrefs.GetInt("DongBang").ToString();
    }
    public void UpdateNhinXuyen() {
        NhinXuyenView.text = PlayerPrefs.GetInt("XuyenThau").ToString();
    }
}
