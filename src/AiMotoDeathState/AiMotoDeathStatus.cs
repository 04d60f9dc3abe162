/*
 * Status values for this state machine, from creation through walking, stopping and death to
 * follow and reset.
 */
namespace AiMotoDeathState
{
    public enum STATUS
    {
        NONE,
        CREATE,
        WALK,
        STOP,
        DEATH,
        FOLLOW,
        RESET,
    }
}
