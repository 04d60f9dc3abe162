/*
 * Status values that the states of the player's motorbike write into m_eStatus on entry, such as
 * READY, JUMP, STOP and DEATH.
 */
namespace MyMotoState
{
    public enum STATUS
    {
        NONE,
        CREATE,
        READY,
        RESET,
        WALK,
        MOVE_LEFT,
        MOVE_RIGHT,
        LINE_WALK,
        LINE_MOVE_LEFT,
        LINE_MOVE_RIGHT,
        JUMP_LEFT,
        JUMP_RIGHT,
        JUMP,
        STOP,
        DEATH,
    }
}
