/*
 * Tracks the straight-line gap between this object and the AI car and drives the on-screen
 * distance readout, the fill bar and the too-near and too-far warnings from it. When the bar hits
 * either end, a one-time failure sequence disables player control, shows the failed panel, pauses
 * audio, requests an interstitial and freezes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerDistance : MonoBehaviour {

	public Rigidbody PlayerAICar;
	public GameObject LevelFailed;
	public Text DistanceText;
	public Image BarLeft;
	float dist;
	public StopCarAgent StopAgentCarScript;
	public GameObject TooNearText;
	public GameObject TooFarText;
	public GameObject RFPSControl;
	bool isOver;
	void Awake () {
	}
	
	void Start () {
		// Enables the door trigger script on the child named DoorTriggers once the scene starts.
		transform.FindChild ("DoorTriggers").GetComponent<CarInOutControl> ().enabled = true;
	}
	
	void Update () {
		// The cast truncates the distance, so 7.9 units reads as 7.
		dist = (int)Vector3.Distance (this.transform.position, PlayerAICar.transform.position);
		DistanceText.text = "" + dist;
		// The fill is dist / 50, and the Image clamps it to 0..1. A distance of 7 gives 0.14 and
		// shows the too-near warning, a distance of 33 gives 0.66 and shows the too-far warning,
		// and 50 or more gives 1.
		BarLeft.fillAmount = 2 * dist / 100f;
		if (BarLeft.fillAmount <= 0.15f) {
			TooNearText.SetActive (true);
		} else if (BarLeft.fillAmount >= 0.15f) {
			TooNearText.SetActive (false);
		}
		if (BarLeft.fillAmount >= 0.65f) {
			TooFarText.SetActive (true);
		} else if (BarLeft.fillAmount <= 0.65f) {
			TooFarText.SetActive (false);
		}
		// Failure fires at a distance under one unit (fill 0) or at 50 or more (fill 1). isOver
		// makes sure the coroutine starts only once.
		if ((BarLeft.fillAmount == 0f || BarLeft.fillAmount == 1f) && !isOver) {
			isOver = true;
			StartCoroutine(Failed ());
		}
		
	}
	void ShowUnityAd(){
	}
	IEnumerator Failed(){
		yield return new WaitForSeconds (1.2f);
		RFPSControl.SetActive (false);
		LevelFailed.SetActive (true);
		AudioListener.pause = true;
		yield return new WaitForSeconds (0.5f);
		ConsoliAds.Instance.ShowInterstitial (5);
		Time.timeScale = 0f;
	}
	IEnumerator tooNear(){
		yield return new WaitForSeconds (0.5f);
		TooNearText.SetActive (true);
	}
	IEnumerator tooFar(){
		yield return new WaitForSeconds (0.5f);
		TooFarText.SetActive (true);
	}
}
