using UnityEngine;

/// <summary>
/// Friend tab of the match popup. The room name is typed on the on-screen keyboard and kept in
/// MatchPopup.roomNameText; friends who type the same name meet in the same room.
/// </summary>
public class FriendPvpManager : MonoBehaviour
{
	public UILabel roomNameLabel;

	// Open until the player finishes typing.
	private TouchScreenKeyboard _keyboard;

	void Update ()
	{
		if (_keyboard != null) {
			_openKeyboard ();
		}
	}

	// Called when the friend tab opens. The last room name is kept for the next match.
	public void updateFriendPvp ()
	{
		MatchPopup matchPopup = _getMatchPopup ();
		// MatchPopup starts a friend match only with a name other than "", so null becomes "".
		if (matchPopup.roomNameText == null) {
			matchPopup.roomNameText = string.Empty;
		}
		roomNameLabel.text = matchPopup.roomNameText;
	}

	public void onRoomNameButton ()
	{
		if (_keyboard == null) {
			_keyboard = TouchScreenKeyboard.Open (string.Empty);
		}
	}

	void _openKeyboard ()
	{
		if (_keyboard.done) {
			_getMatchPopup ().roomNameText = _keyboard.text;
			_keyboard = null;
			updateFriendPvp ();
		}
	}

	MatchPopup _getMatchPopup ()
	{
		return Singleton<GameData>.Instance.GameMgr.GetComponent<GameMgr>().matchPanel.GetComponent<MatchPopup>();
	}
}
