/*
 * When an object tagged Explode enters this trigger, spawns a smoke prefab at this transform's
 * position and rotation and removes it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokeGenerateAfterDestroy : MonoBehaviour {
	public GameObject _instantiateSmoke;
    void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Explode")) {
			if (_instantiateSmoke != null) {  
				GameObject smoke = Instantiate (_instantiateSmoke , transform.position, transform.rotation) as GameObject;  
				StartCoroutine (SmkDestroy(smoke));
			}
		}
	}
	/// <summary>
	/// Waits in scaled time, so while timeScale is 0 the smoke is never destroyed.
	/// </summary>
	IEnumerator SmkDestroy(GameObject smoke){
		yield return new WaitForSeconds (0.5f);
		Destroy (smoke);
	}
}
