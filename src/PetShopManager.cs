/*
 * Drives the pet shop screen: browsing pets with the arrows, showing each pet's lock state, price,
 * evolution progress and name sprite, and selecting or buying the shown pet. GameData.SelectPet
 * holds the pet on screen. selectedPet rebuilds every widget for that pet and sets bSelect and
 * _isActiveBuy, which decide what the select button does. For a locked pet, the select button
 * opens a coin or gem confirm panel, and its buy handlers call _buyPet to charge, unlock and
 * redraw. initPetShop has to run before a select or buy, because both play sounds through the
 * AudioSource it fetches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetShopManager : MonoBehaviour {
	/// <summary>
	/// True when the shown pet can be picked: PET_EMPTY or an unlocked pet. selectedPet sets it.
	/// </summary>
	public bool bSelect;
	
	public GameObject petShopConnectPanel;
	/// <summary>
	/// These flags are set while petBuyPanel (coin) or petGemBuyPanel is open. While one is set,
	/// the arrow, shop and collection buttons only close the panel.
	/// </summary>
	public bool isActivePetBuyButton;
	public bool isActivePetGemBuyButton;
	public GameObject petBuyPanel;
	public GameObject petGemBuyPanel;
	
	[System.Serializable]
	public class PetSoundInfo
	{
		public GameData.PET_ID petID;
		public AudioClip sound;
	}
	
	/// <summary>
	/// Maps pet IDs to a clip. PetSound returns the first entry whose ID matches
	/// GameData.SelectPet.
	/// </summary>
	public List<PetSoundInfo> PetSoundList = new List<PetSoundInfo>(); 
	
	public AudioClip soundPetRaiky3;
	public AudioClip soundPetFox3;
	
	public GameObject PetCoinBuyLabel;
	public GameObject petShopSpecialPanel;
	public GameObject petShopSpecialAbiliteText;
	public UISprite petShopSpecialText;
	public UISprite petShopSpecialIcon;
	
	public GameObject PetNameEnglish;
	public GameObject PetName;
	public GameObject PetEvolutionBg;
	public UISprite PetEvolutionGauge;
	public GameObject PetEvolutionLabel;
	public GameObject PetEvolution1;
	public GameObject PetEvolution2;
	public GameObject PetEvolution3;
	public GameObject PetEvolutionIng;	
	public GameObject CollaborationPanel;
	
	public GameObject petShopCoinOn;
	public GameObject petShopGemOn;
	public GameObject ShopPetTop;
	public UILabel petShopBestLabel;
	public UILabel petShopTotalLabel;
	
	public UISprite PetShopThiefStageIcon;
	
	/// <summary>
	/// selectedPet sets this only for a locked pet. The select button then opens a buy path for
	/// that pet, but does nothing for PET_NON.
	/// </summary>
	private bool _isActiveBuy;
	/// <summary>
	/// Taken from GameMgr in initPetShop and shared by every clip played here.
	/// </summary>
	private AudioSource _audio;
	
	// Use this for initialization
	void Start () {
		bSelect = true;	
		isActivePetBuyButton = false;
		isActivePetGemBuyButton = false;
		_isActiveBuy = false;
	}
	
	private IEnumerator NeedCoinAction(float fTime, string name, GameObject coinOn)
	{
		float nowTime = 0;   
		while(true)
        {
            if(nowTime >= fTime)
            {
                if(GameObject.Find(name) != null)
				{
                	GameObject.Find(name).GetComponent<UILabel>().color = Color.white;
                	GameObject.Find(name).GetComponent<TweenColor>().enabled = false;
					coinOn.SetActive(false);
				}
                GameObject.Find("Camera").GetComponent<UICamera>().useTouch = true;
                break;
            }
 
           	nowTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
	}
	
	public void initPetShop()
	{
		_audio = Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().audio;
		// The score strip shows the best score of the current mode and the total score.
		_updateShopScore(ShopPetTop, petShopBestLabel, petShopTotalLabel);
	}
	
	void onPetBuyBg()
	{
		hidePetBuyButton();
	}	
	
	void onPetBuyButton()
	{
		// Charges the PetPath price of the pet on screen. This is the pet the panel was opened
		// for, because the arrows only close the panel while it is open.
		GameData.PetAniInfo petAniInfo =  Singleton<GameData>.Instance.PetPath[ Singleton<GameData>.Instance.SelectPet ];
		
		_buyPet( Singleton<GameData>.Instance.SelectPet, GameData.MONEY_TYPE.GOLD, petAniInfo.price );
		hidePetBuyButton();
	}
	
	void onPetGemBuyButton()
	{
		GameData.PetAniInfo petAniInfo =  Singleton<GameData>.Instance.PetPath[ Singleton<GameData>.Instance.SelectPet ];		
		
		_buyPet( Singleton<GameData>.Instance.SelectPet, GameData.MONEY_TYPE.GEM, petAniInfo.price );
		hidePetGemBuyButton();
	}
	
	public void hidePetBuyButton()
	{
		isActivePetBuyButton = false;
		petBuyPanel.SetActive(false);
		// Restarts the arrow fade tweens that were stopped when the panel opened.
		GameObject.Find("pet_left_on").GetComponent<TweenAlpha>().enabled = true;
		GameObject.Find("pet_right_on").GetComponent<TweenAlpha>().enabled = true;		
	}
	
	public void hidePetGemBuyButton()
	{
		isActivePetGemBuyButton = false;
		petGemBuyPanel.SetActive(false);
		GameObject.Find("pet_left_on").GetComponent<TweenAlpha>().enabled = true;
		GameObject.Find("pet_right_on").GetComponent<TweenAlpha>().enabled = true;
	}
		
	public void onPetSelectButtonTouch()
	{
		// When bSelect is true, the shown pet becomes the user's pet, is saved, and the start UI
		// returns with the pet's sound.
		if( bSelect == true )
		{
			Singleton<GameData>.Instance.ChangeUI = true;
			Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_START;
			
			Singleton<UserData>.Instance.selectedPetID = Singleton<GameData>.Instance.SelectPet;
			
			// The ID is saved as its enum's integer value in text form, and updateSaveData runs
			// right after the set.
			Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_PET,  System.Convert.ToInt32( Singleton<UserData>.Instance.selectedPetID ).ToString() );
			Singleton<SaveData>.Instance.updateSaveData();
			
			// PET_EMPTY, the no-pet entry, plays nothing.
			if( Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_EMPTY )
			{
			}
			else if( Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_RAIKY )
			{
				int petLevel = Singleton<UserData>.Instance.getPetLevel( Singleton<UserData>.Instance.selectedPetID );
				
				// Raiky and Fox at level 3 have their own clip when sound is on. Otherwise the
				// PetSoundList clip is used, which is null when sound is off.
				if( petLevel == 3 && Singleton<GameData>.Instance.Sound )
				{
					_audio.PlayOneShot( soundPetRaiky3 );
				}
				else
				{
					_audio.PlayOneShot( PetSound() );
				}
			}
			else if( Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_FOX )
			{
				int petLevel = Singleton<UserData>.Instance.getPetLevel( Singleton<UserData>.Instance.selectedPetID );
				if( petLevel == 3 && Singleton<GameData>.Instance.Sound )
				{
					_audio.PlayOneShot( soundPetFox3 );
				}	
				else
				{
					_audio.PlayOneShot( PetSound() );
				}
			}
			else
			{
				_audio.PlayOneShot( PetSound() );
			}
		}
		else
		{
			// When bSelect is false, only a locked pet with _isActiveBuy set gets a buy path.
			// PET_NON falls through with no effect.
			if( _isActiveBuy == true )
			{
				GameData.PetAniInfo petAniInfo =  Singleton<GameData>.Instance.PetPath[ Singleton<GameData>.Instance.SelectPet ];		
				
				// USD_1 pets take no action here.
				if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.USD_1 )
				{
					// Pass
				}
				else if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.GEM )
				{
					// With enough gems, the confirm panel opens and the arrow tweens stop.
					// Otherwise the gem shop opens instead. An equal balance counts as enough, for
					// example 50 gems against a price of 50.
					if( Singleton<UserData>.Instance.gemCount >= petAniInfo.price  )
					{
						isActivePetGemBuyButton = true; 
						petGemBuyPanel.SetActive(true);
						GameObject.Find("pet_left_on").GetComponent<TweenAlpha>().enabled = false;
						GameObject.Find("pet_right_on").GetComponent<TweenAlpha>().enabled = false;
					}
					else
					{
						Singleton<GameData>.Instance.showGemShop();
						// need gem
					}
				}	
				else if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.DOWNLOAD )
				{
					// DOWNLOAD pets open the collaboration page through the Android plugin instead
					// of charging.
					AndroidPluginManager.GetInstance().AndroidPluginMoveCollaborationPage();
				}
				else //COIN, COMBINE
				{
					// Every other type, COIN and COMBINE included, is paid in coins with the same
					// balance check.
					if( Singleton<UserData>.Instance.coinCount >= petAniInfo.price  )
					{
						isActivePetBuyButton = true; 
						petBuyPanel.SetActive(true);
						GameObject.Find("pet_left_on").GetComponent<TweenAlpha>().enabled = false;
						GameObject.Find("pet_right_on").GetComponent<TweenAlpha>().enabled = false;
					}
					else
					{
						Singleton<GameData>.Instance.showCoinShop();
						// need coin
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Closes whichever confirm panel is open, checking the coin panel first, and returns true so
	/// the caller drops the touch. False means no panel was open.
	/// </summary>
	private bool _initActiveBuyButton()
	{
		if( isActivePetBuyButton == true )
		{
			hidePetBuyButton();
			return true;
		}
		else if ( isActivePetGemBuyButton == true )
		{
			hidePetGemBuyButton();
			return true;
		}
		return false;
	}
	
	public void onSelectGemShop()
	{
		if( _initActiveBuyButton() == true )
			return;
		
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onGemBgButtonTouch();
	}
	
	public void onSelectCoinShop()
	{
		if( _initActiveBuyButton() == true )
			return;		
		
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().onCoinBgButtonTouch();
	}
		
	public void onPetShopLeftButtonTouch()
	{
		// The arrows act only while the pet shop scene is current.
		if( Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_PET_SHOP ) 
			return;
		
		if( _initActiveBuyButton() == true )
			return;
		
		GameData.PET_ID petIndex = Singleton<GameData>.Instance.SelectPet;
		petIndex--;
		
		// Outside Korean, PET_RAIKY is passed over in both directions, so the arrows never land on
		// it in other languages.
		if( Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN &&
			petIndex == GameData.PET_ID.PET_RAIKY)
		{
			petIndex--;			
		}
		
		// Stepping below zero wraps to PET_NON.
		if( petIndex < 0 )
			petIndex = GameData.PET_ID.PET_NON;

		Singleton<GameData>.Instance.SelectPet = petIndex;
		
		selectedPet(petIndex);
	}
	
	public void onPetShopRightButtonTouch()
	{	
		if( Singleton<GameData>.Instance.UIScene != GameData.UI_SCENE.UI_PET_SHOP ) 
			return;

		// The same panel-closing rule as _initActiveBuyButton, written out inline.
		if( isActivePetBuyButton == true )
		{
			hidePetBuyButton();
			return;
		}
		else if( isActivePetGemBuyButton == true )
		{
			hidePetGemBuyButton();
			return;
		}		
		
		GameData.PET_ID petIndex = Singleton<GameData>.Instance.SelectPet;
		petIndex++;
		
		if( Singleton<LanguageMgr>.Instance.LanguageType != LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN &&
			petIndex == GameData.PET_ID.PET_RAIKY)
		{
			petIndex++;			
		}
		
		// Reaching PET_MAX wraps to PET_EMPTY.
		if( petIndex == GameData.PET_ID.PET_MAX )
			petIndex = GameData.PET_ID.PET_EMPTY;
		
		Singleton<GameData>.Instance.SelectPet = petIndex;
		
		selectedPet(petIndex);
	}
	
	/// <summary>
	/// Rebuilds the shop display for petID. Each per-pet widget is reset first, so each branch
	/// turns on only what its case needs. The state flags end up as follows: PET_EMPTY is
	/// selectable, PET_NON is neither selectable nor buyable, an unlocked pet is selectable, and a
	/// locked pet is buyable.
	/// </summary>
	public void selectedPet( GameData.PET_ID petID )
	{
		_isActiveBuy = false;
		PetCoinBuyLabel.SetActive(false);
		petShopSpecialPanel.SetActive(false);
		petShopSpecialAbiliteText.SetActive(false);
		GameObject.Find("pet_buy_coin").GetComponent<UILabel>().enabled = false;
		GameObject.Find("petShopDown").GetComponent<UISprite>().enabled = false;
		GameObject.Find("petShopDown").GetComponent<UISprite>().spriteName = "ui_shop_down_pet";
		// The pet renderer is turned back on here because the PET_EMPTY branch turns it off.
		Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.transform.renderer.enabled = true;
		PetName.SetActive(false);
		PetNameEnglish.SetActive(false);
		PetEvolutionBg.SetActive(false);
		CollaborationPanel.SetActive(false);
		
		if( petID == GameData.PET_ID.PET_EMPTY )
		{
			// PET_EMPTY hides the pet model but still shows a name sprite and a usable select
			// button.
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.transform.renderer.enabled = false;
			GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_select";
			if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ||
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH || 
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH || 
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE )
			{
				PetName.SetActive(true);
				PetName.GetComponent<tk2dSprite>().SetSprite( Singleton<LanguageMgr>.Instance.PetLanguageName( petID ) );
			}
			else
			{
				PetNameEnglish.SetActive(true);
				PetNameEnglish.GetComponent<tk2dSprite>().SetSprite( Singleton<LanguageMgr>.Instance.PetLanguageName( petID ) );
			}			
			bSelect = true;
		}
		else if( petID == GameData.PET_ID.PET_NON )
		{	
			// PET_NON plays the coming-soon animation with a locked select button. _isActiveBuy
			// stays false, so a select touch does nothing.
			Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.GetComponent<PetMove>().anim.Play("Pet_commingsoon");	
			GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_select_lock";
			bSelect = false;
			GameObject.Find("pet_left_on").GetComponent<UISprite>().enabled = true;
		}
		else
		{
			// The progress marker starts on the first evolution icon and moves one icon for each
			// stage the loop below reaches.
			PetEvolutionIng.SetActive(true);
			PetEvolutionIng.transform.localPosition = PetEvolution1.transform.localPosition;
			
			GameData.PetAniInfo petAniInfo =  Singleton<GameData>.Instance.PetPath[ petID ];
			
			if( Singleton<GameData>.Instance.getIsUnlockPet( petID ) == true )
			{
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.GetComponent<PetMove>().anim.Play(Singleton<GameData>.Instance.PetPath[ petID ].aniIdle);
				GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_select";
				
				// Unlocked COMBINE pets show the special panel, with an icon chosen per pet. A
				// COMBINE pet not listed keeps whatever icon sprite is already set.
				if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.COMBINE )
				{
					petShopSpecialPanel.SetActive(true);
					if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
					{
						petShopSpecialText.spriteName = "ui_pet_button_ko";
					}
					else
					{
						petShopSpecialText.spriteName = "ui_pet_button_en";
					}
					
					if( petID == GameData.PET_ID.PET_RUDOLPH )
					{
						petShopSpecialIcon.spriteName = "ui_icon_santa";
					}
					else if( petID == GameData.PET_ID.PET_WOLF )
					{
						petShopSpecialIcon.spriteName = "ui_icon_wolfgirl";
					}
					else if( petID == GameData.PET_ID.PET_DONKEY )
					{
						petShopSpecialIcon.spriteName = "ui_icon_swordman";
					}
					else if( petID == GameData.PET_ID.PET_POLARBEAR )
					{
						petShopSpecialIcon.spriteName = "ui_icon_snowman";
					}	
				}
				else if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.GEM )
				{
					// Among GEM pets, only PET_GOLDENPIG gets an abilities sprite.
					if( petID == GameData.PET_ID.PET_GOLDENPIG )
					{
						petShopSpecialAbiliteText.SetActive(true);
						if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
						{
							petShopSpecialAbiliteText.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_ko";
						}
						else
						{
							petShopSpecialAbiliteText.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_en";
						}
					}
				}
				else
				{
					// Every other type shows evolution progress. The list gives the count each
					// stage needs, and petCount is the number the user owns of this pet.
					List<int> petEvolutionCountList = Singleton<GameData>.Instance.getPetEvolutionCount( petID );
					int petCount = Singleton<UserData>.Instance.getPetInfo( petID ).count;
					
					PetEvolution1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 1, false );
					PetEvolution2.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 2, false );
					PetEvolution3.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 3, false );
					
					int petEvoCount = 0;
					// The loop subtracts each stage threshold while petCount covers it, lights
					// that icon and moves the marker on. It stops at the first stage not covered.
					// With thresholds 10, 20, 30 and a count of 25, stage one is lit, 15 is left,
					// and the loop stops at stage two.
					for( int evoCount = 0; evoCount < petEvolutionCountList.Count; evoCount++ )
					{
						if( petCount >= petEvolutionCountList[ evoCount ] )
						{
							petCount -= petEvolutionCountList[ evoCount ];
							
							if( petEvoCount == 0 )
							{							
								PetEvolution1.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 1, true);
								PetEvolutionIng.transform.localPosition = PetEvolution2.transform.localPosition;
							}
							else if( petEvoCount == 1 )
							{
								PetEvolution2.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 2, true);
								PetEvolutionIng.transform.localPosition = PetEvolution3.transform.localPosition;
							}
							else if( petEvoCount == 2 )
							{
								PetEvolution3.GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.getPetEvolutionIconName( petID, 3, true);
							}
							
							
							petEvoCount++;
						}
						else
						{
							break;
						}
					}
					
					bool isMaxEvo = false;
					// When every stage is covered, the stage is clamped to the last one, the
					// marker is hidden and the gauge is full. With 70 pets and thresholds 10, 20,
					// 30, 10 is left over, yet the label reads 30/30.
					if( petEvoCount >= petEvolutionCountList.Count )
					{
						petEvoCount = petEvolutionCountList.Count - 1;
						PetEvolutionIng.SetActive(false);		
						isMaxEvo = true;
					}
	
					// Otherwise the gauge is the remainder over the next threshold: 15 over 20
					// gives 0.75 and the label 15/20.
					int maxEvolutionCount = petEvolutionCountList[ petEvoCount ];
					
					PetEvolutionBg.SetActive(true);
					// Both sides are cast to float, because integer division would give 0 for any
					// partial stage.
					float gaugePer = (float)petCount / (float)maxEvolutionCount;
					
					
					if( isMaxEvo == true )
					{
						gaugePer = 1.0f;
						petCount = maxEvolutionCount;						
					}
					
					PetEvolutionGauge.fillAmount = gaugePer;
					string petEvoLabel = petCount + "/" + maxEvolutionCount;
					PetEvolutionLabel.GetComponent<UILabel>().text = petEvoLabel;
				}
				bSelect = true;
			}
			else
			{	
				// Locked pets play their lock animation and show a buy button and a price that
				// depend on the unlock type. bSelect false with _isActiveBuy true sends the next
				// select touch to the buy path.
				Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().Pet.GetComponent<PetMove>().anim.Play(Singleton<GameData>.Instance.PetPath[ petID ].aniLock);
				
				if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.COMBINE )
				{
					petShopSpecialPanel.SetActive(true);
					if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
					{
						petShopSpecialText.spriteName = "ui_pet_button_lock_ko";
					}
					else
					{
						petShopSpecialText.spriteName = "ui_pet_button_lock_en";
					}
					
					if( petID == GameData.PET_ID.PET_RUDOLPH )
					{
						petShopSpecialIcon.spriteName = "ui_icon_off_santa";
					}
					else if( petID == GameData.PET_ID.PET_WOLF )
					{
						petShopSpecialIcon.spriteName = "ui_icon_off_wolfgirl";
					}
					else if( petID == GameData.PET_ID.PET_DONKEY )
					{
						petShopSpecialIcon.spriteName = "ui_icon_off_swordman";
					}
					else if( petID == GameData.PET_ID.PET_POLARBEAR )
					{
						petShopSpecialIcon.spriteName = "ui_icon_off_snowman";
					}
					// Locked COMBINE pets use the coin buy button, which matches the coin path in
					// onPetSelectButtonTouch.
					GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_coin_buy";
					PetCoinBuyLabel.SetActive(true);
					PetCoinBuyLabel.GetComponent<UILabel>().text = Singleton<GameData>.Instance.PetPath[ petID ].price.ToString();
				}
				else if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.GEM )
				{					
					if( petID == GameData.PET_ID.PET_GOLDENPIG )
					{
						petShopSpecialAbiliteText.SetActive(true);
						if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN )
						{
							petShopSpecialAbiliteText.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_ko";
						}
						else
						{
							petShopSpecialAbiliteText.GetComponent<UISprite>().spriteName = "ui_goldpig_abilities_en";
						}
					}
					GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_gem_buy";
					PetCoinBuyLabel.SetActive(true);
					PetCoinBuyLabel.GetComponent<UILabel>().text = Singleton<GameData>.Instance.PetPath[ petID ].price.ToString();
				}
				else if( petAniInfo.unlockType == GameData.PET_UNLOCK_TYPE.DOWNLOAD )
				{
					// DOWNLOAD pets show no price, only the collaboration panel.
					CollaborationPanel.SetActive(true);
					GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_download";
				}
				else
				{
					// COIN and any other type show the coin buy button with the PetPath price.
					GameObject.Find("pet_select").GetComponent<UISprite>().spriteName = "ui_button_coin_buy";
					PetCoinBuyLabel.SetActive(true);
					PetCoinBuyLabel.GetComponent<UILabel>().text = Singleton<GameData>.Instance.PetPath[ petID ].price.ToString();
				}
				bSelect = false;
				_isActiveBuy = true;
			}

			// Korean, both Chinese scripts and Japanese use the PetName sprite, and every other
			// language uses PetNameEnglish. Either way the sprite is the one LanguageMgr names for
			// the pet.
			if( Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_KOREAN ||
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_SCH || 
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_CHINESE_TCH || 
				Singleton<LanguageMgr>.Instance.LanguageType == LanguageMgr.LANGUAGE_TYPE.LANGUAGE_JAPANESE )
			{
				PetName.SetActive(true);
				PetName.GetComponent<tk2dSprite>().SetSprite( Singleton<LanguageMgr>.Instance.PetLanguageName( petID ) );
			}
			else
			{
				PetNameEnglish.SetActive(true);
				PetNameEnglish.GetComponent<tk2dSprite>().SetSprite( Singleton<LanguageMgr>.Instance.PetLanguageName( petID ) );
			}			
		}
	}
	
	public void onSelectButtonPetCollection()
	{
		// Like the arrows, a touch here first closes an open confirm panel and stops. Only when no
		// panel is open does it switch to the pet collection scene.
		if( isActivePetBuyButton == true )
		{
			hidePetBuyButton();
			return;
		}
		else if( isActivePetGemBuyButton == true )
		{
			hidePetGemBuyButton();
			return;
		}
			
		Singleton<GameData>.Instance.ChangeUI = true;
		Singleton<GameData>.Instance.UIScene = GameData.UI_SCENE.UI_PET_COLLECTION;
	}
	
	/// <summary>
	/// Plays the pet clip, subtracts the price from the chosen currency and saves the count, then
	/// plays the buy clip, unlocks the pet and redraws it through selectedPet. The balance is
	/// checked in onPetSelectButtonTouch before a confirm panel opens, and this method subtracts
	/// without checking again.
	/// </summary>
	void _buyPet( GameData.PET_ID petID, GameData.MONEY_TYPE moneyType, int price )
	{
		_audio.PlayOneShot( PetSound() );
		
		if( moneyType == GameData.MONEY_TYPE.GOLD )
		{
			// For example, 1200 coins and a price of 500 leave 700, which pet_coin then shows.
			Singleton<UserData>.Instance.coinCount -= price;
			Singleton<UserData>.Instance.updateCoinCount();
			GameObject.Find("pet_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();
		}
		else if( moneyType == GameData.MONEY_TYPE.GEM )
		{
			Singleton<UserData>.Instance.gemCount -= price;
			Singleton<UserData>.Instance.updateGemCount();
			if( petID == GameData.PET_ID.PET_GOLDENPIG )
			{
				// Gems spent on PET_GOLDENPIG are also reported as an analytics event.
				AnalyticsEventManager.getInstance().sendAnalyticsUseGem(GameData.ANALYTICS_USE_GEM.shop_goldpig);
			}
			GameObject.Find("pet_gem").GetComponent<UILabel>().text = Singleton<UserData>.Instance.gemCount.ToString();
		}
		
		// The buy sound depends on the Sound flag, as every sound effect does.
		if( Singleton<GameData>.Instance.Sound == true )
		{
			_audio.PlayOneShot( Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().SoundBuy );
		}
		
		// The unlock is recorded before selectedPet runs, and selectedPet then reads the unlock
		// state to redraw the pet.
		Singleton<UserData>.Instance.updatePetUnlock( petID );
		
		// pet_coin is refreshed whichever currency was spent.
		GameObject.Find("pet_coin").GetComponent<UILabel>().text = Singleton<UserData>.Instance.coinCount.ToString();

		selectedPet(petID);
	}

	void _updateShopScore( GameObject topBg, UILabel bestLabel, UILabel totalLabel )
	{
		// Chooses the top banner sprite and the best-score field from GameData.SelectMode, and any
		// mode not listed uses BestScore. The thief stage icon is hidden first and shown only for
		// THIEF.
		PetShopThiefStageIcon.enabled = false;
		if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.TIME_ATTACK )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_timemode";
			_updateTimeModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.WAVE )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_wavemode";
			_updateWaveModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.THIEF  )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_thiefmode";
			PetShopThiefStageIcon.enabled = true;
			_updateThiefModeScore( bestLabel, totalLabel );
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.MEGAVOLT )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_megavoltmode";
			_updateMegavoltModeScore( bestLabel, totalLabel );			
		}
		else if( Singleton<GameData>.Instance.SelectMode == GameData.MODE_ID.HARD )
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_shop_top_hardmode";
			_updateHardModeScore( bestLabel, totalLabel );
		}
		else
		{
			topBg.GetComponent<UISprite>().spriteName = "ui_stop_top_normal";
			_updateNormalModeScore( bestLabel, totalLabel );
		}
	}
	
	void _updateMegavoltModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.VoltScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
	
	void _updateHardModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.HardScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
	
	void _updateNormalModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.BestScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();		
	}
	
	void _updateWaveModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.WaveScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
	
	void _updateThiefModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		bestLabel.text = Singleton<UserData>.Instance.ThiefScore.ToString();
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
	
	void _updateTimeModeScore( UILabel bestLabel, UILabel totalLabel )
	{
		// TimeScore is read in hundredths of a second, and 0 means no record, shown as -:--.--.
		int bestMilliSecs = Singleton<UserData>.Instance.TimeScore;
		if( bestMilliSecs == 0 )
		{
			bestLabel.text = "-:--.--";
		}
		else
		{
			// For example, 12345 gives 45 hundredths and 123 seconds, which is 2 minutes and 3
			// seconds, shown as 2:03.45. Seconds and hundredths are padded to two digits.
			int nMilliSecs = bestMilliSecs % 100;		
			int nSecs = bestMilliSecs / 100 % 60;
			int nMins = bestMilliSecs / 100 / 60;
			
			string s = nSecs.ToString();
			if( nSecs < 10 )
			{
				s = "0" + nSecs;
			}
			string ss = nMilliSecs.ToString();
			if( nMilliSecs < 10 )
			{
				ss = "0" + ss;
			}	
		
			string str = nMins.ToString () + ":" + s + "." + ss;
			bestLabel.text = str;
		}
		totalLabel.text = Singleton<UserData>.Instance.TotalScore.ToString();
	}
	
	/// <summary>
	/// Returns null when Sound is off or when no PetSoundList entry matches SelectPet. If an ID
	/// appears twice, the first entry wins.
	/// </summary>
	AudioClip PetSound()
	{
		if( Singleton<GameData>.Instance.Sound == false )
			return null;
		
		foreach( PetSoundInfo info in PetSoundList )			
		{
			if( info.petID == Singleton<GameData>.Instance.SelectPet )
			{
				return info.sound;
			}
		}
		return null;
	}
}
