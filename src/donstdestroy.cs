/*
 * Keeps the first instance alive across scene loads and destroys any later duplicates as soon as
 * they wake.
 */
using UnityEngine;

public class donstdestroy : MonoBehaviour {
public static donstdestroy Instance;
	void Awake(){
		if (Instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}
	}
}
