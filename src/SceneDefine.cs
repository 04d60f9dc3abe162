public class SceneDefine
{
    //  跟随位置: m_nFollow 1 接近; 跟随方向 -1 左 1 右 (也是 MyMoto.m_ThreePos 的右位下标)
    public enum SCENEVALUE
    {
        RIGHTPOS = 1,
        /// <summary>
        /// Same value as RIGHTPOS, so the two compare equal and cannot both be switch cases.
        /// </summary>
        MYRIGHTPOS = 1,
        MYLEFTPOS = -1,
    }

    //  AiMoto.m_SpeedFlag 的参数
    public enum SPEED_TYPE
    {
        TYPE_AIMOTO_SPEED_DOWN = -1,
        TYPE_AIMOTO_SPEED_UP = 1,
        TYPE_AIMOTO_SPEED_NOMAL = 2,
    }
}
