/*
 * Shows the start popup ad as soon as it loads and sets the ad timing values in GameData: a
 * 45-second minimum and counts of 5. Failures and closes are only logged, and only when isLoadTnk
 * is set.
 */
using UnityEngine;

public class TnkHandlerPopup : TnkAd.EventHandler
{
	public override void onLoad()
	{
		TnkAd.Plugin.Instance.showInterstitialAd();

		// These values overwrite whatever GameData held before, each time a popup ad loads.
		Singleton<GameData>.Instance.MIN_ADS_TIME = 45.0f;
		Singleton<GameData>.Instance.FIRST_ADS_COUNT = 5;
		Singleton<GameData>.Instance.adsMaxCount = 5;

		Debug.Log("TNK START POPUP ON LOAD");
	}

	public override void onReturnQueryPublishState(int state)
	{	
		Debug.Log("TNK START POPUP STATE = " + state);
	}

	public override void onFailure(int errCode)
	{
		if(Singleton<UserData>.Instance.isLoadTnk){
			Debug.Log ("TNK START POPUP ERROR = " + errCode);
		}
	}
	
	public override void onClose(int type)
	{
		if(Singleton<UserData>.Instance.isLoadTnk){
			Debug.Log ("TNK START POPUP CLOSE = " + type);
		}	
	}
}
