/*
 * Gameover shows the game-over screen through GameBoard.
 */
using UnityEngine;



public class PlayerDie : MonoBehaviour {
    void Gameover() {
        GameBoard.Instance.ShowGameover();
    }

	
}
