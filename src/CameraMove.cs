/*
 * Keeps the camera 2.5 units above and 10 behind the player: it snaps there on the start screen
 * and eases there by iTween during play.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public GameObject objPlayer;
	public bool Reset;
	GameObject _myObject;
	
	
	void Start ()
	{
		Reset		= false;
		objPlayer	= GameObject.Find("Player_Prefab(Clone)");
		_myObject	= gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Singleton<GameData>.Instance.Failed) {
			return;	
		}
		
		if(objPlayer == null){
			// The player clone may not exist yet, so the lookup retries each frame until it does.
			objPlayer	= GameObject.Find("Player_Prefab(Clone)");	
			return;
		}
		
		if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_START){
			transform.position = objPlayer.transform.position + new Vector3(0,2.5f,-10);
		}else if(Singleton<GameData>.Instance.UIScene == GameData.UI_SCENE.UI_GAMEING){
			// A new 0.4 second tween starts each frame, so the camera trails the moving player.
			iTween.MoveTo(_myObject, objPlayer.transform.position + new Vector3(0,2.5f,-10), 0.4f);
		}
	}

	public void ResetPos()
	{
		iTween.MoveTo(_myObject, objPlayer.transform.position + new Vector3(0,2.5f,-10), 0.01f);
		Reset	= false;
	}
}
