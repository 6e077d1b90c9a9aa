/*
 * Plays the mystery box opening and grants one random reward. showMysteryBox starts the open
 * animation. Its completion callback builds pools of locked characters, locked pets and missing
 * skins. It then draws from a shuffled queue of item kinds kept in UserData.mysteryItemList and
 * saved after each draw. A queue entry whose pool is empty is dropped and the draw retried.
 * _showRewardPopup both displays the prize and applies it to UserData, and onSelectClosePopup
 * resets flags and visuals for the next opening.
 */
using UnityEngine;
using System.Collections.Generic;

public class MysteryBoxManager : MonoBehaviour
{

	public GameObject mysteryBox;
	public GameObject rewardBg;
	public GameObject rewardCharacter;
	public GameObject rewardGold;
	public GameObject rewardGem;
	public GameObject rewardName;
	public GameObject rewardNameEn;

	public GameObject rewardItemBg;
	public UISprite rewardItemIcon;
	public UILabel rewardItemLabel;

	/// <summary>
	/// Reward pools, cleared and rebuilt by _completeShowMysteryBox on every opening; _skinList
	/// pairs a character with a skin index.
	/// </summary>
	private List< GameData.CHAR_ID > _characterList = new List<GameData.CHAR_ID>();
	private List< GameData.PET_ID > _petList = new List<GameData.PET_ID> ();

	private List< KeyValuePair<GameData.CHAR_ID,int> > _skinList = new List<KeyValuePair<GameData.CHAR_ID, int>>( );


	Dictionary< GameData.MYSTERY_ITEM_TYPE, int > randomProbability = new Dictionary< GameData.MYSTERY_ITEM_TYPE, int >();



	void Start( ) {

	}

	public void showMysteryBox( ) {

		Singleton<GameData>.Instance.isShowMysteryPopup = true;

		gameObject.SetActive( true );

		rewardItemBg.SetActive( false );

		if( Singleton< GameData >.Instance.Sound ) {
			
			Singleton< GameData >.Instance.UIMgr.GetComponent<UISpriteMgr>().MysteryBoxSound.audio.Play();
		}

		// Assigning AnimationCompleted with = replaces any earlier handler, so the reward is drawn
		// once, when the open clip ends.
		mysteryBox.GetComponent<tk2dSpriteAnimator>( ).Play( "mysterybox_open" );
		mysteryBox.GetComponent<tk2dSpriteAnimator>( ).AnimationCompleted = mysteryBoxOpenCompleted;
	}

	void mysteryBoxOpenCompleted( tk2dSpriteAnimator sprtie, tk2dSpriteAnimationClip clip ) {

		mysteryBox.SetActive( false );
		_completeShowMysteryBox( );
	}

	public void onSelectClosePopup( ) { 


		Singleton<GameData>.Instance.isShowMysteryPopup = false;
		Singleton<GameData>.Instance.isActiveMysteryPopup = false;

		// Hides the prize, rewinds its scale tween and re-enables the box that
		// mysteryBoxOpenCompleted hid, so the next showMysteryBox starts from the closed state.
		rewardBg.SetActive( false );
		rewardBg.GetComponent<TweenScale>().ResetToBeginning();

		
		mysteryBox.SetActive( true );

		gameObject.SetActive( false );
	}






	void _completeShowMysteryBox( ) {

		_skinList.Clear( );
		_characterList.Clear( );
		_petList.Clear( );
		
		
		foreach( KeyValuePair< GameData.CHAR_ID, GameData.CharacterAniInfo > keyValue in Singleton<GameData>.Instance.CharacterPath ) {
			
			if( keyValue.Key != GameData.CHAR_ID.CHAR_NON ) {

				if( keyValue.Key != GameData.CHAR_ID.CHAR_MAX ) {

					// Unlocked characters feed the skin pool; locked ones may feed the character
					// pool.
					if( Singleton< GameData >.Instance.getIsUnlockCharacter( keyValue.Key ) ) {
						
						//캐릭터 캐릭터 스킨 보상
						if( keyValue.Value.skinList.Count > 1 ) {
							
							// Starts at 1, so skin index 0 is never offered; an index qualifies
							// when UserData's unlocked set for that character lacks it.
							for( int i = 1; i < keyValue.Value.skinList.Count; i++ ) {
								
								if( !Singleton<UserData>.Instance.charSkinIsUnlockDictionary[ keyValue.Key ].Contains( i ) ) {

									_skinList.Add( new KeyValuePair<GameData.CHAR_ID, int>( keyValue.Key, i ) );
								}
							}
							
						}
					}
					else {
						//캐릭터 획득 보상
						if( Singleton<UserData>.Instance.missionDailyCompleteCount <= 3 ) {
							
							// Up to the third completed daily claim, a locked character qualifies
							// only by unlock type MAP, TOTAL, DAY or WEEK.
							if( keyValue.Value.unlockType == GameData.UNLOCK_TYPE.MAP || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.TOTAL || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.DAY || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.WEEK ) {
								
								if( keyValue.Key != GameData.CHAR_ID.CHAR_ANIMAL ) {

									_characterList.Add( keyValue.Key );
									
								}
							}
							
						}
						else {
							
							// From the fourth claim on, characters whose specialType is BUTTON
							// also qualify; CHAR_ANIMAL is left out in both cases.
							if( keyValue.Value.specialType == GameData.CHAR_SPECIAL_TYPE.BUTTON || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.MAP || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.TOTAL || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.DAY || keyValue.Value.unlockType == GameData.UNLOCK_TYPE.WEEK ) {
								if( keyValue.Key != GameData.CHAR_ID.CHAR_ANIMAL ) {

									_characterList.Add( keyValue.Key );
								}
							}
						}
					}
				}
			}
			
		}
		
		foreach( KeyValuePair< GameData.PET_ID, GameData.PetAniInfo > keyValue in Singleton<GameData>.Instance.PetPath ) {
			
			if( keyValue.Key != GameData.PET_ID.PET_NON && keyValue.Key != GameData.PET_ID.PET_MAX ) {
				
				// Only locked pets enter the pool, and PET_RAIKY and PET_GOLDENPIG are excluded
				// along with the NON and MAX markers.
				if( !Singleton< GameData >.Instance.getIsUnlockPet( keyValue.Key ) ) {
					if( keyValue.Key != GameData.PET_ID.PET_RAIKY && keyValue.Key != GameData.PET_ID.PET_GOLDENPIG ) {

						_petList.Add( keyValue.Key );
					}
				}

			}
			
		}



		// Repeats until a prize is shown. Each false return either refills an empty queue or drops
		// a front entry whose pool is empty. A GEM or GOLD entry that reaches the draw ends the
		// loop.
		while( !_getMysteryBoxReward( ) ) {
			
		}



	}

	/// <summary>
	/// Returns true only after showing a prize and saving the shortened queue.
	/// </summary>
	bool _getMysteryBoxReward( ) {


		//캐릭터 보유 개수 세기
		int haveCharacters = 0;
		
		// Counts owned characters; the count chooses the queue mix when the queue must be rebuilt.
		foreach( KeyValuePair< GameData.CHAR_ID, bool > keyValue in Singleton<UserData>.Instance.charDictionary ) {
		
			
			if( keyValue.Key != GameData.CHAR_ID.CHAR_MAX && keyValue.Key != GameData.CHAR_ID.CHAR_NON && keyValue.Value ) {
				
				haveCharacters ++;
			}
		}


		//UserData에 미스터리 리스트가 없으면 만들어줌
		if( Singleton<UserData>.Instance.mysteryItemList.Count == 0) {

			// An empty queue is filled and false returned, so the caller's loop draws from the new
			// queue on its next pass.
			_setMysteryItemList( haveCharacters );

			return false;
		}


		GameData.MYSTERY_ITEM_TYPE itemType = Singleton<UserData>.Instance.mysteryItemList[0];


		// While the REWARD_CHARACTER icon flag is false, a CHARACTER entry is pushed to the front
		// and used. The RemoveAt(0) that follows on either path removes that inserted entry, so
		// the queued entries stay as they were.
		if( !Singleton<UserData>.Instance.iconDictionary[ GameData.ICON_ID.REWARD_CHARACTER ] ) {
			
			Singleton<UserData>.Instance.mysteryItemList.Insert( 0, GameData.MYSTERY_ITEM_TYPE.CHARACTER );

			itemType = GameData.MYSTERY_ITEM_TYPE.CHARACTER;

			Singleton<UserData>.Instance.updateIconNew( GameData.ICON_ID.REWARD_CHARACTER );
		}



		int index = 0;
		int value = 0;

		// For character, pet and skin kinds, index picks a pool member; an empty pool drops the
		// entry and returns false.
		if( itemType == GameData.MYSTERY_ITEM_TYPE.CHARACTER ) {

			if( _characterList.Count > 0 ) {

				index = Random.Range( 0, _characterList.Count );
			}
			else {

				Singleton<UserData>.Instance.mysteryItemList.RemoveAt( 0 );
				return false;
			}
		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.PET ) {

			if( _petList.Count > 0 ) {

				index = Random.Range( 0, _petList.Count );
			}
			else {

				Singleton<UserData>.Instance.mysteryItemList.RemoveAt( 0 );
				return false;
			}
		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.SKIN ) {

			if( _skinList.Count > 0 ) {

				index = Random.Range( 0, _skinList.Count );
			}
			else {

				Singleton<UserData>.Instance.mysteryItemList.RemoveAt( 0 );
				return false;
			}
		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.GEM ) {

			itemType = GameData.MYSTERY_ITEM_TYPE.GEM;
			// For GEM and GOLD, index carries the amount granted: 100 gems or 1000 gold.
			index = 100;

		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.GOLD ) {


			itemType = GameData.MYSTERY_ITEM_TYPE.GOLD;
			index = 1000;
		}


		_showRewardPopup( itemType, index );

		// Consumes the entry and saves the remaining queue, so the next opening continues from the
		// next entry.
		Singleton<UserData>.Instance.mysteryItemList.RemoveAt( 0 );

		Singleton< SaveData >.Instance.setData( SaveData.SAVE_DATA.MYSTERY_ITEM_LIST, Singleton< SaveData >.Instance.getDictionaryToString( Singleton<UserData>.Instance.mysteryItemList ) );
		Singleton< SaveData >.Instance.updateSaveData( );

		return true;
	}

	/// <summary>
	/// On the first completed daily claim a CHARACTER entry is queued first, ahead of a shuffled
	/// bag of kinds. The bag's mix depends on owned characters. Up to 10 gives 8 entries and no
	/// SKIN. 50 or more gives 11. From 11 to 49 gives 10 entries, three of them CHARACTER.
	/// </summary>
	void _setMysteryItemList( int haveCharacters ) {

		List<GameData.MYSTERY_ITEM_TYPE> tmpList = new List<GameData.MYSTERY_ITEM_TYPE>();


		if( Singleton<UserData>.Instance.missionDailyCompleteCount == 1 ) {

			Singleton<UserData>.Instance.mysteryItemList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
		}
		
		if( haveCharacters <= 10 ) {
			
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
		}
		else if( haveCharacters >= 50 ) {
			
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.SKIN );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
		}
		else {
			
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.CHARACTER );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.PET );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.SKIN );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GOLD );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
			tmpList.Add( GameData.MYSTERY_ITEM_TYPE.GEM );
		}
		
		// Each pass moves one random remaining element to the queue, so every element of tmpList
		// is appended once in random order; 8 entries take 8 passes.
		while( tmpList.Count > 0 ) {
			
			int randomNext = Random.Range( 0, tmpList.Count );
			
			Singleton<UserData>.Instance.mysteryItemList.Add( tmpList[ randomNext ] );
			
			tmpList.RemoveAt( randomNext );
		}
	}

	/// <summary>
	/// Sets the flag that onSelectClosePopup clears.
	/// </summary>
	public void completeShowRewardPopup( ) {

		Singleton<GameData>.Instance.isActiveMysteryPopup = true;
	}

	/// <summary>
	/// Shows the prize and applies it: characters, pets and skins are unlocked through UserData,
	/// while gold and gem amounts are added and their counters refreshed.
	/// </summary>
	void _showRewardPopup( GameData.MYSTERY_ITEM_TYPE itemType, int index ) {

		rewardBg.SetActive( true );

		// The popup sound follows the Music setting, while the box sound in showMysteryBox follows
		// Sound.
		if( Singleton<GameData>.Instance.Music ) {
			
			Singleton< GameData >.Instance.UIMgr.GetComponent<UISpriteMgr>().PopupSound.audio.Play();
		}

		// Every reward visual is hidden first so only the one for this prize shows.
		rewardCharacter.SetActive( false );
		rewardGold.SetActive( false );
		rewardGem.SetActive( false );
		rewardName.SetActive( false );
		rewardNameEn.SetActive( false );

		if( itemType == GameData.MYSTERY_ITEM_TYPE.CHARACTER || itemType == GameData.MYSTERY_ITEM_TYPE.PET || itemType == GameData.MYSTERY_ITEM_TYPE.SKIN ) {

			string aniName = string.Empty;
			string charName = string.Empty;

			if( itemType == GameData.MYSTERY_ITEM_TYPE.CHARACTER ) {

				GameData.CHAR_ID charID = _characterList[ index ];
				GameData.CharacterAniInfo aniData = Singleton<GameData>.Instance.CharacterPath[ charID ];

				aniName = aniData.aniName.aniIdle;
				charName = Singleton< LanguageMgr >.Instance.LanguageName( aniData.aniName.charName );

				Singleton<UserData>.Instance.updateCharUnlock( charID );

			}
			else if( itemType == GameData.MYSTERY_ITEM_TYPE.PET ) {

				GameData.PET_ID petID = _petList[ index ];
				GameData.PetAniInfo aniData = Singleton<GameData>.Instance.PetPath[ petID ];
				
				aniName = aniData.aniIdle;
				charName = Singleton< LanguageMgr >.Instance.PetLanguageName( petID );

				Singleton<UserData>.Instance.updatePetUnlock( petID );

			}
			else {

				GameData.CHAR_ID charID= _skinList[ index ].Key;
				int skinIndex = _skinList[ index ].Value;

				GameData.CharacterAniInfo aniData = Singleton<GameData>.Instance.CharacterPath[ charID ];

				aniName = aniData.skinList[ _skinList[ index ].Value ].aniName.aniIdle;
				charName = Singleton< LanguageMgr >.Instance.LanguageName( aniData.skinList[ skinIndex ].aniName.charName );


				Singleton<UserData>.Instance.updateSkinUnlock( charID, skinIndex );
			}
			
			
			// An empty animation name or display name skips that part of the display.
			if( aniName != string.Empty ) {

				rewardCharacter.SetActive( true );

				rewardCharacter.GetComponent<tk2dSpriteAnimator>().Play( aniName );
			}
			
			if( charName != string.Empty ) {

				// Chinese in both scripts, Korean and Japanese show the name on rewardName's
				// sprite; all other languages use rewardNameEn.
				if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH ||
				   Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH ||
				   Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ||
				   Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE) {
					
					rewardName.SetActive( true );

					rewardName.GetComponent<tk2dSprite>().SetSprite( charName );
				}
				else {

					rewardNameEn.SetActive( true );
					
					rewardNameEn.GetComponent<tk2dSprite>().SetSprite( charName );
				}
			}
			
		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.GOLD ) {
			
			// index holds the amount here, as set by _getMysteryBoxReward.
			int goldCount = index;
			
			rewardGold.SetActive( true );

			rewardItemIcon.spriteName = "ui_attend_icon_coin";
			rewardItemBg.SetActive( true );
			rewardItemLabel.text = goldCount.ToString( );

			Singleton<UserData>.Instance.coinCount += goldCount;
			Singleton<UserData>.Instance.updateCoinCount();

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>( ).updateCoin( );
		}
		else if( itemType == GameData.MYSTERY_ITEM_TYPE.GEM ) {
			
			int gemCount = index;
			
			rewardGem.SetActive( true );
			
			rewardItemIcon.spriteName = "ui_attend_reward_icon_gem";
			rewardItemBg.SetActive( true );
			rewardItemLabel.text = gemCount.ToString( );

			Singleton<UserData>.Instance.gemCount += gemCount;
			Singleton<UserData>.Instance.updateGemCount();

			Singleton<GameData>.Instance.UIMgr.GetComponent<UISpriteMgr>( ).updateGem( );
		}
		
		
		
	}

}
