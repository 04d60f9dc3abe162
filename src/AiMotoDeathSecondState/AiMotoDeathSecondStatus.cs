/*
 * Status values for this secondary state machine: none, idle, or three attack directions.
 */
namespace AiMotoDeathSecondState
{
    public enum STATUS
    {
        NONE,
        IDLE,
        ATTACK_LEFT,
        ATTACK_RIGHT,
        ATTACK_FORWARD,
    }
}
