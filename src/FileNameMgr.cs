/// <summary>
/// Effect clip names of the characters whose skins do not use the new effect names. It is a plain
/// lookup: GameData.Awake calls it while GameData is still being built.
/// </summary>
public class FileNameMgr
{
	private static FileNameMgr _instance = null;

	public static FileNameMgr getInstance ()
	{
		if (_instance == null) {
			_instance = new FileNameMgr ();
		}
		return _instance;
	}

	// The charged turn and move use the same clips as the plain ones (PlayerMove, PlayerEnemyMove).
	public string getCharTurnEffect (GameData.CHAR_ID charID)
	{
		return "effect_turn";
	}

	public string getCharMoveEffect (GameData.CHAR_ID charID)
	{
		return "effect_move";
	}

	// Only these characters have a speed clip of their own (GameMgr plays the same names for them);
	// everyone else shares the plain speed clip.
	public string getCharSppedEffect (GameData.CHAR_ID charID)
	{
		switch (charID) {
		case GameData.CHAR_ID.CHAR_SANTA:		return "effect_santa_speed";
		case GameData.CHAR_ID.CHAR_SNOWMAN:		return "effect_snowman_speed";
		case GameData.CHAR_ID.CHAR_WOLFGIRL:	return "effect_wolfgirl_speed";
		case GameData.CHAR_ID.CHAR_SWORDMAN:	return "effect_swordman_speed";
		case GameData.CHAR_ID.CHAR_ANIMAL:		return "effect_animal_speed";
		}
		return "effect_speed";
	}
}
