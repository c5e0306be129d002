/*
 * Counts a level time limit down each frame and shows it as minutes and seconds. At zero it starts
 * a delayed failure sequence that shows the failed menu, pauses audio, requests an interstitial
 * and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Timer : MonoBehaviour {
    public float TimeOfLevel;
	public Text time;
	public GameObject LevelFailedMenu;
	void Awake(){

	}
	
	void Update () {
		
		TimeOfLevel = TimeOfLevel - Time.deltaTime;
		
		if (TimeOfLevel > 0) {
			time.text = ToMinutesSeconds((int)TimeOfLevel);
		
		} else if (TimeOfLevel <= 0) {
			StartCoroutine (this.LevelFailed ());
			// Disabling the component stops Update, so the coroutine is started only once. The
			// coroutine itself keeps running.
			enabled = false;
		}

	}

	/// <summary>
	/// Splits whole seconds and zero-pads them, so 125 becomes "2 : 05" and 130 becomes "2 : 10".
	/// </summary>
	string ToMinutesSeconds (int time)
	{
		int minutes = time / 60;
		int seconds = time % 60;
		if (seconds >= 10)
			
			return minutes + " : " + seconds;
		else
			
			return minutes + " : 0" + seconds;
		
		
	}
	IEnumerator LevelFailed(){
		yield return new WaitForSeconds (0.4f);
		AudioListener.pause = true;
		LevelFailedMenu.SetActive (true);
		ConsoliAds.Instance.ShowInterstitial (5);
		Time.timeScale = 0f;

	}
	void ShowUnityAd(){
	}
}
