/*
 * When the player enters this trigger, turns on the boss's AI, damage and attack components and
 * activates its destination object.
 */
using UnityEngine;

public class RunBoss : MonoBehaviour {
	public GameObject Boss;
	public GameObject BossDestination;
    void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player")) {
			Boss.GetComponent<AI> ().enabled = true;
			Boss.GetComponent<CharacterDamage> ().enabled = true;
			Boss.GetComponent<NPCAttack> ().enabled = true;
			BossDestination.SetActive (true);
		}
	}
}
