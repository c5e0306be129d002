/*
 * Empty script with no members; only its inherited enabled flag carries state.
 */
using UnityEngine;

public class CarInOutControl : MonoBehaviour {
}
