/*
 * Shows the stored coin count in a label at start and whenever updateUI runs.
 */
using UnityEngine;

public class UICoin : MonoBehaviour {
	public UILabel coinLabel;
	// Use this for initialization
	void Start () {
		updateUI();
	}
	
	public void updateUI () {
		coinLabel.text = Singleton<UserData>.Instance.coinCount.ToString();
	}
}
