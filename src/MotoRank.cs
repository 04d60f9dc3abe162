//  名次计算用：摩托编号和已跑距离 (Scene.m_MotoCurrentRank 按距离从大到小排序)
public class MotoRank
{
    public int Index;
    public float Distance;

    /// <summary>
    /// Plain holder: both fields are public, so a distance can be updated without building a new
    /// entry.
    /// </summary>
    public MotoRank(int index, float distance)
    {
        Index = index;
        Distance = distance;
    }
}
