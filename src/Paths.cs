/*
 * Moves target along the waypoints with DOTween, one four-second lap at linear speed, repeating
 * forever; SetOptions(true) closes the path and SetLookAt keeps target facing just ahead.
 */
using UnityEngine;
using DG.Tweening;

public class Paths : MonoBehaviour
{
    public Transform target;
    public PathType pathType = PathType.CatmullRom;

    public Vector3[] waypoints = new[] {
			new Vector3(4, 2, 6),
			new Vector3(8, 6, 14),
			new Vector3(4, 6, 14),
			new Vector3(0, 6, 6),
			new Vector3(-3, 0, 0)
		};

    void Start()
    {
        var tween = target.DOPath(waypoints, 4, pathType)
            .SetOptions(true)
            .SetLookAt(0.001f);
        tween.SetEase(Ease.Linear).SetLoops(-1);
    }
}
