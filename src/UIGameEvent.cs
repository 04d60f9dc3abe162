/*
 * Passes NGUI's OnClick and OnPress messages on to the assigned delegates, adding m_nIndex so that
 * one handler can serve many buttons. A message with no delegate set is ignored.
 */
using UnityEngine;

//按钮事件：NGUI向被点击的对象发送OnClick/OnPress消息，转给窗口脚本的处理函数
public class UIGameEvent : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go, int index);
	public delegate void BoolDelegate(GameObject go, bool state, int index);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public int m_nIndex;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject, m_nIndex);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed, m_nIndex);
	}
}
