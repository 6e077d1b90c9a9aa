// The start: what the Unity player does for the game. It places the scene's root objects, fills the
// scene-only serialized lists with blank entries, drives frames and turns command lines into touches.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Player
{
	// Serialized lists that only the scene fills, and how many entries the code reads from each.
	static readonly (string field, int count)[] SceneLists = {
		("attendList", 7), ("SkinIconList", 3), ("CollectionInfoList", 16), ("GuageBarList", 4), ("missionLevelList", 4) };
	// The panels' scripts, on the objects of the roots' fields that hold them in the scene (inactive, as saved).
	static readonly (string host, Type script)[] Panels = {
		("AttendPopupUI", typeof(AttendPopupManager)), ("ShopUI", typeof(CharacterShopManager)), ("CoinShopUI", typeof(CoinShopManager)),
		("CollectionUI", typeof(CollectionManager)), ("ExitUI", typeof(ExitManager)), ("FeaturedPanel", typeof(FeaturedPopupManager)),
		("GemShopUI", typeof(GemShopManager)), ("MapShopUI", typeof(MapShopManager)), ("MissionUI", typeof(MissionManager)),
		("MysteryBoxPopupUI", typeof(MysteryBoxManager)), ("PauseUI", typeof(PauseManager)), ("PetShopUI", typeof(PetShopManager)),
		("RealTimeResultUI", typeof(RealTimePlayResult)), ("RestoreUI", typeof(RestoreManager)), ("RestorePopupUI", typeof(RestorePopupManager)),
		("OverUI", typeof(ResultPopupManager)), ("SelectModeUI", typeof(SelectModeManager)), ("SettingUI", typeof(SettingManager)),
		("GameUICoinBg", typeof(UICoin)), ("waitPopup", typeof(WaitPopupManager)), ("bonusBg", typeof(BonusBgManager)),
		("NormalModePanel", typeof(InfiniteModeManager)), ("invitePopup", typeof(InviteManager)), ("matchPanel", typeof(MatchPopup)),
		("UIPopupLockPanel", typeof(PopupLockManager)), ("matchGamePanel", typeof(PvpInfoPopup)), ("readyPanel", typeof(RealTimeGamePopup)),
		("HardModeUpgradePanel", typeof(HardModeUIManager)) };
	// The scripts the scene's prefabs carry, so that their clones have run Start before the code calls them.
	static readonly (string prefab, Type script)[] PrefabScripts = {
		("prefabCoin", typeof(CoinManager)), ("prefabBigCoin", typeof(CoinManager)), ("prefabBigCoin2", typeof(CoinManager)),
		("prefabPvpTicket", typeof(PvpTicketManager)), ("PetPrefab", typeof(PetMove)), ("ThiefPrefab", typeof(ThiefMove)) };
	// Balance labels: one scene object each, reached both by UISpriteMgr's field and by this name.
	static readonly (string field, string name)[] SceneNames = {
		("MainUICoin", "main_coin"), ("GameUICoin", "game_coin"), ("ShopUICoin", "shop_coin"), ("ShopUIGem", "shop_gem"), ("PetShopUICoin", "pet_coin"), ("PetShopUIGem", "pet_gem"),
		("MapShopUICoin", "map_coin"), ("MapShopUIGem", "map_gem") };
	const int TapFrames = 10;

	/// <summary>Builds the scene's roots in the scene's order and runs the first second.</summary>
	public static void Build ()
	{
		FrameLoop.Reset();
		FrameLoop.ComponentAdded -= Fill;
		FrameLoop.ComponentAdded += Fill;
		UISpriteMgr ui = Root<UISpriteMgr>("UIMgr");
		GameMgr gameMgr = Root<GameMgr>("GameMgr");
		// The main screen's title and banner: one scene object each, reached by both roots.
		Setup setup = Root<Setup>("Setup");
		setup.Title = ui.mainTitle.gameObject;
		setup.SeldarioBunner = ui.SeldarioBunner;
		// The character unlock popup: a hidden panel and the part that grows in (scale 0 at rest),
		// looked up by these names; the back key watches that part's scale.
		ui.Popup.name = "CharacterPopup";
		ui.Popup.SetActive(false);
		ui.UnLookCharacterPopup.name = "UnLookPopup";
		ui.UnLookCharacterPopup.transform.localScale = new Vector3(0f, 0f, 1f);
		Root<BackKeyMgr>("BackKeyMgr").Popup = ui.UnLookCharacterPopup;
		Root<GPGSProcess>("GPGSProcess");
		Root<GoogleAnalyticsManager>("GoogleAnalyticsManager");
		Root<TnkHandlerPopup>("tnkhandler_start");
		Root<TnkHandlerInterstitial>("tnkhandler_interstitial");
		Root<TnkHandlerInterstitialClose>("tnkhandler_close");
		Root<TnkHandlerIncentive>("tnkhandler_incentive");
		Root<TnkHandlerVideo>("tnkhandler_video");
		Root<UICamera>("Camera");
		Root<CameraMove>("tk2dCamera");
		gameMgr.TestBG = Root<ScrollingMap>("Background").gameObject;
		Wait(1f);
	}

	static T Root<T> (string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void Fill (Component component)
	{
		foreach (var (host, script) in Panels)
			if ((component is UISpriteMgr || component is GameMgr) && component.GetType().GetField(host)?.GetValue(component) is GameObject panel)
			{
				panel.SetActive(false);
				panel.AddComponent(script);
			}
		foreach (var (field, name) in SceneNames)
			if (component is UISpriteMgr && component.GetType().GetField(field).GetValue(component) is GameObject label)
				label.name = name;
		foreach (var (field, script) in PrefabScripts)
			if (component.GetType().GetField(field)?.GetValue(component) is GameObject prefab)
				prefab.AddComponent(script);
		foreach (var (field, count) in SceneLists)
		{
			FieldInfo info = component.GetType().GetField(field);
			if (info == null || !(info.GetValue(component) is IList list) || list.Count > 0) continue;
			for (int i = 0; i < count; i++)
				list.Add(Blank(info.FieldType.GetGenericArguments()[0], component, field + i));
		}
		// The popups' show animations tell their managers when they are done, as the scene wires them.
		if (component is AttendPopupManager attend) attend.attendPopup.GetComponent<TweenScale>().onFinished = attend.completeShowPopup;
		if (component is MysteryBoxManager box) box.rewardBg.GetComponent<TweenScale>().onFinished = box.completeShowRewardPopup;
		if (component is GameMgr gameMgr)
		{
			gameMgr.PlayerPrefab.name = "Player_Prefab";
			// The opponent is made at match time (createPlayerEnemy); the scene holds none.
			UnityEngine.Object.Destroy(gameMgr.PlayerEnemy);
			gameMgr.PlayerEnemy = null;
			// The hard-mode bar whose emptiness ends the run is the scene's bottom bar of GuageBarList.
			gameMgr.GuageHardModeBar = gameMgr.GuageBarList[0].guageBar;
		}
	}

	// A blank entry: its GameObject and Component fields get children of the owner, as the scene's would.
	static object Blank (Type type, Component owner, string name)
	{
		if (type == typeof(GameObject)) return Child(owner, name);
		object entry = Activator.CreateInstance(type);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(GameObject))
				f.SetValue(entry, Child(owner, name + "." + f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(entry, Child(owner, name + "." + f.Name).AddComponent(f.FieldType));
		}
		return entry;
	}

	static GameObject Child (Component owner, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = owner.transform;
		return child;
	}

	/// <summary>Runs the frames of that much game time, giving replies from other threads time to land.</summary>
	public static void Wait (float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameLoop.Step) && !FrameLoop.QuitRequested; i++)
		{
			FrameLoop.Tick();
			Thread.Sleep(1);
		}
	}

	static void Run (int frames)
	{
		for (int i = 0; i < frames && !FrameLoop.QuitRequested; i++) FrameLoop.Tick();
	}

	/// <summary>One command line: tap OBJECT METHOD [ARG], back, type TEXT, wait SECONDS, show OBJECT.</summary>
	public static void Do (string line)
	{
		string[] word = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0])
		{
		case "tap":
			GameObject target = Find(word[1]);
			if (target == null) { Console.WriteLine("no object " + word[1]); return; }
			object value = word.Length > 3 ? Argument(target, word[2], word[3]) : null;
			FrameLoop.Post(() => target.SendMessage(word[2], value)); // a touch is handled after the frame's Starts
			Run(TapFrames);
			break;
		case "back":
			FrameLoop.PressBack();
			Run(TapFrames);
			break;
		case "type":
			FrameLoop.TypeText(line.Trim().Substring(5));
			Run(TapFrames);
			break;
		case "wait":
			Wait(float.Parse(word[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "show":
			GameObject shown = Find(word[1]);
			if (shown == null) Console.WriteLine("no object " + word[1]);
			else Show(shown.transform, "");
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	/// <summary>A GameObject by name (active first), else the object holding a component of that type name.</summary>
	public static GameObject Find (string name)
	{
		var objects = FrameLoop.Objects.ToList();
		return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
			?? objects.FirstOrDefault(o => o.name == name)
			?? objects.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault(o => o.GetComponents<Component>().Any(c => c.GetType().Name == name));
	}

	// The argument as the handler takes it: an object's name for a GameObject, else the text converted.
	static object Argument (GameObject target, string method, string text)
	{
		foreach (Component c in target.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			ParameterInfo[] p = m?.GetParameters();
			if (p == null || p.Length != 1) continue;
			Type t = p[0].ParameterType;
			if (t == typeof(GameObject)) return Find(text) ?? GameObject.Find(text); // a scene-only button: its placeholder
			if (t.IsEnum) return Enum.Parse(t, text);
			return Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
		}
		return text;
	}

	// What a person would see under an object: active state, label texts and sprite names.
	static void Show (Transform t, string indent)
	{
		GameObject o = t.gameObject;
		string seen = string.Join(" ", o.GetComponents<Component>().Select(Seen).Where(s => s != null));
		Console.WriteLine(indent + o.name + (o.activeSelf ? "" : " (inactive)") + (seen.Length > 0 ? ": " + seen : ""));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}

	static string Seen (Component c)
	{
		string off = c is Behaviour b && !b.enabled ? " (hidden)" : "";
		if (c is UILabel label) return "label \"" + label.text + "\"" + off;
		if (c is UISprite sprite) return "sprite " + sprite.spriteName + off;
		if (c is tk2dSprite tk) return "sprite " + tk.spriteName + off;
		return null;
	}
}
