/*
 * When an object tagged AI enters this trigger, freezes both cars and reveals the second
 * objective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopCarAgent : MonoBehaviour {
	public Rigidbody PlayerAICar;
	public Rigidbody PlayerCar;
	public GameObject Objective2;
	public bool kinematic;
	void Awake(){
	}
	void ShowUnityAd(){
	}
	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("AI")) {
			// Making both bodies kinematic stops physics from moving them any further.
			PlayerAICar.isKinematic = true;
			PlayerCar.isKinematic = true;
			Objective2.SetActive (true);
				// Turns off every MonoBehaviour and AudioSource on the AI car's object, which
				// stops its scripts from running and its sounds from playing.
				MonoBehaviour[] scripts = PlayerAICar.gameObject.GetComponents<MonoBehaviour>(); 
				AudioSource[] audios = PlayerAICar.gameObject.GetComponents<AudioSource> ();
				for (int i = 0; i < scripts.Length; i++) {
					scripts [i].enabled = false;
				}
				for (int j = 0; j < audios.Length; j++) {
					audios [j].enabled = false;
				}
		}
	
	}
	IEnumerator cleared(){
		yield return new WaitForSeconds (1f);
		AudioListener.pause = true;
		ConsoliAds.Instance.ShowInterstitial (4);
		Time.timeScale = 0f;
	}
}
