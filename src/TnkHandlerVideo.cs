/*
 * Handles the rewarded video. isLoadTnkVideo is set on load and cleared on close or completion,
 * and closing prepares the next video. Completion adds 10 PvP tickets, records today as the reward
 * date, saves the result and refreshes the match panel.
 */
using UnityEngine;

public class TnkHandlerVideo : TnkAd.EventHandler
{
	public override void onLoad()
	{
		Singleton<UserData>.Instance.isLoadTnkVideo = true;

		Debug.Log("TNK VIDEO ON LOAD");
	}

	public override void onClose(int type)
	{
		Singleton<UserData>.Instance.isLoadTnkVideo = false;

		TnkAd.Plugin.Instance.prepareVideoAd ("infinitestairs_video", "tnkhandler_video");
	}

	public override void onVideoCompleted(bool skipped) 
	{
		base.onVideoCompleted (skipped);

		Singleton<UserData>.Instance.isLoadTnkVideo = false;

		Singleton<UserData>.Instance.pvpTicketCount += 10;

		Singleton<UserData>.Instance.isGetRewardVideo = true;
		Singleton<UserData>.Instance.videoRewardDate = Singleton<GameData>.Instance.getNowDay();
		
		// The ticket count, reward flag and reward date are staged together, and updateSaveData
		// then writes them out.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.PVP_TICKET, Singleton<UserData>.Instance.pvpTicketCount.ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.IS_GET_VIDEO_REWARD, Singleton<UserData>.Instance.isGetRewardVideo.ToString());
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.VIDEO_REWARD_DATE, Singleton<UserData>.Instance.videoRewardDate.ToString());
		
		Singleton<SaveData>.Instance.updateSaveData();
		
		// The match panel is refreshed after saving, so it reads the updated reward state.
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.GetComponent<MatchPopup>().updateTnkVideo();
		
		Singleton<GameData>.Instance.isShowPvpTicketVideo = false;
	}
}
