using UnityEngine;

// A damage zone on an NPC's body. A head hit raises headBool, which NPCRegistry turns into a
// headshot bonus and clears.
public class LocationDamage : MonoBehaviour {

	public static bool headBool;
}
