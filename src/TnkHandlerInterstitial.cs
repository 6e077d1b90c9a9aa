/*
 * Tracks whether the interstitial is ready through isLoadInterstitialPopup. The flag is set on
 * load and cleared on close or failure, and closing prepares the next ad under the same names.
 */
using UnityEngine;

public class TnkHandlerInterstitial : TnkAd.EventHandler
{
	public override void onLoad()
	{
		Singleton<UserData>.Instance.isLoadInterstitialPopup = true;

		Debug.Log("TNK INTERSTITIAL ON LOAD");
	}

	public override void onClose(int type)
	{
		Singleton<UserData>.Instance.isLoadInterstitialPopup = false;

		TnkAd.Plugin.Instance.prepareInterstitialAd ("infinitestairs_interstitial", "tnkhandler_interstitial");
	}

	public override void onFailure(int errCode) 
	{
		Debug.Log ("TNK INTERSTITIAL ADS FAILED = " + errCode);

		Singleton<UserData>.Instance.isLoadInterstitialPopup = false;
	}
}
