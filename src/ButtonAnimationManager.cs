using UnityEngine;

/// <summary>
/// Animated turn and up buttons of the BUTTON and TRANSFORM characters. UISpriteMgr enables it and
/// calls initButton for those characters only; while disabled it does nothing, so the static
/// sprites stay.
/// </summary>
public class ButtonAnimationManager : MonoBehaviour
{
	// "ui_button_<character>_turn" or "_up"; "_01" is added when released, "_02" when pressed.
	private string _spriteName = null;

	public void initButton ()
	{
		GameData gameData = Singleton<GameData>.Instance;
		bool isTurn = gameObject == gameData.UIMgr.GetComponent<UISpriteMgr>().turnButton
			|| gameObject == gameData.GameMgr.GetComponent<GameMgr>().TurnButton;

		// With bSwap the turn button shows the up sprite and the other way round, as the static
		// sprites do.
		if (Singleton<UserData>.Instance.bSwap) {
			isTurn = !isTurn;
		}

		_spriteName = "ui_button_" + gameData.CharacterPath[gameData.SelectCharacter].name + (isTurn ? "_turn" : "_up");
		releaseButtonAnimation ();
	}

	public void touchButtonAnimation ()
	{
		_setSprite ("_02");
	}

	public void releaseButtonAnimation ()
	{
		_setSprite ("_01");
	}

	void _setSprite (string frame)
	{
		if (enabled && _spriteName != null) {
			GetComponent<UISprite>().spriteName = _spriteName + frame;
		}
	}
}
