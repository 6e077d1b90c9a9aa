/*
 * Animates the pet sprite beside the player, with an idle clip at start, a step clip per move, and
 * position and facing updates. Each entry point does nothing when UserData.selectedPetID is empty,
 * but clip names are looked up with GameData.SelectPet.
 */
using UnityEngine;

public class PetMove : MonoBehaviour {

	public tk2dSpriteAnimator anim;	
	Transform _petTransform;
	int _aniIndex;

	void Start() {
		anim = GetComponent<tk2dSpriteAnimator> ();			
		_petTransform = transform;
		_aniIndex = 1;

		if(Singleton<UserData>.Instance.selectedPetID != GameData.PET_ID.PET_EMPTY){
			string aniIdleName = Singleton<GameData>.Instance.PetPath[Singleton<GameData>.Instance.SelectPet].aniIdle;
			anim.Play(aniIdleName);
		}
	}

	public void petAnimation(bool isWalking){
		if (Singleton<GameData>.Instance.Failed || Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_EMPTY)
			return;

		// For the chameleon, isWalking is ignored and numbered clips are cycled instead.
		if(Singleton<GameData>.Instance.SelectPet == GameData.PET_ID.PET_CHAMELEON){
			// The cycle length comes from pet level: 1, 3, 5 and 7 clips for level 1, 2, 3 and any
			// other level. At level 2, successive calls play left1, left2, left3, left1 and so on.
			int maxAniCount = 1;
			int petLevel = Singleton<UserData>.Instance.getPetLevel(GameData.PET_ID.PET_CHAMELEON);
			if(petLevel == 1)
				maxAniCount = 1;
			else if(petLevel == 2)
				maxAniCount = 3;
			else if(petLevel == 3)
				maxAniCount = 5;
			else
				maxAniCount = 7;
			
			string aniLeftName = "Pet_chameleon_left";
			// _aniIndex starts at 1 in Start, so the first clip is Pet_chameleon_left1.
			aniLeftName += _aniIndex;

			if(_aniIndex < maxAniCount)
				_aniIndex++;
			else
				_aniIndex = 1;

			anim.Play(aniLeftName);
		}
		else{
			if (isWalking) {
				anim.Play(Singleton<GameData>.Instance.PetPath[Singleton<GameData>.Instance.SelectPet].aniRight);
			} 
			else {
				anim.Play(Singleton<GameData>.Instance.PetPath[Singleton<GameData>.Instance.SelectPet].aniLeft);
			}
		}
	}

	public void setPosition(Vector3 pos, bool isTurn){
		if(Singleton<UserData>.Instance.selectedPetID == GameData.PET_ID.PET_EMPTY)
			return;
		
		_petTransform.localPosition = pos;

		if (isTurn){
			// Only the sign of x is flipped; y and z scale are forced back to 1.
			_petTransform.localScale = new Vector3(_petTransform.localScale.x * -1, 1, 1);
		}	
	}
}
