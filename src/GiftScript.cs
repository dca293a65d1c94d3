/*
 * Sits on the gift object spawned over a breakable block. SetGift links it to the block, copies
 * the block's gift id and picks its sprite from GameController.ImgGift. CanRemove starts false and
 * turns true 0.3 s after the block burns. CollectGift applies the effect for its id through
 * GameController, plays a sound and recycles the object.
 */
using UnityEngine;

public class GiftScript : CellInfor{
    public SpriteRenderer Img;
    /// <summary>
    /// Copied from the block, so it must be a valid index into ImgGift.
    /// </summary>
    private int IdGift;
    public bool CanRemove;

    public void SetGift(BlockScript block)
    {
        block.Gift = this;
        CanRemove = false;
        IdGift = block.IdGift;
        transform.position = block.transform.position;
        Img.sprite = GameController.Instance.ImgGift[IdGift];
        transform.SetParent(GameController.Instance.transform);
    }

    public void ActiveCanRemove() {
        Invoke("SetCanRemove",0.3f);
    }
    void SetCanRemove() {
        CanRemove = true;
    }

	/// <summary>
	/// Bomb size (id 0), bomb count (2), life (3) and speed (5) stop at 5, while id 1 adds 50
	/// points and id 4 adds 15 seconds with no cap. Id 2 raises CurNumBomb as well, so the extra
	/// bomb can be used at once. Ids 6, 7 and unknown ids still play the sound and remove the gift.
	/// </summary>
	public void CollectGift() {
        switch(IdGift) {
            case 0:
                if(GameController.Instance.BombSize<5) {
                    GameController.Instance.BombSize++;
                    GameController.Instance.UpdateBomSize();
                }
                break;
            case 1:
                GameController.Instance.CongDiem(50, transform.position);
                break;
            case 2:
                if(GameController.Instance.NumBomb<5) {
                    GameController.Instance.NumBomb++;
                    GameController.Instance.CurNumBomb++;
                    GameController.Instance.UpdateNumBomb();
                }
                break;
            case 3:
                if(GameController.Instance.Life < 5) {
                    GameController.Instance.Life++;
                    GameController.Instance.UpdateLife();
                }
                break;
            case 4:
                GameController.Instance.TimePlay += 15;
                GameController.Instance.UpdateTime();
                break;
            case 5:
                if(GameController.Instance.NumSpeed < 5) {
                    GameController.Instance.NumSpeed++;
                    GameController.Instance.UpdateSpeed();
                }
                break;
            case 6:
                break;
            case 7:
                break;
        }
        SoundController.Ins.PlaySoundEffect(2);
        gameObject.Recycle();
	}

}
