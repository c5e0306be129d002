// Stand-in for the FPS-controller asset: the components and fields the scripts touch.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public Ironsights IronsightsComponent = new Ironsights ();
	public WeaponBehavior WeaponBehaviorComponent = new WeaponBehavior ();
}
public class Ironsights { public bool reloading; }
public class WeaponBehavior { public Vector3 weaponLookDirection; }
public class AI : MonoBehaviour { }
public class CharacterDamage : MonoBehaviour { }
public class NPCAttack : MonoBehaviour { }
