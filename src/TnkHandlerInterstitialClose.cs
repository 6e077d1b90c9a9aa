/*
 * Manages the interstitial shown at exit. A close of type 2 confirms the exit through ExitManager.
 * Any other close clears isLoadInterstitial and starts WaitRequest, which prepares a new ad after
 * 30 seconds.
 */
using UnityEngine;
using System.Collections;

public class TnkHandlerInterstitialClose : TnkAd.EventHandler
{
	/// <summary>
	/// Adds Time.deltaTime after each fixed-update wait until fTime is reached. It skips the
	/// prepare call if an ad finished loading in the meantime.
	/// </summary>
	IEnumerator WaitRequest(float fTime) {
		float nowTime = 0.0f;
		
		while(true){
			if(nowTime >= fTime){
				if(!Singleton<UserData>.Instance.isLoadInterstitial){
					TnkAd.Plugin.Instance.prepareInterstitialAd ("infinitestairs_close", "tnkhandler_close");
				}
				
				break;
			}
			
			nowTime += Time.deltaTime;
			
			yield return new WaitForFixedUpdate();
		}
	}

	public override void onLoad()
	{
		Singleton<UserData>.Instance.isLoadInterstitial = true;

		Debug.Log("TNK LOAD CLOSE INTERSTITIAL");
	}

	public override void onReturnQueryPublishState(int state)
	{
	}

	public override void onClose(int type)
	{
		Debug.Log ("TNK CLOSE = " + type);

		if(type == 2){
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().ExitUI.GetComponent<ExitManager>().onSelectYesButton();
		}
		else{
			Singleton<UserData>.Instance.isLoadInterstitial = false;
			
			StartCoroutine(WaitRequest(30.0f));
		}
	}

	public override void onFailure(int errCode)
	{
	}
}
