/// <summary>
/// 有限状态机：退出当前状态，进入新状态；每帧执行当前状态
/// </summary>
public class StateMachine<T>
{
    private State<T> m_pCurrentState;

    public StateMachine(T owner)
    {
    }

    /// <summary>
    /// The old state's Exit runs before the new state's Enter. Passing the current state again
    /// re-enters it and resets its fields. Passing null throws at Enter.
    /// </summary>
    public void ChangeState(State<T> pNewState)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Exit();
        }

        m_pCurrentState = pNewState;
        m_pCurrentState.Enter();
    }

    /// <summary>
    /// Does nothing until the first ChangeState.
    /// </summary>
    public void Update(float nTime)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Execute(nTime);
        }
    }
}
