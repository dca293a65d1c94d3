/*
 * Can also walk into breakable blocks, but still refuses any cell that holds a bomb.
 */
using UnityEngine;

public class Monster2 : MonsterScript {
    public override bool CheckCell(BlockScript block) {
        if(block.Id == GameController.Instance.FreeId || block.Id == GameController.Instance.BreakId) {
            if(!block.IsBom) {
                Move(block.transform.position);
                return true;
            }
        }
        return false;
    }
}
