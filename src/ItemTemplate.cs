//  道具模版：ItemTemplateManager.m_Create 填写
public class ItemTemplate
{
    public int m_nId;
    public string m_strName;
    public int m_nType;
    public int m_nBreach;
    public string m_strMesh;
    public string m_strUimesh;
    public string m_strShow_Effect;
    public int m_nHp;
    public int m_nRelive;
    /// <summary>
    /// Float array that sizes the item's collider; the length of the array is set by whoever fills
    /// it.
    /// </summary>
    public float[] m_nCollider_Size;
    public int m_nPrice;
}
