/*
 * A grid block holding gift, bomb and burn flags; Init copies its y into z so that its depth
 * follows its height.
 */
using UnityEngine;
using DG.Tweening;

public class BlockScript : CellInfor
{
	public GiftScript Gift;
	public BomScript Bom;
	public bool IsBom;
	public bool IsBurnEffect;
	public int IdGift;
	Vector3 _pos;

	public void Init(int id=0)
	{
		Vector3 v = transform.position;
		v.z = v.y;
		transform.position = v;
	}

	public void SetState(int id)
	{
		Id = id;
		transform.GetChild (0).gameObject.SetActive(false);
	}

	public void ShowGift()
	{
		// Fades the Animation sprite to GameController's HideColor over one second, then back to
		// white over 0.3 s after a five-second delay.
		transform.FindChild ("Animation").GetComponent<SpriteRenderer>().material.DOColor (GameController.Instance.HideColor, 1).OnComplete (() => {
			transform.FindChild ("Animation").GetComponent<SpriteRenderer>().material.DOColor (Color.white, 0.3f).SetDelay (5);
		});
		transform.DORestart (true);
	}
}
