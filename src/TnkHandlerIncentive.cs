/*
 * Handles offerwall callbacks from the TnkAd plugin. A publish state of 1 marks the incentive as
 * loaded, asks for the point total and adds TNK to the offerwall list once. Point replies are
 * turned into gems by crediting only the rise over the last total stored in coinIncentive.
 */
using UnityEngine;

public class TnkHandlerIncentive : TnkAd.EventHandler
{
	public override void onReturnQueryPublishState(int state)
	{
		Debug.Log("TNK INCENTIVE ADS STATE = " + state);

		if(state == 1){
			Singleton<UserData>.Instance.isLoadIncentive = true;

			TnkAd.Plugin.Instance.queryPoint ("tnkhandler_incentive");

			if(!Singleton<GameData>.Instance.offerwallList.Contains(GameData.OFFERWALL_TYPE.TNK)){
				Singleton<GameData>.Instance.offerwallList.Add(GameData.OFFERWALL_TYPE.TNK);	
			}
		}	
	}

	public override void onReturnQueryPoint(int point)
	{
		Debug.Log ("TNK ON RETURN POINT = " + point);

		// For example, a point value of 120 against a stored 100 credits 20 gems and stores 120. A
		// value at or below the stored total credits nothing.
		if(point > Singleton<UserData>.Instance.coinIncentive){
			int result = point - Singleton<UserData>.Instance.coinIncentive;

			Singleton<UserData>.Instance.gemCount += result;
			Singleton<UserData>.Instance.updateGemCount();

			Singleton<UserData>.Instance.coinIncentive = point;
			Singleton<UserData>.Instance.updateCoinIncentive();

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
		}
	}

	public override void onReturnPurchaseItem(long curPoint, long seqId)
	{
		if(seqId >= 0){
			Singleton<UserData>.Instance.gemCount += Singleton<UserData>.Instance.coinIncentive;
			Singleton<UserData>.Instance.updateGemCount();
		}

		// The stored total is cleared whether or not the purchase succeeded.
		Singleton<UserData>.Instance.coinIncentive = 0;
	}
	
	public override void onClose(int type)
	{
		// The points are queried again on close, so points earned in the offerwall are credited.
		TnkAd.Plugin.Instance.queryPoint ("tnkhandler_incentive");
	}
}
