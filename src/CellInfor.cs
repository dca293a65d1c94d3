/*
 * Base component holding a grid cell's row, column and id.
 */
using UnityEngine;

[System.Serializable]
public class CellInfor : MonoBehaviour
{
	public int Row;
	public int Coll;
	public int Id;
}
