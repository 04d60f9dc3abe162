//  礼包模版：GiftTemplateManager.m_Create 填写
public class GiftTemplate
{
    public int m_nId;
    public string m_strName;
    public int m_nSdk_Id;
    public string m_strIcon;
    public string m_strIcon_Shop;
    public string m_strLogo;
    public float[] m_nPrice;
    /// <summary>
    /// One inner pair for each content entry, so a gift holding two kinds of reward has an
    /// m_nContent.Length of 2.
    /// </summary>
    public int[][] m_nContent;       //{类型, 数量}
    public int m_nFrame;
    public string m_strDes_Flag;
    public string m_strDes;
}
