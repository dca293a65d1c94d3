/*
 * Removes the monster death effect by recycling its game object.
 */
using UnityEngine;

public class MonsterDieEffect : MonoBehaviour {

	public void RemoveEffect() {
        this.gameObject.Recycle();
	}

}
