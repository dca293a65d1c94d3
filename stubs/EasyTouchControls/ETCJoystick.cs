// Stand-in for the Easy Touch Controls joystick and d-pad.
using UnityEngine;
using UnityEngine.Events;

public class ETCAxis
{
    public float axisValue;
}

/// <summary>Sends onMove each frame the stick is off centre and onMoveEnd when it comes back.</summary>
public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
    public UnityEvent onMove = new UnityEvent();
    public UnityEvent onMoveEnd = new UnityEvent();
    /// <summary>A hidden control takes no touches.</summary>
    public bool visible = true;
    bool _moving;

    /// <summary>Where the finger holds the stick, each axis from -1 to 1.</summary>
    public void SetAxis(float x, float y)
    {
        axisX.axisValue = x;
        axisY.axisValue = y;
    }

    void Update()
    {
        if (visible && (axisX.axisValue != 0 || axisY.axisValue != 0))
        {
            _moving = true;
            onMove.Invoke();
        }
        else if (_moving)
        {
            _moving = false;
            onMoveEnd.Invoke();
        }
    }
}

public class ETCDPad : ETCJoystick
{
}
