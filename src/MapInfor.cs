/*
 * Serializable data pairing tile sprites with their tile names for a map.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TileInfor 
{
	public Sprite Img;
	public TileNames Name;
}
[System.Serializable]
public class MapInfor
{
	public List<TileInfor> TilesImg;
}
