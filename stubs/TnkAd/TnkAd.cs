// Stand-in for the TnkAd SDK's Unity plugin (TnkAd.Plugin, TnkAd.EventHandler): each call that names a
// handler object reaches it by name and calls its callbacks (by SendMessage, on the next frame) as the
// SDK would; shown ads print a line and close at once (close type 0, a plain close).
using System.Collections.Generic;
using UnityEngine;

namespace TnkAd {

public class EventHandler : MonoBehaviour {
	public virtual void onLoad () {}
	public virtual void onClose (int type) {}
	public virtual void onFailure (int errCode) {}
	public virtual void onReturnQueryPublishState (int state) {}
	public virtual void onReturnQueryPoint (int point) {}
	public virtual void onReturnPurchaseItem (long curPoint, long seqId) {}
	public virtual void onVideoCompleted (bool skipped) {}
}

public class Plugin {
	static Plugin instance;
	// The player's point total on the offerwall: 0 unless a test sets it.
	public static int Points = 0;

	readonly Dictionary<string, string> loaded = new Dictionary<string, string>();	// logic name -> handler object
	string lastInterstitial;	// the interstitial loaded last: what showInterstitialAd() shows

	public static Plugin Instance { get { return instance ?? (instance = new Plugin()); } }

	public void setUserName (string userName) { Debug.Log("[TnkAd] setUserName " + userName); }
	public void showVideoCloseButton (bool show) { Debug.Log("[TnkAd] showVideoCloseButton " + show); }

	// 1: the offerwall is published.
	public void queryPublishState (string handlerName) { Send(handlerName, "onReturnQueryPublishState", 1); }
	public void queryPoint (string handlerName) { Send(handlerName, "onReturnQueryPoint", Points); }

	public void prepareInterstitialAd (string logicName, string handlerName) { Prepare(logicName, handlerName, true); }
	public void prepareVideoAd (string logicName, string handlerName) { Prepare(logicName, handlerName, false); }

	public void showInterstitialAd () { showInterstitialAd(lastInterstitial); }

	public void showInterstitialAd (string logicName) {
		string handler = Take("showInterstitialAd", logicName);
		if (handler != null) Send(handler, "onClose", 0);
	}

	// The video is watched to the end.
	public void showVideoAd (string logicName) {
		string handler = Take("showVideoAd", logicName);
		if (handler == null) return;
		Send(handler, "onVideoCompleted", false);
		Send(handler, "onClose", 0);
	}

	// The offerwall opens and is closed.
	public void popupAdList (string title, string handlerName) {
		Debug.Log("[TnkAd] popupAdList " + title);
		Send(handlerName, "onClose", 0);
	}

	void Prepare (string logicName, string handlerName, bool interstitial) {
		loaded[logicName] = handlerName;
		FrameLoop.Post(() => {
			if (interstitial) lastInterstitial = logicName;
			GameObject.Find(handlerName)?.SendMessage("onLoad");
		});
	}

	// A loaded ad is shown once; its handler, or null when none is loaded.
	string Take (string call, string logicName) {
		string handler = null;
		if (logicName != null) loaded.Remove(logicName, out handler);
		Debug.Log("[TnkAd] " + call + " " + logicName + (handler != null ? "" : " (no ad loaded)"));
		return handler;
	}

	static void Send (string handlerName, string method, object value) {
		FrameLoop.Post(() => GameObject.Find(handlerName)?.SendMessage(method, value));
	}
}

}
