/*
 * Drives the game through scripted taps and waits, then checks the scene, the scores, the save
 * data and the leaderboard file for each play mode. Each test begins with Start() and ends a run
 * in one of three ways: a step with wrong: true, a wait long enough for the run to fail on its
 * own, or a finish the mode defines. The Mgr, Result and Board properties are looked up again on
 * every read. After a run, the checks go both to live fields such as User.coinCount and to
 * Saved(...), so a value must be held in memory and written to the save data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// This is resolved anew on each read, so it still works after a restart.
	/// </summary>
	static GameMgr Mgr => Game.GameMgr.GetComponent<GameMgr>();
	static ResultPopupManager Result => Player.Find("OverUI").GetComponent<ResultPopupManager>();
	/// <summary>
	/// The file is read on every access, so a check after a run sees what that run submitted.
	/// Entries are matched as "id&lt;TAB&gt;score".
	/// </summary>
	string Board => File.ReadAllText(Path.Combine(CloudDir, "leaderboards.txt"));

	// Picks a mode on the mode screen with its right arrow and confirms it.
	void Mode (GameData.MODE_ID mode)
	{
		// The right arrow is tapped (int)mode times from the first mode, so the enum value serves
		// as the number of steps along the carousel. The Assert confirms that the right mode was
		// reached.
		Do("tap GameMgr onSelectModeButtonTouch");
		for (int i = 0; i < (int)mode; i++) Do("tap SelectModeManager onSelectModeRightButtonTouch");
		Do("tap SelectModeManager onModeSelectButtonTouch");
		Assert.Equal(mode, Game.SelectMode);
	}

	/// <summary>
	/// A wait of 3 after the last step is enough for every caller here to land on the result scene.
	/// </summary>
	void Over () { Do("wait 3"); Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene); }

	[Fact]
	public void NormalRunClimbsAndEndsInTheResult ()
	{
		Start();
		// The run begins with the first right tap, and the second one climbs too, which gives 2
		// stairs.
		Do("tap GameMgr onPlayButtonTouch", "tap GameMgr onRightButtonTouch", "tap GameMgr onRightButtonTouch");
		Assert.Equal(2, Game.StaircaseCount);
		// The left tap does not add a stair, because the best saved afterwards is still 2.
		Do("tap GameMgr onLeftButtonTouch", "wait 5");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.Equal(2, User.BestScore);
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.BEST_SCORE));
	}

	[Fact]
	public void GaugeDrainsAndAnIdleRunFails ()
	{
		Start();
		Do("tap GameMgr onPlayButtonTouch");
		Climb(5);
		float gauge = Mgr.GuageBar.fillAmount;
		Do("wait 1");
		// The bar must drop by more than 0.1 in one second of idling, but the run is still alive.
		Assert.True(Mgr.GuageBar.fillAmount < gauge - 0.1f);
		Assert.Equal(GameData.UI_SCENE.UI_GAMEING, Game.UIScene);
		Do("wait 10");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		// A run that fails from an empty gauge still records its 5 stairs as the best.
		Assert.Equal(5, User.BestScore);
	}

	[Fact]
	public void ResultSettlesTheRun ()
	{
		Start();
		// The mission and pet counts are taken before the run, so the checks below can compare the
		// difference.
		var mission = User.getDailyMissionData().First(m => m.charID == Game.SelectCharacter);
		int pet = User.getPetInfo(User.selectedPetID).count;
		Do("tap GameMgr onPlayButtonTouch");
		Climb(30);
		Climb(1, wrong: true);
		Over();
		Assert.Equal("30", Result.ScoreLabel.text);
		Assert.Equal("30", Saved(SaveData.SAVE_DATA.BEST_SCORE));
		Assert.Equal("30", Saved(SaveData.SAVE_DATA.TOTAL_SCORE));
		Assert.Equal(User.coinCount.ToString(), Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.True(User.coinCount > 0);
		// Each stair climbed adds one to the selected pet's count and to the daily mission of the
		// current character.
		Assert.Equal(pet + 30, User.getPetInfo(User.selectedPetID).count);
		Assert.Equal(mission.count + 30, User.getDailyMissionData().First(m => m.charID == Game.SelectCharacter).count);
		Assert.Contains("YOUR_LEADERBOARD_ID_NORMAL\t30", Board);
		// A retry that does worse keeps the best and adds to the total.
		Do("tap GameMgr onPlayButtonTouch");
		Climb(3);
		Climb(1, wrong: true);
		Over();
		Assert.Equal("30", Saved(SaveData.SAVE_DATA.BEST_SCORE));
		// The retry scores 3: the best stays at 30 and the total becomes 30 + 3 = 33.
		Assert.Equal("33", Saved(SaveData.SAVE_DATA.TOTAL_SCORE));
	}

	[Fact]
	public void HardModeRunKeepsItsOwnBest ()
	{
		Start();
		// Setting the unlock flag directly lets the mode carousel confirm HARD without a best of
		// 400.
		User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD] = true;
		Mode(GameData.MODE_ID.HARD);
		Do("tap GameMgr onPlayButtonTouch");
		Climb(12);
		Do("wait 3");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.Equal("12", Saved(SaveData.SAVE_DATA.HARD_SCORE));
		// Hard mode writes HARD_SCORE and leaves the normal best at 0. The run ends without a
		// wrong step, only from waiting.
		Assert.Equal(0, User.BestScore);
		Assert.Contains("YOUR_LEADERBOARD_ID_HARD\t12", Board);
	}

	[Fact]
	public void HardGaugeUpgradeCostsCoins ()
	{
		Start();
		User.iconDictionary[GameData.ICON_ID.UNLOCK_MODE_HARD] = true;
		// The first upgrade takes 600 down to 100, a cost of 500. The second tap, with only 100
		// coins, buys nothing and opens the coin shop instead.
		User.coinCount = 600;
		Mode(GameData.MODE_ID.HARD);
		Do("tap GameMgr onPlayButtonTouch", "tap HardModeUIManager onSelectUpgradeTouch");
		Assert.Equal("100", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.Equal(1, User.upgradeDictionary[GameData.UPGRADE_TYPE.HARD_MODE]);
		Assert.Equal("+20%", Find("HardModeUpgradePanel").GetComponent<HardModeUIManager>().abillityLabel.text);
		// The second gauge bar shows one level of upgrade as 0.2, matching the "+20%" label.
		Assert.Equal(0.2f, Mgr.GuageBarList[1].guageBar.fillAmount, 3);
		Do("tap HardModeUIManager onSelectUpgradeTouch");
		Assert.Equal(100, User.coinCount);
		Assert.True(Find("CoinShopUI").activeInHierarchy);
	}

	[Fact]
	public void TimeAttackFinishesAt200 ()
	{
		Start();
		Mode(GameData.MODE_ID.TIME_ATTACK);
		Do("tap GameMgr onPlayButtonTouch");
		Climb(200);
		Over();
		// 199 steps of 0.2 s after the first tap starts the clock.
		Assert.Equal(3980, User.TimeScore);
		Assert.Equal("3980", Saved(SaveData.SAVE_DATA.TIME_SCORE));
		Assert.Equal("0:39.80", Result.ScoreLabel.text);
		// The leaderboard value is ten times the saved score: 3980 becomes 39800. The time label
		// reads 3980 as 0:39.80.
		Assert.Contains("YOUR_LEADERBOARD_ID_TIME_ATTACK\t39800", Board);
		Assert.DoesNotContain("YOUR_LEADERBOARD_ID_NORMAL", Board);
	}

	[Fact]
	public void TimeAttackWrongStepFailsWithoutATime ()
	{
		Start();
		Mode(GameData.MODE_ID.TIME_ATTACK);
		Do("tap GameMgr onPlayButtonTouch");
		Climb(5);
		Climb(1, wrong: true);
		Over();
		// A wrong step in time attack leaves the time score at 0 and shows the failed panel, not a
		// time.
		Assert.Equal(0, User.TimeScore);
		Assert.True(Result.timeModeFailed.activeSelf);
	}

	[Fact]
	public void WaveCatchesAnIdlePlayer ()
	{
		Start();
		Mode(GameData.MODE_ID.WAVE);
		Do("tap GameMgr onPlayButtonTouch");
		Climb(20);
		Do("wait 1");
		Assert.Equal(GameData.UI_SCENE.UI_GAMEING, Game.UIScene);
		// With no climbing, the run ends somewhere between 1 and 9 seconds, and the score at that
		// point is saved as the wave score.
		Do("wait 8");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.Equal("20", Saved(SaveData.SAVE_DATA.WAVE_SCORE));
	}

	[Fact]
	public void CatchingTheThiefPaysTheStageReward ()
	{
		Start();
		Mode(GameData.MODE_ID.THIEF);
		Do("tap GameMgr onPlayButtonTouch");
		// The climb loop is capped at 300 stairs, so a thief that is never caught fails the checks
		// instead of hanging.
		for (int i = 0; i < 300 && !Game.isCatchThief; i++) Climb(1);
		Over();
		// A new player's thief score is 1, so catching the thief moves it to stage 2 and pays the
		// "cx50" reward.
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.THIEF_SCORE));
		Assert.Equal("cx50", Result.thiefModeOverRewardLabel.text);
		Assert.Equal(User.coinCount.ToString(), Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.Contains("YOUR_LEADERBOARD_ID_THIEF\t2", Board);
	}

	[Fact]
	public void MegavoltStrikesAnIdlePlayer ()
	{
		Start();
		Mode(GameData.MODE_ID.MEGAVOLT);
		Do("tap GameMgr onPlayButtonTouch");
		var volt = Mgr.Stage.GetComponent<StageMgr>().isOnVoltList;
		Assert.True(volt.Count(v => v) * 2 < volt.Count);	// one lightning stair in every 3 to 5
		Climb(8);
		Do("wait 10");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.Equal("8", Saved(SaveData.SAVE_DATA.VOLT_SCORE));
	}

	[Fact]
	public void BoostsAreChargedOnceAndTheElevatorRides ()
	{
		Start();
		User.updatePetUnlock(GameData.PET_ID.PET_DOG);
		// The dog is unlocked and chosen in the save data. The second Start() then loads it as the
		// selected pet.
		Singleton<SaveData>.Instance.setData(SaveData.SAVE_DATA.SELECTED_PET, "1");
		Singleton<SaveData>.Instance.updateSaveData();
		Start();	// the dog runs beside the player from the start
		User.BestScore = 500;
		User.coinCount = 1000;
		User.gemCount = 700;
		Do("tap GameMgr onPlayButtonTouch", "tap InfiniteModeManager onElevatorButtonTouch", "tap InfiniteModeManager onAddGaugeButtonTouch");
		Climb(1);
		// After the first climb, the two boosts together have cost 1000 − 800 = 200 coins and 700
		// − 670 = 30 gems.
		Assert.Equal("800", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.Equal("670", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Do("wait 10");
		// The elevator carries the run from 1 to 251 stairs, that is 250 stairs on top of the
		// first one.
		Assert.Equal(251, Game.StaircaseCount);
		// The tap that goes on after the ride charges nothing again.
		Climb(1);
		Assert.Equal(252, Game.StaircaseCount);
		Assert.Equal("800", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.Equal("670", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Climb(1, wrong: true);
		Over();
		// The pet count follows the stairs of this run, which gives 252.
		Assert.Equal(252, User.getPetInfo(GameData.PET_ID.PET_DOG).count);
		// Double pet exp doubles the pet's count; the high elevator is paid in gems alone.
		string coins = Saved(SaveData.SAVE_DATA.COIN_COUNT);
		Do("tap GameMgr onPlayButtonTouch");
		Assert.False(Find("InfiniteModeManager").GetComponent<InfiniteModeManager>().addGaugeButtonOn.activeSelf);	// off again, as its list
		Do("tap InfiniteModeManager onDoublePetExpButtonTouch", "tap InfiniteModeManager onElevatorHighButtonTouch");
		Climb(1);
		Assert.Equal(coins, Saved(SaveData.SAVE_DATA.COIN_COUNT));
		// The second pair of boosts costs 670 − 65 = 605 gems and no coins.
		Assert.Equal("65", Saved(SaveData.SAVE_DATA.GEM_COUNT));
		Do("wait 15");
		Assert.Equal(401, Game.StaircaseCount);
		Climb(1, wrong: true);
		Over();
		// Double pet exp adds 2 × 401 to the 252 carried over from the first run.
		Assert.Equal(252 + 2 * 401, User.getPetInfo(GameData.PET_ID.PET_DOG).count);
	}

	[Fact]
	public void DashButtonChargesCoinsOrOpensTheCoinShop ()
	{
		Start();
		User.coinCount = 100;
		Do("tap GameMgr onPlayButtonTouch", "tap GameMgr onDashButtonTouch");
		Assert.True(Find("CoinShopUI").activeInHierarchy);
		// With 100 coins, the dash opens the coin shop and climbs no stairs.
		Assert.Equal(0, Game.StaircaseCount);
		User.coinCount = 300;
		Do("tap GameMgr onDashButtonTouch");
		// With 300 coins, the dash takes 200 and then carries the run to 250 stairs.
		Assert.Equal("100", Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Do("wait 10");
		Assert.Equal(250, Game.StaircaseCount);
	}

	[Fact]
	public void BonusStageAddsItsCoins ()
	{
		Start();
		// ToList copies the keys first, so the dictionary can be written while the loop runs.
		foreach (var letter in User.bonusDictionary.Keys.ToList()) User.bonusDictionary[letter] = true;
		Do("tap GameMgr onPlayButtonTouch");
		Climb(3);
		Climb(1, wrong: true);
		Over();
		Assert.True(Result.bonusStageButton.activeSelf);
		int coins = User.coinCount;
		Do("tap GameMgr onBonusButtonTouch");
		Assert.Equal(GameData.MAP_ID.MAP_BONUS, Game.SelectMap);
		for (int i = 0; i < 20; i++) Do("tap GameMgr onBonusUpButtonTouch");
		Do("wait 10");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.True(User.coinCount > coins);
		// The result label shows the coins won in the bonus stage, not stairs. Afterwards the
		// bonus letters are cleared and the map leaves MAP_BONUS.
		Assert.Equal((User.coinCount - coins).ToString(), Result.ScoreLabel.text);
		Assert.Equal(User.coinCount.ToString(), Saved(SaveData.SAVE_DATA.COIN_COUNT));
		Assert.DoesNotContain("true", Saved(SaveData.SAVE_DATA.BONUS_ITEM));
		Assert.NotEqual(GameData.MAP_ID.MAP_BONUS, Game.SelectMap);
	}
}
