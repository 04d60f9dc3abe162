/*
 * Shows a short message. Awake registers this component with the Client, finds the PromptWin
 * object and its text label, and hides the window. Update hides the window again once it has been
 * shown for 2 seconds.
 */
using UnityEngine;

//提示窗口：显示一条消息，2秒后关闭
public class PromptWin : MonoBehaviour
{
    private Client m_Client;
    private GameObject m_Win;
    private UILabel m_Label;
    private float m_fTime;

    void Awake()
    {
        m_Client = Client.m_GetInstance();
        m_Client.m_PromptWin = this;

        m_Win = GameObject.Find("PromptWin");
        m_Label = m_Win.transform.Find("text").GetComponent<UILabel>();
        m_Win.SetActive(false);
    }

    public void m_Open(string text)
    {
        m_Label.text = text;
        m_Win.SetActive(true);
        // Opening the window again while it is visible restarts the full 2 seconds.
        m_fTime = 0.0f;
    }

    void Update()
    {
        if (m_Win.activeSelf)
        {
            m_fTime += Time.deltaTime;
            if (m_fTime >= 2.0f)
            {
                m_Win.SetActive(false);
            }
        }
    }
}
