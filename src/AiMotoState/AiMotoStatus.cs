/*
 * Status values for this motorbike state machine, from creation and readiness through walking,
 * hits and jumps.
 */
namespace AiMotoState
{
    public enum STATUS
    {
        NONE,
        CREATE,
        IDLE,
        RESET,
        WALK,
        HIT,
        STOP,
        JUMP_LEFT,
        JUMP_RIGHT,
        JUMP,
        READY,
    }
}
