// Stand-in for Unity Ads 1.x (UnityEngine.Advertisements): an ad is always ready, and a shown ad
// plays to the end: the result callback gets Finished on the next frame.
using System;

namespace UnityEngine.Advertisements {

public enum ShowResult { Finished }

public class ShowOptions {
	public Action<ShowResult> resultCallback { get; set; }
}

public static class Advertisement {
	public static void Initialize (string appId) { Debug.Log("[UnityAds] Initialize " + appId); }

	public static bool isReady (string zoneId = null) { return true; }

	public static void Show (string zoneId = null, ShowOptions options = null) {
		Debug.Log("[UnityAds] Show " + (zoneId ?? "default"));
		if (options != null && options.resultCallback != null) FrameLoop.Post(() => options.resultCallback(ShowResult.Finished));
	}
}

}
