/*
 * Logs a counter value when a color tween reports finishing.
 */
using UnityEngine;

public class UIActionOnFinished : MonoBehaviour {
	
	int _repeatCount=0;
	
	
	public void onFinished( TweenColor tweenColor)
	{
		Debug.Log("ON FINISHED = " + _repeatCount);
	}
}
