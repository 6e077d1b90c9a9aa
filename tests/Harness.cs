// Builds the scene as the start does, in a fresh GAME_DATA_DIR and GAME_CLOUD_DIR, and drives it by the same commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Temp(), CloudDir = Temp();
	readonly StringWriter output = new StringWriter(), errors = new StringWriter();

	protected GameTest ()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", CloudDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/");
		Environment.SetEnvironmentVariable("DEVICE_LANGUAGE", "en");
		Console.SetOut(output);
		Console.SetError(errors);
	}

	static string Temp () => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"))).FullName;

	/// <summary>Starts the game (a new run of the start on the same device) and closes the day's attendance popup.</summary>
	protected void Start (bool closeAttendance = true)
	{
		Player.Build();
		if (closeAttendance && Find("AttendPopupUI")?.activeInHierarchy == true) Do("tap AttendPopupManager onSelectClosePopup");
	}

	protected void Do (params string[] lines) { foreach (string line in lines) Player.Do(line); }
	protected GameObject Find (string name) => Player.Find(name);
	protected string Output => output.ToString();
	protected static UserData User => Singleton<UserData>.Instance;
	protected static GameData Game => Singleton<GameData>.Instance;
	protected static string Saved (SaveData.SAVE_DATA key) => Singleton<SaveData>.Instance.getData(key);

	/// <summary>Taps what each next stair asks for (left where the run turns, right to climb), or the other button when wrong.</summary>
	protected void Climb (int stairs, bool wrong = false)
	{
		for (int i = 0; i < stairs; i++)
			Do(Game.GameMgr.GetComponent<GameMgr>().Stage.GetComponent<StageMgr>().listStageBlock[Game.StaircaseCount].turn != wrong
				? "tap GameMgr onLeftButtonTouch" : "tap GameMgr onRightButtonTouch");
	}

	/// <summary>A run from the main or result screen: that many stairs, then a wrong tap, to its result.</summary>
	protected void Run (int stairs)
	{
		Do("tap GameMgr onPlayButtonTouch");
		Climb(stairs);
		Climb(1, wrong: true);
		Do("wait 5");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
	}

	/// <summary>Runs frames until the condition holds, for replies that come from other threads.</summary>
	protected void WaitFor (Func<bool> condition, float seconds = 10)
	{
		for (int i = 0; i < seconds / FrameLoop.Step && !condition(); i++) Player.Wait(FrameLoop.Step);
		Assert.True(condition(), "timed out");
	}

	public void Dispose ()
	{
		FrameLoop.ApplicationQuit();
		FrameLoop.Reset();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Assert.Equal("", errors.ToString());
	}
}
