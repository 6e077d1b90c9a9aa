// Stand-in for the game's Android activity (UnityPlayer.currentActivity): answers by name each Java
// method AndroidPluginManager calls, printing the call; billing answers unpaid unless a test's own
// call sets BillingPaid. Replies go to scene objects the way UnitySendMessage does (next frame).
// The partner app's store page (AndroidMoveCollaborationPage) stands in for installing that app on
// this device (a mark in GAME_DATA_DIR); from then on AndroidUpdateProvidedPet answers Setup.UnlockPet.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {

public class AndroidActivity : AndroidJavaObject {
	// Play billing pays only when a test's own call sets this; nothing else does.
	public static bool BillingPaid = false;

	static readonly string[] methods = {
		"AndroidQuickGame", "AndroidShowCloseAd", "AndroidIsActiveViscuitAds", "AndroidShowViscuitAds",
		"AndroidShowOfferWall", "AndroidReview", "AndroidMoveCollaborationPage", "AndroidRestore",
		"AndroidShowInterstitial", "AndroidShowInMobiInterstitial", "AndroidShowValuepotionInterstitial",
		"AndroidShowTapjoyOfferwall", "AndroidOpenValuepotionOfferwall", "AndroidExit", "AndroidInApp",
		"AndroidPublicKey", "AndroidInviteUser", "AndroidUpdateProvidedPet", "AndroidSendEmail",
		"AndroidMessageBox", "AndroidMessageBoxWithLanguage", "AndroidMessageBoxWithEvent", "AndroidShare",
		"AndroidSendAnalyticsEvent", "AndroidFaceBook", "AndroidBuyItem" };

	// On start the activity tells Setup the device's language, id and clock state. The language goes
	// first: SetDeviceID reads the Tnk flag that DeviceLanguages sets.
	internal AndroidActivity () {
		string language = Environment.GetEnvironmentVariable("DEVICE_LANGUAGE");
		UnitySendMessage("Setup", "DeviceLanguages", string.IsNullOrEmpty(language) ? "en" : language);
		UnitySendMessage("Setup", "SetDeviceID", DeviceId());
		UnitySendMessage("Setup", "SetDifferentTime", "false");
	}

	// device_id.txt in the device's storage: a Guid made on first start.
	static string DeviceId () {
		string file = Path.Combine(Application.persistentDataPath, "device_id.txt");
		if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString());
		return File.ReadAllText(file).Trim();
	}

	static void UnitySendMessage (string objectName, string methodName, string message) {
		FrameLoop.Post(() => GameObject.Find(objectName)?.SendMessage(methodName, message));
	}

	public override void Call (string methodName, params object[] args) {
		if (Array.IndexOf(methods, methodName) < 0) throw new MissingMethodException("AndroidActivity", methodName);
		Debug.Log("[Android] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
		if (methodName == "AndroidBuyItem") Buy((int)args[0]);
		string partnerApp = Path.Combine(Application.persistentDataPath, "partner_app_installed");
		if (methodName == "AndroidMoveCollaborationPage") File.WriteAllText(partnerApp, "");
		if (methodName == "AndroidUpdateProvidedPet" && File.Exists(partnerApp)) UnitySendMessage("Setup", "UnlockPet", "24");
	}

	// Unpaid: failedPurchaseItem. Paid: completePurchaseItem with the purchase's JSON and a signature.
	static void Buy (int index) {
		if (!BillingPaid) {
			UnitySendMessage("Setup", "failedPurchaseItem", index.ToString());
			return;
		}
		string purchase = "{\"orderId\":\"" + Guid.NewGuid() + "\",\"itemIndex\":" + index + ",\"purchaseState\":0}";
		string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(purchase)));
		UnitySendMessage("Setup", "completePurchaseItem", "{\"itemIndex\":" + index + ",\"receipt1\":\""
			+ purchase.Replace("\"", "\\\"") + "\",\"receipt2\":\"" + signature + "\"}");
	}
}

}
