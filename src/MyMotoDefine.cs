/// <summary>
/// Holds shared constants for the player's own moto.
/// </summary>
public class MyMotoDefine
{
    //  自己摩托的编号 (MyMoto.m_nIndex)
    public const int s_MYMOTO = 8;
}
