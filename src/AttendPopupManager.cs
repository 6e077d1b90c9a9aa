/*
 * Runs the daily attendance popup over a fixed seven-day reward table built in Awake.
 * showPopup(day) fills the slot icons and amounts, marks the earlier days as attended and the
 * given day as today, and credits that day's reward. On day 7 it credits nothing and sets a flag
 * instead, so that closing the popup opens the mystery box. GameData's isShowAttendPopup and
 * isActiveAttendPopup are set true by showPopup and completeShowPopup and cleared together on
 * close.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttendPopupManager : MonoBehaviour
{
	[System.Serializable]
	public class AttendInfo{
		public GameObject item;
		public UILabel count; 
		public GameObject dayText;
		public GameObject on;
		public GameObject today;
	}

	public class AttendRewardInfo{
		public GameData.MONEY_TYPE type;
		public int count;

		public AttendRewardInfo(GameData.MONEY_TYPE _type, int _count){
			type = _type;
			count = _count;
		}
	}

	public List<AttendInfo> attendList = new List<AttendInfo>();

	public GameObject attendPopup;

	/// <summary>
	/// Entry i is the reward for day i+1, so attendList must have at least seven slots in the same
	/// order.
	/// </summary>
	private List<AttendRewardInfo> rewardList = new List<AttendRewardInfo>();

	private bool _isOpenMysteryBox;

	void Awake()
	{
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GOLD, 1000));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GEM, 50));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GOLD, 1000));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GEM, 50));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GOLD, 1000));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GEM, 50));
		rewardList.Add(new AttendRewardInfo(GameData.MONEY_TYPE.GEM, 300));
	}

	private void _updateAttendPopup()
	{
		// Only the first six entries are applied (Count - 1), so the seventh slot's icon and count
		// are left untouched here.
		for(int i = 0; i < rewardList.Count - 1; i++){
			string itemName = "ui_attend_icon_coin";

			if(rewardList[i].type == GameData.MONEY_TYPE.GEM){
				itemName = "ui_attend_icon_gem";
			}

			attendList[i].item.GetComponent<UISprite>().spriteName = itemName;
			attendList[i].count.text = rewardList[i].count.ToString();
		}
	}

	public void onSelectClosePopup()
	{
		Singleton<GameData>.Instance.isShowAttendPopup = false;
		Singleton<GameData>.Instance.isActiveAttendPopup = false;

		// The tween is rewound so the next time the popup opens it scales in from its start.
		attendPopup.GetComponent<TweenScale>().ResetToBeginning();

		gameObject.SetActive(false);

		if(_isOpenMysteryBox){
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MysteryBoxPopupUI.GetComponent<MysteryBoxManager>().showMysteryBox();
		}
	}

	public void completeShowPopup()
	{
		Singleton<GameData>.Instance.isActiveAttendPopup = true;
	}

	public void showPopup(int day)
	{
		Debug.Log("SHOW ATTEND POPUP");

		Singleton<GameData>.Instance.isShowAttendPopup = true;

		gameObject.SetActive(true);

		// day must be 1 to 7. For example, day 3 gives index 2: slots 0 and 1 show "on", slot 2
		// shows "today", and 1000 gold is credited.
		int index = day - 1;

		_updateAttendPopup();

		for(int i = 0; i < index; i++){
			attendList[i].dayText.SetActive(false);
			attendList[i].on.SetActive(true);
		}

		attendList[index].dayText.SetActive(false);
		attendList[index].today.SetActive(true);

		GameData.MONEY_TYPE type = rewardList[index].type;
		int count = rewardList[index].count;

		// The day-7 entry of 300 gems is never added here. It is replaced by the mystery box,
		// which opens in onSelectClosePopup.
		if(day == 7){
			_isOpenMysteryBox = true;
		}
		else if(type == GameData.MONEY_TYPE.GEM){	
			Singleton<UserData>.Instance.gemCount += count;
			Singleton<UserData>.Instance.updateGemCount();

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();
		}
		else{
			Singleton<UserData>.Instance.coinCount += count;
			Singleton<UserData>.Instance.updateCoinCount();
			
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateCoin();
		}
	}
}
