/*
 * Uses the same stepped rotation as Rotation. On each step it also locates two headlight objects
 * under the first child and fades them according to how far the object's forward axis has turned
 * from world -Z. Acos of a dot product gives that angle, and the sign of a second dot product with
 * world -X gives the side. Inside the bands 70–80 and 90–100 degrees, the brightness falls
 * linearly to black. Angles of 100 degrees or more, or a zero side value, turn both lights off.
 */
using UnityEngine;

public class RotationMoto : MonoBehaviour {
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

    GameObject headlight1 = null;

    GameObject headlight2 = null;

    GameObject taillight1 = null;

    GameObject taillight2 = null;

    float m_nTime;

    public Vector3 point = Vector3.zero;

    private Vector3 pos = Vector3.zero;

    private Vector3 dir = Vector3.zero;

    public float angle = -1;

    /// <summary>
    /// World -Z, compared against the object's forward direction.
    /// </summary>
    Vector3 screenOut = new Vector3(0, 0, -1);

    /// <summary>
    /// World -X. Its dot product with forward only supplies the sign that picks the side.
    /// </summary>
    Vector3 screenLeft = new Vector3(-1, 0, 0);
	// Use this for initialization
	void Start () {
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

            // The path is looked up again on every step: child 0, then "moto", then "TurnNode",
            // then the named light.
            headlight1 = transform.GetChild(0).Find("moto").Find("TurnNode").Find("headlight1").gameObject;
            headlight2 = transform.GetChild(0).Find("moto").Find("TurnNode").Find("headlight2").gameObject;
            if (headlight1 != null)
            {
                // Both vectors have unit length, so the dot product is the cosine between them.
                // For example, forward = (0,0,-1) gives 1 (0°), and forward = (-1,0,0) gives 0
                // (90°) with fSide = 1.
                float fCos = Vector3.Dot(screenOut, transform.forward.normalized);
                float fSide = Vector3.Dot(screenLeft, transform.forward.normalized);
                // Acos returns 0 to π, so fAngle lies between 0 and 180 degrees.
                float fAngle = Mathf.Acos(fCos) * Mathf.Rad2Deg;

                if (fSide > 0)
                {
                    //更加右偏
                    if (fAngle >= 100 && fAngle < 180)
                    {
                        headlight1.SetActive(false);
                        headlight2.SetActive(false);
                    }
                    else if (fAngle >= 90 && fAngle < 100)
                    {
                        headlight1.SetActive(true);

                        float fColorN = 1 - (fAngle - 90) / 10;

                        Color c = new Color(fColorN, fColorN, fColorN, 1);
                        headlight1.renderer.material.SetColor("_Color", c);
                    }
                    else if (fAngle >= 70 && fAngle < 80)
                    {
                        headlight2.SetActive(true);

                        float fColorN = 1 - (fAngle - 70) / 10;

                        Color c = new Color(fColorN, fColorN, fColorN, 1);
                        headlight2.renderer.material.SetColor("_Color", c);
                    }
                }
                else if (fSide < 0)
                {
                    //更加左偏
                    if (fAngle >= 100 && fAngle < 180)
                    {
                        headlight1.SetActive(false);
                        headlight2.SetActive(false);
                    }
                    else if (fAngle >= 90 && fAngle < 100)
                    {
                        headlight1.SetActive(true);

                        float fColorN = 1 - (fAngle - 90) / 10;

                        Color c = new Color(fColorN, fColorN, fColorN, 1);
                        headlight1.renderer.material.SetColor("_Color", c);

                        headlight2.SetActive(false);
                    }
                    else if (fAngle >= 70 && fAngle < 80)
                    {
                        headlight2.SetActive(true);

                        float fColorN = 1 - (fAngle - 70) / 10;

                        Color c = new Color(fColorN, fColorN, fColorN, 1);
                        headlight2.renderer.material.SetColor("_Color", c);
                    }
                }
                else
                {
                    headlight1.SetActive(false);
                    headlight2.SetActive(false);
                }

                
            }
            
            m_nTime = 0;
        }
    }
}
