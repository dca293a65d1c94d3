/*
 * Base behaviour for grid-walking monsters. Each frame in the Playing state with no move running,
 * it picks a random direction and asks CheckCell whether the neighbouring block can be entered. A
 * subclass's CheckCell calls Move, which tweens to that block and sets IsComplete so no new
 * direction is chosen. When the tween ends, MoveComplete updates Row and Coll and tries the same
 * direction again. Direction codes are 0 left, 1 up, 2 right and 3 down.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class MonsterScript : CellInfor {
    public bool IsLive = true;
    public int Direct;
    public float MoveSpeed = 1;
    /// <summary>
    /// True while a move tween is running; false means Update may pick a new direction.
    /// </summary>
    public bool IsComplete;
    private Vector3 pos;

    public virtual void Start () {
        Direct = UnityEngine.Random.Range(0, 4);
    }

    public virtual void Update () {
        if(GameBoard.Instance.GetState() != BoardStates.Playing) {
            return;
        }
        if(!IsComplete) {
            RandomDirect();
        }
        // z is kept equal to y every frame.
        pos = transform.position;
        pos.z = pos.y;
        transform.position = pos;
	}

    void CheckNext() {
        // Moving left makes scale.x positive and moving right makes it negative; up and down keep
        // the current facing.
        Vector3 scale = transform.localScale;
        if(Direct == 0) {
            if(CheckCell(GameController.Instance.Blocks[Row, Coll - 1])) {
                scale.x = Mathf.Abs(scale.x);
                transform.localScale = scale;
            }
            else
                IsComplete = false;
        }
        else if(Direct == 1) {
            if(CheckCell(GameController.Instance.Blocks[Row - 1, Coll])) {

            }
            else
                IsComplete = false;
        }
        else if(Direct == 2) {
            if(CheckCell(GameController.Instance.Blocks[Row, Coll + 1])) {
                scale.x = -Mathf.Abs(scale.x);
                transform.localScale = scale;
            }
            else
                IsComplete = false;
        }
        else if(Direct == 3) {
            if(CheckCell(GameController.Instance.Blocks[Row + 1, Coll])) {

            }
            else
                IsComplete = false;
        }
    }
    /// <summary>
    /// The base version refuses every cell, so a plain MonsterScript never moves.
    /// </summary>
    public virtual bool CheckCell(BlockScript block) {
        return false;
    }

    void RandomDirect() {
        Direct = UnityEngine.Random.Range(0, 4);
        CheckNext();
    }

    public void Move(Vector3 pos) {
        IsComplete = true;
        transform.DOMove(pos, MoveSpeed).SetEase(Ease.Linear).OnComplete(MoveComplete);
    }
    void MoveComplete() {
        if(Direct == 0) Coll--;
        if(Direct == 1) Row--;
        if(Direct == 2) Coll++;
        if(Direct == 3) Row++;
        CheckNext();
    }

    /// <summary>
    /// Places the monster on a cell and clears IsComplete so that Update picks a direction on the
    /// next playing frame.
    /// </summary>
    internal void Init(int row, int col) {
        IsComplete = false;
        Row = row;
        Coll = col;
        transform.position = GameController.Instance.Blocks[row, col].transform.position;
    }
}
