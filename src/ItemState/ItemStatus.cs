/*
 * Status values for item states: motion, attraction of gold, nitrogen or magnet, missile, weapons,
 * healing, shield, death.
 */
namespace ItemState
{
    public enum STATUS
    {
        NONE,
        CREATE,
        IDLE,
        PATROL,
        ROTATION,
        ZOOM,
        GOLD_ATTRACE,
        NITROGEN_ATTRACE,
        MAGNET_ATTRACE,
        MISSILE,
        BREACH,
        PICK_WEAPONS,
        THROW_WEAPONS,
        ADD_HP,
        SHIELD,
        DEATH,
    }
}
