/*
 * Swaps the UISprite on this object through frames named by a base name plus 0 to count minus one,
 * moving one frame each time more than 0.04 seconds accumulate and wrapping to the first.
 */
using UnityEngine;
using System.Collections;

public class FrameAnimation : MonoBehaviour
{
    public  int m_nCount = 3;
    public string m_strName = string.Empty;
    private int m_nIndex;
    private float m_nTime;
    private ArrayList m_NameList = new ArrayList();

	void Start () {
	    for (int i = 0; i < m_nCount;i++ )
	    {
	        // With base "run" and count 3 the frames are "run0", "run1" and "run2".
	        m_NameList.Add(m_strName + "" + i);
	    }
	}
	// Update is called once per frame
	void Update () {

        m_nTime += Time.deltaTime;
        if (m_nTime > 0.04f)
        {
            transform.GetComponent<UISprite>().spriteName = m_NameList[m_nIndex].ToString();
            m_nIndex++;

            if (m_nIndex >= m_nCount)
            {
                m_nIndex = 0;
            }
            // Resetting to 0 drops any time past the threshold instead of carrying it into the
            // next frame.
            m_nTime = 0;
        }
	}

}
