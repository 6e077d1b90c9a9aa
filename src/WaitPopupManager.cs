using UnityEngine;
using System;

/// <summary>
/// "Please wait" popup shown while the interstitial ad is called at game over. onDone (the result
/// popup, which clears GameData.isLoading) must always run once, or the game stays stuck.
/// </summary>
public class WaitPopupManager : MonoBehaviour
{
	// Done within the call: a wait on frames or time could hang when Time.timeScale is 0.
	public void showWaitPopup (Action showAd, Action onDone)
	{
		gameObject.SetActive (true);
		showAd ();
		gameObject.SetActive (false);
		onDone ();
	}
}
