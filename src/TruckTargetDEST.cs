/*
 * When the truck reaches this trigger, ends driving and hands control back to the on-foot player.
 * It freezes the truck, turns off the truck camera and controls, and turns on the player, weapon,
 * controls and cameras. It then moves the player to CharacterPoint and shows the next objective.
 */
using UnityEngine;
using UnityEngine.UI;
public class TruckTargetDEST : MonoBehaviour {
	public Rigidbody Truck;
	public GameObject TruckControl;
	public GameObject TruckCamera;
	public GameObject FPSPlayer;
	public GameObject FPSWeapon;
	public GameObject PlayerControl;
	public GameObject PlayerCamera;
	public GameObject PlayerWeaponCamera;
	public GameObject CharacterPoint;
	public GameObject Objective2;

	void OnTriggerEnter (Collider other){
		if (other.tag.Equals ("Truck")) {
			Truck.isKinematic = true;
			TruckCamera.SetActive (false);
			TruckControl.SetActive (false);
			FPSPlayer.SetActive(true);
			FPSWeapon.SetActive (true);
			PlayerControl.SetActive (true);
			PlayerCamera.GetComponent<Camera> ().enabled = true;
			PlayerWeaponCamera.GetComponent<Camera> ().enabled = true;
			FPSPlayer.transform.position = CharacterPoint.transform.position;
			Objective2.SetActive(true);
			// Turning on the player camera's AudioListener moves audio listening back to the
			// player.
			PlayerCamera.GetComponent<AudioListener>().enabled = true;
			// Deactivating this trigger makes the handover happen once.
			this.gameObject.SetActive (false);
		}
	}
}
