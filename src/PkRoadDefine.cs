//  死亡摩托向前移动的路点个数
public class PkRoadDefine
{
    /// <summary>
    /// These are used as Random.Range int bounds, whose upper bound is exclusive, so 15..20 gives
    /// 15 to 19 points.
    /// </summary>
    public const int POINT_DISTRANCE_15 = 15;
    public const int POINT_DISTRANCE_20 = 20;
    public const int POINT_DISTRANCE_30 = 30;
    public const int POINT_DISTRANCE_35 = 35;
    public const int POINT_DISTRANCE_40 = 40;
    public const int POINT_DISTRANCE_45 = 45;
}
