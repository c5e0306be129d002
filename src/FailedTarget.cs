/*
 * When a Flesh-tagged collider enters this trigger on Level 3, a coroutine swaps player controls
 * for the failure menu, pauses audio, shows an interstitial, then freezes time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FailedTarget : MonoBehaviour {
    public GameObject LevelFailedMenu;
    public GameObject PlayerControls;
    public GameObject LevelName;

    private void Awake() {
    }

    private void OnTriggerEnter(Collider other) {
        Debug.Log(other.tag);
        if (other.tag.Equals("Flesh") && LevelName.name.Equals("Level 3") && enabled) {
            // Clearing enabled makes later entries fail the check above, so the failure sequence
            // starts once.
            enabled = false;
            StartCoroutine(levelFailed());
        }
    }

    IEnumerator levelFailed() {
        yield return new WaitForSeconds(1.2f);
        PlayerControls.SetActive(false);
        LevelFailedMenu.SetActive(true);
        AudioListener.pause = true;
        yield return new WaitForSeconds(0.5f);
        ConsoliAds.Instance.ShowInterstitial(5);
        // Set last, because scaled-time waits above would otherwise never finish.
        Time.timeScale = 0;
    }

    private void ShowUnityAd() {
    }
}
