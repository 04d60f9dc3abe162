// Stand-in for the NGUI plug-in: the widgets keep what the game sets (text, sprite, fill, width, depth,
// slider value), TweenScale scales over its duration in the frame loop, UICamera is the UI camera.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public Flip flip = Flip.Nothing;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
    /// <summary>Would size the widget to its sprite's pixels; there is no atlas here, so the size stays.</summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 480;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset = Vector2.zero;
}

public class UICamera : MonoBehaviour
{
    /// <summary>The camera that draws the UI.</summary>
    public static Camera currentCamera
    {
        get
        {
            UICamera ui = (UICamera)Object.FindObjectOfType(typeof(UICamera));
            return ui == null ? null : ui.GetComponent<Camera>();
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    float m_Factor;
    int m_Direction;

    public void PlayForward() { m_Direction = 1; enabled = true; }

    void Update()
    {
        if (m_Direction == 0) return;
        m_Factor += m_Direction * Time.deltaTime / duration;
        if (m_Factor >= 1f || m_Factor <= 0f)
        {
            if (style == Style.Once) { m_Factor = Mathf.Clamp01(m_Factor); m_Direction = 0; }
            else if (style == Style.Loop) m_Factor -= Mathf.Floor(m_Factor);
            else { m_Factor = Mathf.Clamp01(m_Factor); m_Direction = -m_Direction; }
        }
        OnUpdate(m_Factor);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = from + (to - from) * factor; }
}

public static class NGUITools
{
    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }
}
