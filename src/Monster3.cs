/*
 * Uses the same rule as Monster1: moves only into free cells without a bomb.
 */
using UnityEngine;


public class Monster3 : MonsterScript {
    public override bool CheckCell(BlockScript block) {
        if(block.Id == GameController.Instance.FreeId && !block.IsBom) {
            Move(block.transform.position);
            return true;
        }
        return false;
    }
}
