// Stand-in for the MeleeWeaponTrail plug-in: it keeps whether the weapon emits its trail and whether
// the trail is shown; nothing is drawn.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
    public bool m_TrailActive;
    public void SetTrailActive(bool active) { m_TrailActive = active; }
}
