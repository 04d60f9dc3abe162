/// <summary>
/// 状态基类：场景、摩托、车辆、道具的每个状态都从它派生
/// </summary>
public abstract class State<T>
{
    // 状态所属对象
    public T m_pOwner;
    // 状态内的步骤（-1 表示结束）
    public int m_nTick;
    // 计时器
    public float m_nTime;
    public float m_nTimeMax;
    // 计时器超时时累计的时间
    public float m_nTimeCount;
    // 帧计数
    public int m_nFrame;

    /// <summary>
    /// Empty defaults let a state override only the hooks it needs.
    /// </summary>
    public virtual void Enter()
    {
    }

    public virtual void Execute(float nTime)
    {
    }

    public virtual void Exit()
    {
    }
}
