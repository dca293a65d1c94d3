/*
 * Steps only into free cells that hold no bomb, using the base class Move to start the walk.
 */
using UnityEngine;


public class Monster1 : MonsterScript {
    public override bool CheckCell(BlockScript block) {
        if(block.Id == GameController.Instance.FreeId && !block.IsBom) {
            Move(block.transform.position);
            return true;
        }
        return false;
    }

}
