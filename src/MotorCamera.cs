/*
 * Each frame eases the camera's yaw toward the target's, keeping yVelocity between frames, fixes
 * pitch at m_nAngle, and places it behind and above the target.
 */
using UnityEngine;



public class MotorCamera : MonoBehaviour {

	public Transform target;
	public Transform player;

	private float m_nSmooth;
	private float m_nDistance;
	private float m_nHaight;
	private float m_nAngle;
	private float yVelocity = 0.1f;

	void Start () {
		m_nSmooth = 0.3f;
		m_nDistance = 1.2f;
		m_nHaight = 1.3f;
		m_nAngle = 26;
	
	}
	
	void Update () {
		if( null == target ) 		
		{
			return;		
		}
		camera.fieldOfView = Mathf.Clamp( 60f, 60f, 75f );
		float y = Mathf.SmoothDampAngle( transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, m_nSmooth  );

		Vector3 v = target.position;
		v +=  Quaternion.Euler( m_nAngle, y, 0 ) * new Vector3( 0, 0 ,-m_nDistance );

		transform.eulerAngles = new Vector3( m_nAngle, y, 0 );

		// d points backward along the view, so the camera sits 3.3 units behind and m_nHaight
		// above the target.
		Vector3 d = transform.rotation*-Vector3.forward;
		transform.position = target.position + new Vector3( 0, m_nHaight, 0 ) + d * 3.3f;

	}
}
