/*
 * Holds the Image of one page-indicator dot that PageLevelScript recolors.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotItem : MonoBehaviour
{
	public Image Img;
}
