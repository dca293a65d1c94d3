/*
 * Moves the player over a grid of blocks, handles its collisions and manages lives. Keyboard input
 * on Windows goes through Move2 and a joystick goes through Move. Both pick a target block with
 * MoveLeft, MoveRight, MoveUp or MoveDown, step toward it, and then recompute Row and Coll from
 * the new position. The isHor flag keeps travel on one axis at a time, so turning first steers the
 * player to the exact centre of its cell. Triggers kill the player, collect gifts or finish the
 * level, and KillPlayer either ends the game or respawns with five seconds of immortality.
 */
using UnityEngine;
using DG.Tweening;


public class PlayerScript : CellInfor
{
    //cac tham so cua player

    public Transform Trans;
    public Animator PlayerAni;
    /// <summary>
    /// Last chosen direction: 1 left, 2 up, 3 right, 4 down, reset to 0 by CallRowColl on arrival;
    /// these codes differ from the ids Move2 takes.
    /// </summary>
    private int _direct;
    public Vector2 Left, Right;

    public BlockScript NextBlock;
    public BlockScript CurBlock;
    /// <summary>
    /// True while travelling along a row and false along a column; the axis changes only once the
    /// player sits exactly on its current cell's centre.
    /// </summary>
    public bool isHor;

    public int IndexPath;

    /// <summary>
    /// Set for five seconds by SetNew; while it is true, KillPlayer returns without effect.
    /// </summary>
    public bool isImmortal;

	void Start ()
	{
        transform.Find("Die").gameObject.SetActive(false);
	    // Both facings start from the animator's scale, and Left's x becomes -1 to mirror the
	    // sprite when moving left.
	    Left = Right = PlayerAni.transform.localScale;
	    Left.x = -1;
	}
    /// <summary>
    /// PlayerStyle 0, which is also what GetInt returns for a key never saved, selects BomNoen,
    /// copies ImgGift[6] into slot 2 and activates Animation2; any other value selects BomNormal
    /// and Animation1. PlayerAni is reassigned so that later Play calls reach the visible animator.
    /// </summary>
    public void LoadPlayerStyle()
    {
        if (PlayerPrefs.GetInt("PlayerStyle") == 0)
        {
            GameController.Instance.BomPrefab = GameController.Instance.BomNoen;
            GameController.Instance.ImgGift[2] = GameController.Instance.ImgGift[6];
            transform.Find("Animation2").gameObject.SetActive(true);
            transform.Find("Animation1").gameObject.SetActive(false);
            PlayerAni = transform.Find("Animation2").GetComponent<Animator>();
        }
        else
        {
            GameController.Instance.BomPrefab = GameController.Instance.BomNormal;
            transform.Find("Animation1").gameObject.SetActive(true);
            transform.Find("Animation2").gameObject.SetActive(false);
            PlayerAni = transform.Find("Animation1").GetComponent<Animator>();
        }
    }
    private Vector3 pos;
    private Vector2 _oldPos;
	void Update ()
	{
	    pos = transform.position;
	    // Copying y into z makes depth follow vertical position.
	    pos.z = pos.y;
	    transform.position = pos;
        // test player tren pc
	    if (Application.platform == RuntimePlatform.WindowsPlayer)
	    {
	        if (GameBoard.Instance.GetState() != BoardStates.Playing)
	        {
	            return;
	        }
	        // Only the first held arrow in this order counts; ids are 1 left, 2 right, 3 up, 4
	        // down, and with no arrow held EndMove plays PlayerNormal.
	        if (Input.GetKey(KeyCode.LeftArrow))
	        {
	            Move2(1);
	        }
	        else if (Input.GetKey(KeyCode.UpArrow))
	        {
	            Move2(3);
	        }
	        else if (Input.GetKey(KeyCode.DownArrow))
	        {
	            Move2(4);
	        }
	        else if (Input.GetKey(KeyCode.RightArrow))
	        {
	            Move2(2);
	        }
	        else
	        {
                EndMove();
	        }
	    }
	}
    
    /// <summary>
    /// Keyboard version of Move; an id outside 1 to 4 picks no direction but still steps toward the
    /// previous NextBlock.
    /// </summary>
    public void Move2(int id)
    {
        if (GameBoard.Instance.GetState() != BoardStates.Playing)
        {
            return;
        }
        SoundController.Ins.PlayTiengBuocChan();
        if (id == 1)
        {
            MoveLeft();
        }
        else if (id == 2)
        {
            MoveRight();
        }
        else if (id == 3)
        {
            MoveUp();
        }
        else if (id == 4)
        {
            MoveDown();
        }
        // Speed is Speed + NumSpeed / 3 units per second: with Speed 2 and NumSpeed 3 that gives
        // 3, or 0.05 units in a 60 fps frame. MoveTowards never overshoots, so arrival leaves a
        // distance of exactly 0, which the turn and arrival checks compare against.
        Trans.position = Vector2.MoveTowards(Trans.position, NextBlock.transform.position, (GameController.Instance.Speed + GameController.Instance.NumSpeed / 3f)*Time.deltaTime);
        CallRowColl();
        pos = transform.position;
        pos.z = pos.y;
        transform.position = pos;
        // The clip follows the real vertical change since the last move, and purely horizontal
        // steps use PlayerMoveLeft, mirrored by the scale that MoveLeft or MoveRight sets.
        if (Trans.position.y > _oldPos.y)
        {
            PlayerAni.Play("PlayerMoveUp");
        }
        else if (Trans.position.y < _oldPos.y)
        {
            PlayerAni.Play("PlayerMoveDown");
        }
        else
        {
            PlayerAni.Play("PlayerMoveLeft");
        }
        _oldPos = Trans.position;
    }

    public void Move(ETCJoystick move)
    {
        //kiem tra game neu ko pai la playing thi ko cho move
        if (GameBoard.Instance.GetState() != BoardStates.Playing)
        {
            return;
        }
        SoundController.Ins.PlayTiengBuocChan();
        // The larger axis wins; a tie, including a centred stick with both values 0, falls to the
        // vertical branch and moves down.
        if (Mathf.Abs(move.axisX.axisValue) > Mathf.Abs(move.axisY.axisValue))
        {
            if (move.axisX.axisValue > 0)
            {
                MoveRight();
            }
            else
            {
                MoveLeft();
            }
        }
        else if (move.axisY.axisValue > 0)
        {
            MoveUp();
        }
        else
        {
            MoveDown();
        }
        Trans.position = Vector2.MoveTowards(Trans.position, NextBlock.transform.position, (GameController.Instance.Speed + GameController.Instance.NumSpeed / 3f)*Time.deltaTime);
        CallRowColl();

        pos = transform.position;
        pos.z = pos.y;
        transform.position = pos;
        if (Trans.position.y > _oldPos.y)
        {
            PlayerAni.Play("PlayerMoveUp");
        }
        else if (Trans.position.y < _oldPos.y)
        {
            PlayerAni.Play("PlayerMoveDown");
        }
        else
        {
            PlayerAni.Play("PlayerMoveLeft");
        }
        _oldPos = Trans.position;
    }

    private void MoveLeft()
    {
        PlayerAni.transform.localScale = Left;
        // From vertical travel the target is first the centre of the current cell, and isHor flips
        // only when the player is exactly on it, so the next call heads into the left neighbour. A
        // blocked neighbour stops even that recentring.
        if (isHor == false)
        {
            // Blocks is indexed [row, column], and reading Coll - 1 needs Coll of at least 1 or
            // the index falls outside the array.
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row, Coll - 1]))
            {
                NextBlock = GameController.Instance.Blocks[Row, Coll];
                if (Vector2.Distance(Trans.position,NextBlock.transform.position) == 0)
                {
                    isHor = true;
                }
            }
        }
        else
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row, Coll - 1]))
            {
                isHor = true;
                _direct = 1;
                NextBlock = GameController.Instance.Blocks[Row, Coll - 1];
            }
        }
    }
    /// <summary>
    /// Mirror of MoveLeft toward Coll + 1, recording direction 3.
    /// </summary>
    private void MoveRight()
    {
        PlayerAni.transform.localScale = Right;
        if (isHor == false)
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row, Coll + 1]))
            {
                NextBlock = GameController.Instance.Blocks[Row, Coll];
                if (Vector2.Distance(Trans.position, NextBlock.transform.position) == 0)
                {
                    isHor = true;
                }
            }
        }
        else
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row, Coll + 1]))
            {
                isHor = true;
                _direct = 3;
                NextBlock = GameController.Instance.Blocks[Row, Coll + 1];
            }
        }
    }

    /// <summary>
    /// Same turning scheme on the vertical axis; Row - 1 is the cell above because rows grow as y
    /// decreases.
    /// </summary>
    private void MoveUp()
    {
        if (isHor == true)
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row - 1, Coll]))
            {
                NextBlock = GameController.Instance.Blocks[Row, Coll];
                if (Vector2.Distance(Trans.position, NextBlock.transform.position) == 0)
                {
                    isHor = false;
                }
            }
        }
        else
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row - 1, Coll]))
            {
                _direct = 2;
                NextBlock = GameController.Instance.Blocks[Row - 1, Coll];
            }
        }
    }

    /// <summary>
    /// Mirror of MoveUp toward Row + 1, recording direction 4.
    /// </summary>
    private void MoveDown()
    {
        if (isHor == true)
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row + 1, Coll]))
            {
                NextBlock = GameController.Instance.Blocks[Row, Coll];
                if (Vector2.Distance(Trans.position, NextBlock.transform.position) == 0)
                {
                    isHor = false;
                }
            }
        }
        else
        {
            if (CheckCanMoveToCell(GameController.Instance.Blocks[Row + 1, Coll]))
            {
                _direct = 4;
                NextBlock = GameController.Instance.Blocks[Row + 1, Coll];
            }
        }
    }
    /// <summary>
    /// A cell is walkable only when its Id equals FreeId and it holds no bomb.
    /// </summary>
    private bool CheckCanMoveToCell(BlockScript block)
    {
        if (block.Id == GameController.Instance.FreeId && block.IsBom == false)
        {
            return true;
        }
        return false;
    }

    private void MoveToCenter()
    {
        NextBlock = GameController.Instance.Blocks[Row, Coll];
    }
    
    private void CallRowColl()
    {
        // Rows count downward from y = 0 and columns rightward from x = 0, truncated toward zero:
        // with BlockSize 1, position (2.7, -3.2) gives Row 3 and Coll 2. Row and Coll change as
        // soon as a cell boundary is crossed, before the next centre is reached.
        Row = (int)(-Trans.position.y / GameController.Instance.BlockSize);
        Coll = (int)(Trans.position.x / GameController.Instance.BlockSize);
        if (NextBlock != null)
        {
            if (Vector2.Distance(Trans.position, NextBlock.transform.position) == 0)
            {
                _direct = 0;
            }
        }
    }

    public void EndMove()
    {
        PlayerAni.Play("PlayerNormal");
        SoundController.Ins.TatTiengBuocChan();
    }

    /// <summary>
    /// Monster and Effect tags both go through KillPlayer, and a Gift collects itself through its
    /// GiftScript.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Monster")
        {
            KillPlayer();
        }
        else if (coll.tag == "Gift")
        {
            coll.GetComponent<GiftScript>().CollectGift();
        }
        else if (coll.tag == "Effect")
        {
            KillPlayer();
        }
    }
    /// <summary>
    /// Stay rather than Enter lets a player already on the exit win as soon as CurNumMonster
    /// reaches NumMonster. Disabling the collider stops SetWin running again on later frames while
    /// the tweens pull the player in and shrink it to zero.
    /// </summary>
    public void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.tag == "Finish")
        {
            if (GameController.Instance.CurNumMonster >= GameController.Instance.NumMonster)
            {
                coll.enabled = false;
                transform.DOMove(coll.transform.position, 0.8f);
                transform.DOScale(Vector3.zero, 2f);
                GameController.Instance.SetWin();
            }
        }
    }

    public void KillPlayer()
    {
        if (isImmortal == true)
        {
            return;
        }
        // With one life or fewer the game ends once: the state leaves Playing, so later hits and
        // all movement input are ignored.
        if (GameController.Instance.GetLife() <= 1)
        {
            if (GameBoard.Instance.GetState() == BoardStates.Playing)
            {
                GameController.Instance.Life = 0;
                GameController.Instance.UpdateLife();
                transform.Find("Die").gameObject.SetActive(true);
                PlayerAni.gameObject.SetActive(false);
                Debug.Log("Gameover");
                SoundController.Ins.PlaySoundEffect(3);
                GameBoard.Instance.SetState(BoardStates.None);
            }
        }
        else
        {
            SoundController.Ins.PlaySoundEffect(3);
            GameController.Instance.Life--;
            GameController.Instance.UpdateLife();
            SetNew();
            GameController.Instance.PlayerReset();
            // Integer Range(0, 10) returns 0 to 9, so values 0 to 3 show a full-screen ad on about
            // 4 of every 10 respawns.
            int rd = UnityEngine.Random.Range(0, 10);
            if (rd <= 3)
            {
                ManagerAds.ShowAdmobFull();
            }
        }
    }
    public void SetNew()
    {
        // Cancelling a pending EndImmortal first makes a repeated SetNew call restart the full
        // five seconds instead of letting an earlier timer cut it short.
        CancelInvoke("EndImmortal");
        isImmortal = true;
        transform.FindChild("Protect").gameObject.SetActive(true);
        Invoke("EndImmortal",5f);
    }

    void EndImmortal()
    {
        transform.FindChild("Protect").gameObject.SetActive(false);
        isImmortal = false;
    }
}
