/*
 * On start, types InstructionsMessage into InstructionsText one character at a time, playing a
 * sound for each letter, then stops the sound and shows the OK button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gotolevel : MonoBehaviour {
	public Text InstructionsText;
	public GameObject Ok_Button;
	public string  InstructionsMessage = "";

	void Start () {
		Instructions ();
	}
	public void Instructions(){
		// Starting the coroutine by name means StopCoroutine("AutoTyping") can stop it. Each call
		// starts a new run, which does not clear text that is already there.
		StartCoroutine ("AutoTyping");
	}
	IEnumerator AutoTyping (){
		string Instructions = InstructionsMessage;
		int x = 0;
		while (x < Instructions.Length) {
			char letter = Instructions [x];
			InstructionsText.text = InstructionsText.text + letter;
			InstructionsText.GetComponent<AudioSource> ().Play ();
			// Each letter waits 0.085 s, so a 20-character message takes about 1.7 seconds.
			yield return new WaitForSeconds (0.085f);
			x++;
		}
		InstructionsText.GetComponent<AudioSource> ().Stop ();
		Ok_Button.SetActive (true);
	}
}
