/*
 * Keeps the main camera on the player each frame, clamped so the view stays over the block grid
 * plus a one-block margin.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	
	public  float Left, Right,Up, Down;
	Transform _cam;
	Vector3 newPos;
	void Start () 
	{
		newPos.z=-10;
		_cam = Camera.main.transform;
	}
	
	void Update () 
	{
		// The limits sit half a view in from the grid edges, minus one block; for example,
		// orthographic size 5, aspect 1.6 and BlockSize 1 give Left 7.
		float x = GameController.Instance.BlockSize * GameController.Instance.NumCol;
		float y = -GameController.Instance.BlockSize * GameController.Instance.NumRow;
		Up = -Camera.main.orthographicSize + GameController.Instance.BlockSize;
		Down = y + Camera.main.orthographicSize - GameController.Instance.BlockSize;
		Left = Camera.main.orthographicSize * Camera.main.aspect - GameController.Instance.BlockSize;
		Right = x - Camera.main.orthographicSize * Camera.main.aspect + GameController.Instance.BlockSize;
		MoveCamera (1);
	}
	public void MoveCamera(int direct)
	{
		newPos = GameController.Instance.Player.transform.position;
		newPos.z = -10;
		// If the grid is smaller than the view, Left exceeds Right, and the later check pins x to
		// Right; y is likewise pinned to Down.
		if (newPos.x < Left)
			newPos.x = Left;
		if (newPos.x > Right)
			newPos.x=Right;
		if (newPos.y > Up)
			newPos.y = Up;
		if (newPos.y < Down)
			newPos.y = Down;
		_cam.position = newPos;
	}
}
