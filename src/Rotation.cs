/*
 * Spins the attached object in fixed steps. Start captures a pivot (the object's position plus the
 * point offset) and one of the object's own axes at that moment. Update then applies angle degrees
 * about once every 0.02 seconds, either orbiting the pivot or turning in place.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
    public enum Mode
    {
        RotateAround,
        Rotate
    }

    public enum Axis
    {
        Up,
        Forward,
        Right
    }
    public Mode mode;

    public Axis axis;

    float m_nTime;

    public Vector3 point = Vector3.zero;

    private Vector3 pos = Vector3.zero;

    private Vector3 dir = Vector3.zero;

    public float angle = -1;
	// Use this for initialization
	void Start () {
        // Pivot and axis are read only here, so later movement of the object does not shift them.
        pos = transform.position + point;
        if (axis == Axis.Up)
        {
            dir = transform.up;
        }
        else if(axis == Axis.Forward)
        {
            dir = transform.forward;
        }
        else if (axis == Axis.Right)
        {
            dir = transform.right;
        }
	}
	
	// Update is called once per frame
	void Update () {
        m_nTime += Time.deltaTime;
        // At most one step runs per frame. For example, at 60 fps (deltaTime ≈ 0.0167) the sum
        // passes 0.02 every second frame, giving about 30 steps a second.
        if (m_nTime > 0.02f)
        {
            if (mode == Mode.RotateAround)
            {
                transform.RotateAround(pos, dir, angle);
            }
            else if(mode == Mode.Rotate)
            {
                transform.Rotate(dir, angle);
            }
            
            // Resetting to zero rather than subtracting 0.02 drops the leftover time.
            m_nTime = 0;
        }
    }
}
