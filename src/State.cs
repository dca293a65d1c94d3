using UnityEngine;

/// <summary>
/// The carousel slot, 0 to 4, that a map card stands in; mapcontrol moves it.
/// </summary>
public class State : MonoBehaviour
{
    public int IndexState;
}
