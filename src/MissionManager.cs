/*
 * Runs the mission popup, which has a daily tab and a level tab. Start pairs the first four
 * objects in missionLevelList with the BEST, TOTAL, PVP_WIN and MODE mission types and keeps them
 * for later refreshes. updateMissionPopup redraws those rows and returns to the daily tab each
 * time the popup is shown. The daily tab shows up to two daily missions and a mystery box. Its
 * reward button works only when the day's missions are complete and the reward is not yet taken.
 * Claiming records and saves that, closes this popup and opens MysteryBoxManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour
{

	public GameObject scrollBar;
	public GameObject missionLevelCellPrefab;
	public GameObject missionCellPrefab;

	public GameObject missionGrid;
	public GameObject scrollView;

	public GameObject initMissionButton;
	public UILabel gemLabel;
	public UILabel priceLabel;

	/// <summary>
	/// Raised by showConnectPanel before the INIT_MISSION purchase starts and cleared by
	/// hideConnectPanel.
	/// </summary>
	public bool isShowConnectPanel;
	public List<GameObject> missionLevelList = new List<GameObject>( );
	private List<GameObject> _cellList = new List<GameObject>( );
	private List<GameObject> _dailyCellList = new List<GameObject>( );

	public GameObject missionDailyBg;
	public GameObject missionDailyButton;
	public GameObject missionLevelBg;
	public GameObject missionLevelButton;

	public GameObject missionDailyCell1;
	public GameObject missionDailyCell2;

	public GameObject missionDailyMysteryBox;
	public GameObject missionDailyRewardButton;

	public GameObject missionDailyNew;
	public GameObject missionLevelNew;

	/// <summary>
	/// Gates onSelectGetReward; every _showMissionDaily call recomputes it.
	/// </summary>
	private bool _isActiveMysteryBox = false;

	private readonly string itemPrice_USD = "$1.99";
	private readonly string itemPrice_KRW = "W2,200";

	
	void Start( ) {

		List<GameData.MISSION_TYPE> missionTypeList = new List<GameData.MISSION_TYPE>();

		missionTypeList.Add( GameData.MISSION_TYPE.BEST );
		missionTypeList.Add( GameData.MISSION_TYPE.TOTAL );
		missionTypeList.Add( GameData.MISSION_TYPE.PVP_WIN );
		missionTypeList.Add( GameData.MISSION_TYPE.MODE );


		// Index i ties missionLevelList[i] to missionTypeList[i], so the list must hold at least
		// four rows in this order.
		for( int i = 0; i < missionTypeList.Count; i++ ) {

			GameData.MISSION_TYPE missionType = missionTypeList[i];

			GameObject missionCell = missionLevelList[i];

			missionCell.GetComponent<MissionCellManager>().initMissionCell( missionType );

			_cellList.Add( missionCell );
		}


		_showMissionDaily( );

	}

	/// <summary>
	/// Both daily cells are hidden first and shown only when data exists for them; entries beyond
	/// the second are not displayed.
	/// </summary>
	void _showMissionDaily( ) {

		missionDailyBg.SetActive( true );
		missionLevelBg.SetActive( false );


		List<UserData.DailyMissionData> dailyMissionData = Singleton< UserData>.Instance.getDailyMissionData( );

		missionDailyCell1.SetActive( false );
		missionDailyCell2.SetActive( false );

		if( dailyMissionData.Count >= 1 ) {

			missionDailyCell1.SetActive( true );
			missionDailyCell1.GetComponent< DailyMissionCellManager >().initDailyMission( dailyMissionData[0] );
		}
		if( dailyMissionData.Count >= 2 ) {		
			
			missionDailyCell2.SetActive( true );
			missionDailyCell2.GetComponent< DailyMissionCellManager >().initDailyMission( dailyMissionData[1] );
		}


		// Three states: reward already taken (open box, no button), missions complete (active
		// button), or missions not yet complete (off button). Only the middle state allows
		// claiming.
		if( Singleton<UserData>.Instance.isGetDailyMissionReward ) {

			_isActiveMysteryBox = false;


			missionDailyMysteryBox.GetComponent<UISprite>().spriteName = "ui_mission_daily_bottom_box_open";

			missionDailyRewardButton.SetActive( false );
		}
		else {

			missionDailyMysteryBox.GetComponent<UISprite>().spriteName = "ui_mission_daily_bottom_box";

			missionDailyRewardButton.SetActive( true );

			if( Singleton<UserData>.Instance.isCompleteDailyMission( ) ) {
				
				_isActiveMysteryBox = true;

				// Korean uses one button art; every other language uses the _en variant.
				if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ) {
					
					missionDailyRewardButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_box_button";
				} else {
					
					missionDailyRewardButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_box_button_en";
				}


			}
			else {
				
				_isActiveMysteryBox = false;

				if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ) {
					
					missionDailyRewardButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_box_button_off";
				} else {
					
					missionDailyRewardButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_box_button_off_en";
				}


			}

		}

		missionDailyButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_button";
		missionLevelButton.GetComponent<UISprite>().spriteName = "ui_mission_level_button_off";
	}

	void _showMissionLevel( ) {

		missionDailyBg.SetActive( false );
		missionLevelBg.SetActive( true );

		missionDailyButton.GetComponent<UISprite>().spriteName = "ui_mission_daily_button_off";
		missionLevelButton.GetComponent<UISprite>().spriteName = "ui_mission_level_button";
	}

	public void onSelectMissionDaily( ) {

		_showMissionDaily( );
	}

	public void onSelectMissionLevel( ) {

		_showMissionLevel( );
	}

	/// <summary>
	/// Order matters here: missionDailyCompleteCount is raised before the mystery box opens. On the
	/// first claim MysteryBoxManager therefore sees 1, which puts a CHARACTER entry first when it
	/// builds its queue, and its character pool reads the same count.
	/// </summary>
	public void onSelectGetReward( ) {

		if( !_isActiveMysteryBox ) {
			
			return;
		}

		// Closes the mission popup first; deactivating this object does not stop the rest of this
		// method.
		onSelectCloseButton( );

		Singleton<UserData>.Instance.isGetDailyMissionReward = true;
		
		Singleton<UserData>.Instance.missionDailyCompleteCount ++;

		Singleton<UserData>.Instance.missionDailyCompleteDate = Singleton<GameData>.Instance.getNowDay( );


		// Each value is stored as a string and then committed together by updateSaveData.
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_DATE, Singleton<UserData>.Instance.missionDailyCompleteDate.ToString( ) );
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.MISSION_DAILY_COMPLETE_COUNT, Singleton<UserData>.Instance.missionDailyCompleteCount.ToString( ) );
		Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.MISSION_DAILY_IS_GET_REWARD, Singleton<UserData>.Instance.isGetDailyMissionReward.ToString( ) );

		Singleton<SaveData>.Instance.updateSaveData( );

		
		Singleton<UserData>.Instance.checkIsCompleteMission( );


		Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MysteryBoxPopupUI.GetComponent<MysteryBoxManager>( ).showMysteryBox( );
		
		AnalyticsEventManager.getInstance().sendDailyMissionReward();
	}

	void Update( )
	{

		// Maps the progress bar's value onto a vertical range: moveY is 505, so value 0 puts the
		// bar at y 255, value 1 at y -250 and value 0.5 at y 2.5.
		float mainBasePos = 255f;
		float floorBasePos = -250f;
		float moveY = mainBasePos - floorBasePos;

		float scrollBarPos = scrollBar.GetComponent<UIProgressBar>( ).value;

		scrollBar.transform.localPosition = new Vector3( 306f, mainBasePos - ( moveY * scrollBarPos ), 0f );
	}

	public void onSelectCloseButton( ) {

		Singleton<GameData>.Instance.isActiveMissionPopup = false;

		gameObject.SetActive( false );
	}


	public void showConnectPanel( ) {

		isShowConnectPanel = true;
	}


	public void hideConnectPanel( ) {

		isShowConnectPanel = false;
	}


	/// <summary>
	/// Raises the connect flag, then hands the INIT_MISSION purchase to the Android plugin.
	/// </summary>
	public void onSelectInitMissionButton( ) {

		showConnectPanel( );

		AndroidPluginManager.GetInstance( ).AndroidPluginBuyItem( GameData.ITEM_ID.INIT_MISSION );

	}


	/// <summary>
	/// Called when the popup opens. It marks the popup active, rechecks completion, refreshes the
	/// gem label and each row kept by Start, and always lands on the daily tab.
	/// </summary>
	public void updateMissionPopup( ) {

		Singleton<GameData>.Instance.isActiveMissionPopup = true;

		Singleton<UserData>.Instance.checkIsCompleteMission( );
		
		gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();

		for( int i = 0; i < _cellList.Count; i++ ) {

			_cellList[i].GetComponent<MissionCellManager>().updateMissionCell( );
		}

		
		updateMissionDailyPopup( );

		_showMissionDaily( );
	}


	public void updateMissionDailyPopup( ) {
		
		gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();
		
		for( int i = 0; i < _dailyCellList.Count; i++ ) {
			
			_cellList[i].GetComponent<MissionCellManager>().updateMissionCell( );
		}
	}



}
