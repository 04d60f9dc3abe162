/*
 * Controls a two-sided dialog panel. Awake caches both text panels, their frames and a background,
 * registers with the Client, and hides everything. Callers pick a side, set its text and frame
 * width, and position the window. Each background click advances a counter that m_GetIndex reads
 * and m_SetIndex resets.
 */
using UnityEngine;

public class UiDialog : MonoBehaviour {
    private Client m_Client;

    private GameObject m_Win;

    private GameObject m_Panel1;
    private GameObject m_Panel2;

    private UILabel m_Label1;
    private UILabel m_Label2;

    private UISprite m_LFrame;
    private UISprite m_RFrame;

    private int m_nIndex;

    private GameObject m_Bg;

    void Awake()
    {
        m_Client = Client.m_GetInstance();
        m_Client.m_DialogWin = this;

        // GameObject.Find only finds active objects, so the panel is looked up before it is
        // deactivated at the end of Awake.
        m_Win = GameObject.Find("DialogPanel");
        m_Bg = m_Win.transform.Find("bg").gameObject;
        m_Panel1 = m_Win.transform.Find("Panel1").gameObject;
        m_Panel2 = m_Win.transform.Find("Panel2").gameObject;

        m_Label1 = m_Win.transform.Find("Panel1").Find("text").GetComponent<UILabel>();
        m_Label2 = m_Win.transform.Find("Panel2").Find("text").GetComponent<UILabel>();

        m_LFrame = m_Panel1.transform.Find("frame").GetComponent<UISprite>();
        m_RFrame = m_Panel2.transform.Find("frame").GetComponent<UISprite>();

        m_Bg.GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(m_Btn_Event);
        m_Bg.SetActive(false);
        m_Panel1.SetActive(false);
        m_Panel2.SetActive(false);
        m_Win.SetActive(false);
    }

    public void m_SetPanelVisibility(int index)
    {
        // Exactly one panel is shown: index 1 shows Panel1, and any other value, such as 2, shows
        // Panel2, because Panel2 takes the opposite of Panel1's own active flag.
        m_Panel1.SetActive(index == 1);
        m_Panel2.SetActive(!m_Panel1.activeSelf);
    }

    public void m_SetObjActive(bool active)
    {
        m_Win.SetActive(active);
    }

    public void m_SetPos(Vector3 pos)
    {
        m_Win.transform.localPosition = pos;
    }

    /// <summary>
    /// Index 1 targets Panel1 and 2 targets Panel2; other values change nothing. m_SetFrameSize
    /// uses the same mapping.
    /// </summary>
    public void m_SetText(int index, string text)
    {
        if (index == 1)
            m_Label1.text = text;
        else if (index == 2)
            m_Label2.text = text;
    }

    public void m_SetFrameSize(int index, int w)
    {
        if (index == 1)
            m_LFrame.width = w;
        else if (index == 2)
            m_RFrame.width = w;
    }

    private void m_Btn_Event(GameObject obj, int index)
    {
        // Each background click only adds one to m_nIndex; nothing else reacts here.
        m_nIndex++;
    }

    public int m_GetIndex()
    {
        return m_nIndex;
    }

    public void m_SetIndex(int value)
    {
        m_nIndex = value;
    }

    public void m_SetBg(bool show)
    {
        m_Bg.SetActive(show);
    }

}
