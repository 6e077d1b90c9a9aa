// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4): a session start or stop prints a line.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession () { Debug.Log("[GoogleAnalytics] StartSession"); }
	public void StopSession () { Debug.Log("[GoogleAnalytics] StopSession"); }
}
