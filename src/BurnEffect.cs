/*
 * A one-cell burn whose circle trigger is live for only 0.3 s, killing monsters and recycling
 * removable gifts it touches; after LifeTime seconds it clears IsBurnEffect on the block at the
 * Row and Coll given to SetCell, then destroys itself.
 */
using UnityEngine;

public class BurnEffect : CellInfor 
{
	public float LifeTime=1;
	void OnEnable()
	{
		GetComponent<CircleCollider2D> ().enabled = true;
		Invoke ("HideObject", LifeTime);
		Invoke ("DisableCollider",0.3f);
	}
	void DisableCollider()
	{
		GetComponent<CircleCollider2D> ().enabled = false;
	}

	public void HideObject()
	{
		CancelInvoke ("HideObject");
		GameController.Instance.Blocks [Row, Coll].IsBurnEffect = false;
		GameObject.DestroyObject (gameObject);
	}
	public void SetCell(int row,int coll)
	{
		Row = row;
		Coll = coll;
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "Monster") {
			GameController.Instance.KillMonster(coll);
		}
		else if (coll.tag == "Gift") {
			if(coll.GetComponent<GiftScript>().CanRemove)
			coll.gameObject.Recycle();
		}
	}
}
