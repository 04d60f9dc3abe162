/*
 * Secondary status values: idle, or an attack to the left, to the right, forward or by missile.
 */
namespace MyMotoSecondState
{
    public enum STATUS
    {
        NONE,
        IDLE,
        ATTACK_LEFT,
        ATTACK_RIGHT,
        ATTACK_FORWARD,
        ATTACK_MISSILE,
    }
}
