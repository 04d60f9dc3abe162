/*
 * Status values for the car state machine, from creation through walking to death and ejection.
 */
namespace CarState
{
    public enum STATUS
    {
        NONE,
        CREATE,
        IDLE,
        WALK,
        STOP,
        DEATH,
        EJECT,
    }
}
