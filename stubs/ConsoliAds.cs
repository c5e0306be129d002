// Stand-in for the ConsoliAds ad SDK: shows no ad, only logs which interstitial was asked for.
public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds ();

	public void ShowInterstitial (int sceneIndex) {
		UnityEngine.Debug.Log ("ConsoliAds: interstitial " + sceneIndex + " asked for, no ad shown");
	}
}
