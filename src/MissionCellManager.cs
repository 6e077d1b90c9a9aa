/*
 * Drives one row of the mission list. initMissionCell stores the mission type and draws the row,
 * and updateMissionCell rebuilds the row's sprites, labels and progress gauge from the player's
 * progress in UserData and the mission table in GameData. The repeating character mission
 * (CHAR_TOTAL) always reads the first table entry. Every other type reads the entry at the
 * player's current level until the level runs past the table. Drawing also decides whether the
 * reward button is live; onSelectRewardButton acts only then, paying gems, advancing or resetting
 * progress and redrawing the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionCellManager : MonoBehaviour
{
	public UISprite cellBg;
	public UILabel levelLabel;

	public UISprite charIconSprite;

	public UISprite conditionSprite;
	public UISprite gaugeBar;
	public UILabel gaugeLabel;
	public UILabel rewardLabel;
	public UILabel conditionLabel;

	public GameObject gaugeComplete;
	public GameObject rewardButton;

	public GameObject missionLock;


	/// <summary>
	/// Gates onSelectRewardButton. Only _rewardButtonOn and _rewardButtonOff set it, and
	/// updateMissionCell reaches them through _checkIsActiveRewardButton while drawing an
	/// unfinished mission.
	/// </summary>
	bool _isActiveRewardButton = false;

	/// <summary>
	/// Set by initMissionCell. updateMissionCell and onSelectRewardButton both branch on it, so
	/// initMissionCell must run before either of them.
	/// </summary>
	GameData.MISSION_TYPE _missionType;


	void Start( ) {

	}


	/// <summary>
	/// MissionManager.Start calls this once for each row; the row is drawn straight away.
	/// </summary>
	public void initMissionCell( GameData.MISSION_TYPE missionType ) {

		_missionType = missionType;

		updateMissionCell();
	}


	public void updateMissionCell( ) {

		// The character mission has no level lookup: it repeats table entry 0 and shows the icon
		// of the character stored in UserData.missionTotalCharacterID in place of a level number.
		if( _missionType == GameData.MISSION_TYPE.CHAR_TOTAL ) {

			cellBg.spriteName = "ui_mission_bar2";
			levelLabel.enabled = false;


			//MissionInfo 세팅
			GameData.CHAR_ID charID = GameData.CHAR_ID.CHAR_SALESMAN;
			GameData.MissionInfo tmpMissionInfo;

			int nowLevel;
			int nowCount;

			string conditionImageName = string.Empty;


			charID = Singleton<UserData>.Instance.missionTotalCharacterID;
			tmpMissionInfo = Singleton<GameData>.Instance.MissionPath[ GameData.MISSION_TYPE.CHAR_TOTAL ][0];
			conditionLabel.transform.localPosition = new Vector3( -5, -5, 0f );
			conditionImageName = "ui_mission_text_total";

			int conditionValue = tmpMissionInfo.condition;
			int maxCount = tmpMissionInfo.count;

			UserData.MissionData tmpMissionData = Singleton<UserData>.Instance.getMissionData( _missionType );
			nowLevel = tmpMissionData.level;
			nowCount = tmpMissionData.count;

			conditionSprite.spriteName = conditionImageName;
			conditionLabel.text = conditionValue.ToString();

		
			charIconSprite.spriteName = Singleton<GameData>.Instance.CharacterPath[ charID ].aniName.iconName;

			// Progress past the target is clamped so the label and gauge stop at full, e.g. count
			// 12 of 10 shows "10/10" with fillAmount 1.
			if( nowCount > maxCount ) {
				
				nowCount = maxCount;
			}

			gaugeLabel.text = Mathf.Min( nowCount, maxCount ).ToString() + "/" + maxCount.ToString( );
			rewardLabel.text = tmpMissionInfo.rewardCount.ToString( );

			// Float division gives the bar fraction, e.g. 7 of 10 gives 0.7.
			float gauge = (float)nowCount / (float)maxCount;

			gaugeBar.fillAmount = gauge;

			// The reward becomes claimable once the clamped count reaches the target.
			_checkIsActiveRewardButton( _missionType, nowCount, maxCount );

		}
		else {
			
			cellBg.spriteName = "ui_mission_bar1";
			charIconSprite.enabled = false;
	
			//UserData에서 현재 진행하고 있는 MissionType 정보를 얻어옴
			UserData.MissionData tmpMissionData = Singleton<UserData>.Instance.getMissionData( _missionType );

			int nowLevel = tmpMissionData.level;
			int nowCount = tmpMissionData.count;

			//MissionType MAX Level을 얻어옴
			int missionMaxLevel = Singleton<GameData>.Instance.MissionPath[ _missionType ].Count;

			// The number of table entries for this type is its level count, and levels index the
			// table from 0. Past the last entry there is nothing to index, so the row switches to
			// its finished look, shows the maximum level and hides the reward button.
			if( nowLevel >= missionMaxLevel ) {
				//해당 MissionCell을 달성했으면 이미지 변경


				gaugeLabel.enabled = false;
				gaugeComplete.SetActive( true );


				levelLabel.text = missionMaxLevel.ToString( );

				rewardButton.SetActive( false );

			}
			else {

				//GameData에서 MissionType에 해당하는 MissionInfo를 받아옴
				GameData.MissionInfo tmpMissionInfo = Singleton<GameData>.Instance.MissionPath[ _missionType ][nowLevel];

				int conditionValue = tmpMissionInfo.condition;
				int maxCount = tmpMissionInfo.count;


				//LevelLabel을 Level+1로 정함
				levelLabel.text = ( nowLevel + 1 ).ToString();



				// The label defaults to the raw condition number; only the time-attack case below
				// reformats it.
				string conditionStr = conditionValue.ToString( );
				string conditionImageName = string.Empty;

				// Each type nudges the condition label's local x so the number sits beside that
				// type's own condition art.
				if( _missionType == GameData.MISSION_TYPE.BEST ) {

					conditionImageName = "ui_mission_text_best";
					conditionLabel.transform.localPosition = new Vector3( -8, -5, 0f );
				}
				else if( _missionType == GameData.MISSION_TYPE.TOTAL ) {

					conditionImageName = "ui_mission_text_total";
					conditionLabel.transform.localPosition = new Vector3( -5, -5, 0f );

				}
				else if( _missionType == GameData.MISSION_TYPE.PVP_WIN ) {

					conditionImageName = "ui_mission_text_pvpwin";
					conditionLabel.transform.localPosition = new Vector3( 0, -5, 0f );
				}
				else if( _missionType == GameData.MISSION_TYPE.MODE ) {


					// MODE entries carry a modeID that picks the condition art; the entry is read
					// at the player's current level, as tmpMissionInfo is.
					GameData.MissionInfo modeMissionInfo = Singleton<GameData>.Instance.MissionPath[ GameData.MISSION_TYPE.MODE ][ Singleton<UserData>.Instance.getMissionData( _missionType ).level ];


					if( modeMissionInfo.modeID == GameData.MODE_ID.TIME_ATTACK ) {

						conditionImageName = "ui_mission_text_basttime";

						// The value is divided by 100 and printed with two decimals, so 1234 shows
						// as "12.34".
						float floatTime = (float)conditionValue / 100f;
						conditionStr = string.Format("{0:F2}", floatTime );
					}
					else if( modeMissionInfo.modeID == GameData.MODE_ID.WAVE ) {

						conditionImageName = "ui_mission_text_wavebest";
					}
					else if( modeMissionInfo.modeID == GameData.MODE_ID.MEGAVOLT ) {

						conditionImageName = "ui_mission_text_voltbest";
					}
					conditionLabel.transform.localPosition = new Vector3( 5, -5, 0f );

				}

				// An empty name means no case matched, for example a MODE entry with another
				// modeID, and the sprite then keeps whatever it showed before.
				if( conditionImageName != string.Empty ) {

					conditionSprite.spriteName = conditionImageName;
				}

				conditionLabel.text = conditionStr;

				if( nowCount > maxCount ) {

					nowCount = maxCount;
				}

				gaugeLabel.text = ( nowCount.ToString() ) + "/" + ( maxCount.ToString() );
				rewardLabel.text = tmpMissionInfo.rewardCount.ToString();

				float gauge = (float)nowCount / (float)maxCount;

				gaugeBar.fillAmount = gauge;

				_checkIsActiveRewardButton( _missionType, nowCount, maxCount );

			}
		}

		// Runs after either branch: the MODE row stays covered by missionLock until UserData's
		// UNLOCK_MODE icon flag is true.
		if( _missionType == GameData.MISSION_TYPE.MODE ) {

			if( Singleton<UserData>.Instance.iconDictionary[ GameData.ICON_ID.UNLOCK_MODE ] ) {
				
				missionLock.SetActive( false );
			}
			else {

				missionLock.SetActive( true );
			}
		}

	}


	/// <summary>
	/// Marks the reward as claimable and swaps the button to its active art; _rewardButtonOff below
	/// does the reverse.
	/// </summary>
	void _rewardButtonOn( ) {

		_isActiveRewardButton = true;

		rewardButton.GetComponent<UISprite>().spriteName = "ui_mission_bar_button";
	}


	void _rewardButtonOff( ) {

		_isActiveRewardButton = false;

		rewardButton.GetComponent<UISprite>().spriteName = "ui_mission_bar_button_off";
	}


	/// <summary>
	/// missionType is not read; the decision rests only on nowCount &gt;= maxCount.
	/// </summary>
	void _checkIsActiveRewardButton( GameData.MISSION_TYPE missionType, int nowCount, int maxCount ) {

		if( nowCount >= maxCount ) {

			_rewardButtonOn();
		}
		else {

			_rewardButtonOff();
		}

	}


	/// <summary>
	/// Gives the same level count that updateMissionCell computes inline.
	/// </summary>
	int _getMissionMaxLevel( GameData.MISSION_TYPE missionType ) {

		return Singleton<GameData>.Instance.MissionPath[ missionType ].Count;
	}


	/// <summary>
	/// Collects every character flagged true in UserData.charDictionary, leaving out the CHAR_NON
	/// and CHAR_MAX markers, and returns one chosen uniformly. Random.Range with int bounds
	/// excludes the upper bound, so any index from 0 to Count-1 can come up.
	/// </summary>
	GameData.CHAR_ID _getHaveRandomCharacter( ) {

		List<GameData.CHAR_ID> tmpHaveCharacterList = new List<GameData.CHAR_ID>();


		foreach( KeyValuePair<GameData.CHAR_ID , bool> keyValue in Singleton<UserData>.Instance.charDictionary ) {

			if( keyValue.Value ) {

				if( keyValue.Key != GameData.CHAR_ID.CHAR_NON && keyValue.Key != GameData.CHAR_ID.CHAR_MAX ) {
					tmpHaveCharacterList.Add( keyValue.Key );
				}

			}
		}

		int randomNext = Random.Range( 0, tmpHaveCharacterList.Count );


		return tmpHaveCharacterList[ randomNext ];
	}


	/// <summary>
	/// Does nothing unless the last draw found the target reached. Both branches add the current
	/// entry's rewardCount to gemCount and refresh the gem display before touching progress.
	/// </summary>
	public void onSelectRewardButton( ) {

		if( _isActiveRewardButton ) {

			//UserData에서 현재 진행하고 있는 MissionType 정보를 얻어옴
			UserData.MissionData tmpMissionData = Singleton<UserData>.Instance.getMissionData( _missionType );

			// The character mission picks a new owned character and saves its id as an integer
			// string. It then resets level and count to 0, so table entry 0 starts over.
			if( _missionType == GameData.MISSION_TYPE.CHAR_TOTAL ) {

				//GameData에서 MissionType에 해당하는 MissionInfo를 받아옴
				GameData.MissionInfo tmpMissionInfo = Singleton<GameData>.Instance.MissionPath[ _missionType ][0];

				int rewardCount = tmpMissionInfo.rewardCount;
				
				//가지고 있는 Gem Count를 보상Count + 기존 Gem Count로 변경
				Singleton<UserData>.Instance.gemCount += rewardCount;
				//Gem Count를 업데이트
				Singleton<UserData>.Instance.updateGemCount();

				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem();



				//랜덤으로 새로운 캐릭터를 만들어줌
				Singleton<UserData>.Instance.missionTotalCharacterID = _getHaveRandomCharacter();
				//MissionTotalCharacterID를 SaveData에 기록
				Singleton<SaveData>.Instance.setData( SaveData.SAVE_DATA.MISSION_TOTAL_CHAR_ID, System.Convert.ToInt32( Singleton<UserData>.Instance.missionTotalCharacterID ).ToString() );
				//SaveData에 UserData 정보 저장
				Singleton<SaveData>.Instance.updateSaveData( );




				//현재 수행하고 있는 MissionType의 Level과 Count를 업데이트 해줌
				Singleton<UserData>.Instance.updateMissionData( _missionType, 0, 0 );

			}
			else {
				//GameData에서 MissionType에 해당하는 MissionInfo를 받아옴
				GameData.MissionInfo tmpMissionInfo = Singleton<GameData>.Instance.MissionPath[ _missionType ][ tmpMissionData.level ];

				int rewardCount = tmpMissionInfo.rewardCount;
				
				//가지고 있는 Gem Count를 보상Count + 기존 Gem Count로 변경
				Singleton<UserData>.Instance.gemCount += rewardCount;
				//Gem Count를 업데이트
				Singleton<UserData>.Instance.updateGemCount();

				Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().updateGem( );



				//현재 수행하고 있는 MissionType의 Level과 Count를 업데이트 해줌
				int nextLevel = tmpMissionData.level + 1;

				// Other types move to the next level with count 0; once nextLevel equals the table
				// size, the redraw below shows the finished state.
				Singleton<UserData>.Instance.updateMissionData( _missionType, nextLevel, 0 );

			}


			//미션 보상을 획득하면 IsCompleteMission을 체크하여 MissionButton과 NewMark에 관련한 정보를 업데이트 함
			Singleton<UserData>.Instance.checkIsCompleteMission( );



			//보상을 획득하면 UI에 출력되고 있는 정보를 변경
			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>().MissionUI.GetComponent<MissionManager>().gemLabel.text = Singleton<UserData>.Instance.gemCount.ToString();


			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().playBuySound();


			// Redraw comes last so the row reflects the new level, the new count and the button
			// state.
			updateMissionCell();
		}

	}



}
