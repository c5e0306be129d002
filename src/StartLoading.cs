/*
 * Fills a loading bar over time and, once it is full, either reveals the main menu in place or
 * loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartLoading : MonoBehaviour {
	public Image filled;
	public GameObject mainMenu;
	public GameObject LoadingScreen;
	public GameObject LevelName;
	void Start () {
	}

	void Update () {
		// Adds 1/15 per second, so a bar starting empty fills in 15 seconds. The Image clamps the
		// value at 1, which lets the equality check below succeed.
		filled.fillAmount = filled.fillAmount + (0.06666667f * Time.deltaTime);
		if (filled.fillAmount == 1f) {
			// Decides by the name of the LevelName object. Only in the Menu case is the bar reset,
			// ready for the next load.
			if (LevelName.name.Equals ("Menu")) {
				mainMenu.SetActive (true);
				filled.fillAmount = 0f;
				LoadingScreen.SetActive(false);
			}
			else{
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
			}
		}	
	}
}
