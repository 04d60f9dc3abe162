//  摩托车模版：MotoTemplateManager.m_Create 填写
public class MotoTemplate
{
    public int m_nId;
    public string m_strName;
    public int m_nType;
    public string m_strUimesh;
    public int m_nDiamond_Price;     //解锁价格(金币)
    public string m_strMesh;
    public int m_nAdd_Speed;         //加速度
    /// <summary>
    /// Indexed by level, like m_nHp and the two upgrade arrays below, so each of the four arrays
    /// needs an entry for every level used.
    /// </summary>
    public float[] m_nSpeed;         //各等级速度
    public int[] m_nHp;              //各等级血量
    public int[] m_nExp_Update;      //升级所需经验
    public int[] m_nGold_Update;     //升级所需金币
    public string m_strDes;
    public int m_nAimoto;            //1 AI摩托
}
