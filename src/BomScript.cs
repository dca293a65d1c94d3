/*
 * A bomb cell that counts down once enabled, then plays a sound, passes itself to
 * GameController.SetBurnEffect and destroys itself.
 */
using UnityEngine;

public class BomScript : CellInfor {
	public int BomSize;
	int _time=2;
	void OnEnable()
	{
		CancelInvoke("CountDown");
		InvokeRepeating ("CountDown", 0, 1.1f);
		_time = 2;
	}
	void CountDown()
	{
		// Calls come at 0, 1.1 and 2.2 s, so with _time at 2 the burn lands about 2.7 s after
		// enabling.
		if(_time==0)
		{
			CancelInvoke("CountDown");
			Invoke("Burn",0.5f);
		}
		else
			_time--;
	}
	public void ImmediatelyBurn()
	{
		CancelInvoke ("CountDown");
		Burn ();
	}
	void Burn()
	{
		SoundController.Ins.PlaySoundEffect (1);
		// effect
		GameController.Instance.SetBurnEffect (this);
		DestroyObject (gameObject);

	}
}
