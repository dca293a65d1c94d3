using UnityEngine;



public class PlayerDie : MonoBehaviour {
	public PlayerDie () {
		
	}
	
    /// <summary>
    /// Has no callers in this class.
    /// </summary>
    void Gameover() {
        GameBoard.Instance.ShowGameover();
    }

	
}
