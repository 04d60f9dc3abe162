/*
 * Moves an ejected object after one of the public eject calls has set an initial velocity and spin
 * rate. Until then Update does nothing. Afterwards, every frame, Comm.G lowers the vertical
 * velocity, the position advances by velocity times frame time, and the object turns about its
 * local x axis.
 */
using UnityEngine;

//击飞：车手、摩托或汽车被撞出赛道后，按抛物线飞出(车手和汽车翻滚)，直到组件被移除或对象被隐藏
//车手是摩托的子节点，随摩托一起飞出，他的速度是相对摩托的
public class Projectile : MonoBehaviour
{
	private bool m_bEject = false;
	private Vector3 m_vVelocity = Vector3.zero;
	private float m_nSpin = 0f;		//每秒翻滚角度

	//被武器击落的车手
	public void m_EjectPlayerByWeapon()
	{
		m_Eject(Vector3.up * 5f - transform.forward * 3f, 360f);
	}

	//被武器击飞的摩托，dir为远离摄像机的方向
	public void m_EjectAiMotoDeathByWeapon(Vector3 dir)
	{
		m_Eject(dir.normalized * 10f, 0f);
	}

	//被导弹炸飞的车手
	public void m_EjectPlayerByMissile()
	{
		m_Eject(Vector3.up * 6f - transform.forward * 3f, 720f);
	}

	//被导弹炸飞的摩托
	public void m_EjectAiMotoDeathByMissile()
	{
		m_Eject(Vector3.up * 10f + transform.forward * 5f, 0f);
	}

	//被撞飞的汽车
	public void m_EjectCar()
	{
		m_Eject(Vector3.up * 10f + transform.forward * 15f, 270f);
	}

	void m_Eject(Vector3 vVelocity, float nSpin)
	{
		m_vVelocity = vVelocity;
		m_nSpin = nSpin;
		m_bEject = true;
	}

	void Update()
	{
		if (!m_bEject)
			return;

		float nTime = Time.deltaTime;
		// For example, with an upward speed of 10 the object peaks after 10 / 9.8 ≈ 1.02 s.
		m_vVelocity.y -= Comm.G * nTime;
		transform.position += m_vVelocity * nTime;
		transform.Rotate(-m_nSpin * nTime, 0f, 0f);
	}
}
