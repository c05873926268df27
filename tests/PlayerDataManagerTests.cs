/*
 * Exercises the player state kept by PlayerDataManager through its public static members. Each
 * test opens with Game.Start(), whose starting values the first test pins down. The manager reads
 * PlayerPrefs keys, so several tests write raw keys and then call Game.Restart() or
 * Game.Start(true) to make it read them back as if from an earlier session. Time-based results are
 * checked against the current clock within small ranges, because the clock moves between setup and
 * assertion.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerDataManagerTests
{
    /// <summary>
    /// Seconds in a day. The seven-day bonus test divides server times by it to get day numbers, so
    /// those times are in seconds.
    /// </summary>
    private const long DAY = 86400L;

    [Fact]
    public void StartLoadsDefaultsCountsTheGameUnlocksTwoRegionsAndEquips()
    {
        // A plain Start gives these starting values and counts the first game, so the count
        // already reads 1.
        Game.Start();
        Assert.Equal(1, PlayerDataManager.GetGameTimes());
        Assert.Equal(3, PlayerDataManager.GetCurrentDrink());
        Assert.Equal(2, PlayerDataManager.GetCurrentBattery());
        Assert.Equal(1, PlayerDataManager.GetPlayerLevel());
        Assert.Equal(PlayerDataManager.DEFAULT_ENERGY, PlayerDataManager.GetPlayerEnergy());
        Assert.True(PlayerDataManager.GetCurrentRegionState("Region_A"));
        Assert.True(PlayerDataManager.GetCurrentRegionState("Region_B"));
        Assert.False(PlayerDataManager.GetCurrentRegionState("Region_C"));
        // The three starting items, one each of weapon, truck and vision as the equipment test
        // uses them, all stored with state 1.
        foreach (string item in new string[] { "AR_1_A", "ORV_1", "TVG_1" })
        {
            Assert.Equal(1L, PlayerDataManager.GetWeaponState(item));
        }
    }

    [Fact]
    public void SavedStateIsReadBackByANewStartAndUnsavedStateIsNot()
    {
        Game.Start();
        int coins = PlayerDataManager.GetCurrentCoinsOne();
        PlayerDataManager.AddDrink(2);
        PlayerDataManager.AddBattery(1);
        PlayerDataManager.AddPlayerValue(300);
        PlayerDataManager.UsePlayerEnergy(5, false);
        // Everything before Save must survive the restart and the AddDrink after it must not. That
        // gives drink 3 + 2 = 5 and battery 2 + 1 = 3.
        PlayerDataManager.Save();
        PlayerDataManager.AddDrink(1);
        // Start(true) keeps the saved state and counts a second game.
        Game.Start(true);
        Assert.Equal(2, PlayerDataManager.GetGameTimes());
        Assert.Equal(coins, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(5, PlayerDataManager.GetCurrentDrink());
        Assert.Equal(3, PlayerDataManager.GetCurrentBattery());
        // 300 experience from level 1 reaches level 3, the same result the experience test gets in
        // two steps.
        Assert.Equal(3, PlayerDataManager.GetPlayerLevel());
        Assert.Equal(PlayerDataManager.DEFAULT_ENERGY - 5, PlayerDataManager.GetPlayerEnergy());
    }

    [Fact]
    public void CoinsAreSpentOnlyWithinTheBalanceAndSavedAtOnce()
    {
        Game.Start();
        // Adding 100 keeps the balance above zero, so the refused overspend below differs from the
        // exact spend.
        PlayerDataManager.AddCoinsOne(100);
        int one = PlayerDataManager.GetCurrentCoinsOne();
        // Spending more than is held returns -1 and leaves the balance untouched. Spending exactly
        // all of it returns 1 and leaves 0.
        Assert.Equal(-1, PlayerDataManager.UseCoinsOne(one + 1));
        Assert.Equal(one, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(1, PlayerDataManager.UseCoinsOne(one));
        Assert.Equal(0, PlayerDataManager.GetCurrentCoinsOne());
        PlayerDataManager.AddConisTwo(30);
        int two = PlayerDataManager.GetCurrentCoinsTwo();
        // The second currency reports a refused spend as minus the shortfall: asking for two + 10
        // returns -10.
        Assert.Equal(-10, PlayerDataManager.UseCoinsTwo(two + 10));
        Assert.Equal(1, PlayerDataManager.UseCoinsTwo(20));
        // Save is never called, so both balances must already be stored by the spends themselves.
        Game.Start(true);
        Assert.Equal(0, PlayerDataManager.GetCurrentCoinsOne());
        Assert.Equal(two - 20, PlayerDataManager.GetCurrentCoinsTwo());
    }

    [Fact]
    public void ConsumablesAreAddedUsedAndRefusedAtZero()
    {
        Game.Start();
        // Three uses empty the starting three drinks. The fourth is refused and does not go below
        // zero, as AddDrink(2) then reads exactly 2.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(PlayerDataManager.UseCurrentDrink());
        }
        Assert.False(PlayerDataManager.UseCurrentDrink());
        PlayerDataManager.AddDrink(2);
        Assert.Equal(2, PlayerDataManager.GetCurrentDrink());
        Assert.True(PlayerDataManager.UseCurrentBattery());
        Assert.True(PlayerDataManager.UseCurrentBattery());
        Assert.False(PlayerDataManager.UseCurrentBattery());
        PlayerDataManager.AddBattery(1);
        Assert.Equal(1, PlayerDataManager.GetCurrentBattery());
        // Summoners start at zero, so the first use is refused until one is added.
        Assert.False(PlayerDataManager.UseSummoner());
        PlayerDataManager.AddSummoner(1);
        Assert.True(PlayerDataManager.UseSummoner());
        Assert.Equal(0, PlayerDataManager.GetSummoner());
    }

    [Fact]
    public void EnergyIsSpentRegeneratedAndCapped()
    {
        Game.Start();
        // Reads -1 while energy is full, meaning no refill is pending.
        Assert.Equal(-1L, PlayerDataManager.GetEnergyFullTimes());
        // With the second argument true, the spend succeeds yet energy stays full. With false, as
        // below, it is taken.
        Assert.True(PlayerDataManager.UsePlayerEnergy(5, true));
        Assert.True(PlayerDataManager.isFullEnergy());
        // A spend of more than the full amount is refused and changes nothing.
        Assert.False(PlayerDataManager.UsePlayerEnergy(PlayerDataManager.DEFAULT_ENERGY + 1, false));
        Assert.True(PlayerDataManager.UsePlayerEnergy(5, false));
        Assert.False(PlayerDataManager.isFullEnergy());
        // One spend of 5 leaves DEFAULT_ENERGY - 5, and these two checks pin that at 15, so
        // DEFAULT_ENERGY is 20.
        Assert.True(PlayerDataManager.isHavePlayerEnergy(15));
        Assert.False(PlayerDataManager.isHavePlayerEnergy(16));
        // Spending from full started the timer now: 4 whole intervals plus the next tick.
        Assert.InRange(PlayerDataManager.GetEnergyFullTimes(), 1499L, 1500L);
        // Backdating the stored refill time by 700 s covers two whole 300 s intervals, giving 15 +
        // 2 = 17. The remaining 100 s count toward the third point, leaving about 200 s until it
        // arrives.
        PlayerDataManager.UpdateDataTime(DateTime.UtcNow.AddSeconds(-700));
        PlayerDataManager.UpdatePlayerEnergy();
        Assert.Equal(17, PlayerDataManager.GetPlayerEnergy());
        Assert.InRange(PlayerDataManager.GetNexRecordTimeOk() / TimeSpan.TicksPerSecond, 199L, 200L);
        DateTime stored;
        Assert.True(PlayerDataManager.ReadDataTime(out stored));
        // The stored time moves forward only to the start of the running interval, 300 s before
        // the next point, not to now. Comparing ToString text ignores fractions of a second.
        Assert.Equal(PlayerDataManager.NextEnergyTime.AddSeconds(-300).ToString(), stored.ToString());
        PlayerDataManager.AddEnergy(1);
        Assert.Equal(18, PlayerDataManager.GetPlayerEnergy());
        // A full refill sets energy back to the cap, whatever the current 18 is.
        PlayerDataManager.AddFullEnergy();
        Assert.Equal(PlayerDataManager.DEFAULT_ENERGY, PlayerDataManager.GetPlayerEnergy());
    }

    [Fact]
    public void ClockGuardCancelsAMovedWallClockButNotADeviceRestart()
    {
        GameManger game = Game.Start();
        // Ticks / 10000 is milliseconds. Subtracting the elapsed real time that GameManger reports
        // gives the moment the device started, in milliseconds.
        long boot = (DateTime.UtcNow.Ticks / 10000L) - game.GetElapsedRealTime();
        // The stored start is an hour earlier and the stored elapsed time is 0, below the current
        // one. This reads as the same boot with the wall clock moved, so the hour becomes an
        // offset of about -3,600,000 ms. The ±500 ms range allows for time passing during the
        // test.
        PlayerPrefs.SetString("systmStartTime", (boot - 3600000L).ToString());
        PlayerPrefs.SetString("ElapsedRealTime", "0");
        PlayerDataManager.UpdateNoChangeTime();
        Assert.InRange(PlayerDataManager.timeOffsetMillis, -3600000L - 500L, -3600000L + 500L);
        PlayerPrefs.SetString("systmStartTime", (boot - 3600000L).ToString());
        // A stored elapsed time larger than any current one reads as a device restart. No offset
        // is applied, and the stored start is replaced by the current boot moment.
        PlayerPrefs.SetString("ElapsedRealTime", long.MaxValue.ToString());
        PlayerDataManager.UpdateNoChangeTime();
        Assert.Equal(0L, PlayerDataManager.timeOffsetMillis);
        Assert.InRange(long.Parse(PlayerPrefs.GetString("systmStartTime")), boot - 500L, boot + 500L);
        // Each run keeps its elapsed time, so a restart opened later in the new boot than the first
        // run was is still caught.
        PlayerPrefs.SetString("ElapsedRealTime", "0");
        PlayerDataManager.UpdateNoChangeTime();
        // The upper bound is read after the call, so the elapsed time just stored cannot exceed
        // it.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("ElapsedRealTime")), 1L, game.GetElapsedRealTime());
    }

    [Fact]
    public void XpClimbsSeveralLevelsAtOnceAndGivesTheLevelReward()
    {
        Game.Start();
        // 50 points stay within level 1 at progress 0.5, so no level-up is reported.
        Assert.False(PlayerDataManager.AddPlayerValue(50));
        Assert.Equal(0.5f, PlayerDataManager.GetPlayerLevelProgress());
        // The further 250, 300 in all, crosses two levels in one call and reports true. The
        // remainder is a quarter of the way through level 3.
        Assert.True(PlayerDataManager.AddPlayerValue(250));
        Assert.Equal(3, PlayerDataManager.GetPlayerLevel());
        Assert.Equal(0.25f, PlayerDataManager.GetPlayerLevelProgress());
        // The reward belongs to the level reached, 30 at level 3, and is paid in the second
        // currency.
        Assert.Equal(30, PlayerDataManager.GetPlayerLevelupReward());
        int coins = PlayerDataManager.GetCurrentCoinsTwo();
        PlayerDataManager.AddPlayerLevelupReward();
        Assert.Equal(coins + 30, PlayerDataManager.GetCurrentCoinsTwo());
        // A total near int.MaxValue must stop at MAX_LEVEL.
        Assert.Equal(PlayerDataManager.MAX_LEVEL, PlayerDataManager.FromPlayerValueToLevel(1, int.MaxValue - 1));
    }

    /// <summary>
    /// Writes a streak start time and claimed index straight to PlayerPrefs, then restarts so the
    /// manager loads them as an earlier session's streak.
    /// </summary>
    private static void StartStreak(long start, int index)
    {
        PlayerPrefs.SetString("BonusTime", start.ToString());
        PlayerPrefs.SetInt("BonusCount", index);
        Game.Restart();
    }

    [Fact]
    public void SevenDayBonusStartsAdvancesWaitsAndRestartsAfterAMissedDay()
    {
        Game.Start();
        // Server time in seconds, as the DAY arithmetic below requires.
        long now = GameTimeServer.GetServerTime();
        // With no streak, reward index 0 is offered. After claiming it, the count is 0 and -1
        // means nothing more can be claimed today.
        Assert.Equal(0, PlayerDataManager.GetSevenDayReward());
        PlayerDataManager.SaveSevenDayReward();
        Assert.Equal(0, PlayerDataManager.GetBounsCount());
        Assert.Equal(-1, PlayerDataManager.GetSevenDayReward());
        StartStreak(now - DAY, 0);
        // A claim one day ago at index 0 makes index 1 available today.
        Assert.Equal(1, PlayerDataManager.GetSevenDayReward());
        PlayerDataManager.SaveSevenDayReward();
        Assert.Equal(1, PlayerDataManager.GetBounsCount());
        Assert.Equal(-1, PlayerDataManager.GetSevenDayReward());
        // Three days since the last claim breaks the streak. The next claim starts over at index 0
        // and resets the start time to today, compared by whole-day number.
        StartStreak(now - (3 * DAY), 1);
        Assert.Equal(0, PlayerDataManager.GetSevenDayReward());
        PlayerDataManager.SaveSevenDayReward();
        Assert.Equal(0, PlayerDataManager.GetBounsCount());
        Assert.Equal(now / DAY, long.Parse(PlayerPrefs.GetString("BonusTime")) / DAY);
    }

    [Fact]
    public void RegionsDefaultTheirTipsAndTheThirdOpensWhenTheSecondIsDone()
    {
        Game.Start();
        Assert.Equal("Region_A", PlayerDataManager.GetCurrentRegionName());
        PlayerDataManager.SetCurrentRegion("Region_B");
        Assert.Equal("Region_B", PlayerDataManager.GetCurrentRegionName());
        Assert.False(PlayerDataManager.GetCurrentRegionTips("Region_C"));
        PlayerDataManager.SetCurrentRegionTipsOk("Region_C");
        Assert.True(PlayerDataManager.GetCurrentRegionTips("Region_C"));
        // Progress keys join the region name with the mode's enum name, giving
        // "Region_BLevelMode".
        string progress = "Region_B" + LevelData.MissionMode.LevelMode;
        // Starting from 1, each AddRegionLevelName adds one, so the two calls reach 3. The test
        // expects Region_C still locked at 2 and open at 3, each checked after a restart.
        PlayerDataManager.SetRegionLevelProgress(progress, 1);
        PlayerDataManager.AddRegionLevelName(progress);
        Game.Restart();
        Assert.False(PlayerDataManager.GetCurrentRegionState("Region_C"));
        PlayerDataManager.AddRegionLevelName(progress);
        Assert.Equal(3, PlayerDataManager.GetRegionLevelProgress(progress));
        Game.Restart();
        Assert.True(PlayerDataManager.GetCurrentRegionState("Region_C"));
    }

    [Fact]
    public void MissionSelectionOfAnUnseenRegionIsNoneAndASetOneIsKept()
    {
        Game.Start();
        // Asked twice, so reading an unknown region must not store a selection that changes the
        // second answer.
        Assert.Equal(-1, PlayerDataManager.GetCurrentSelectMission("Unseen_Region"));
        Assert.Equal(-1, PlayerDataManager.GetCurrentSelectMission("Unseen_Region"));
        PlayerDataManager.SetCurrentSelectMission("Region_A", 2);
        Assert.Equal(2, PlayerDataManager.GetCurrentSelectMission("Region_A"));
    }

    [Fact]
    public void EquipmentDefaultsStatesUpgradesAndWaitInfo()
    {
        Game.Start();
        PlayerDataManager.SetCurrentUseWeapon("AR_2_A");
        PlayerDataManager.SetCurrentUseTruck("ORV_2");
        PlayerDataManager.SetCurrentUseVision("TVG_2");
        Assert.Equal("AR_2_A", PlayerDataManager.GetCurrentUseWeapon());
        Assert.Equal("ORV_2", PlayerDataManager.GetCurrentUseTruck());
        Assert.Equal("TVG_2", PlayerDataManager.GetCurrentUseVision());
        // Weapon and vision return to their defaults, while the truck keeps ORV_2 because it has
        // no reset here.
        PlayerDataManager.SetDefaultUseWeapon();
        PlayerDataManager.SetDefaultUseVision();
        Assert.Equal(PlayerDataManager.GetDefaultWeapon(), PlayerDataManager.GetCurrentUseWeapon());
        Assert.Equal("TVG_1", PlayerDataManager.GetCurrentUseVision());
        PlayerDataManager.SaveWeaponState("AR_2_A", 7L);
        Assert.Equal(7L, PlayerDataManager.GetWeaponState("AR_2_A"));
        // Bit 0 holds a separate flag and the upgrade for slot 1 starts at bit 5, so 1 | 3 << 5 =
        // 97.
        long state = PlayerDataManager.SetUpgrade(1L, 1, 3L);
        Assert.Equal(1L | (3L << 5), state);
        state = PlayerDataManager.SetUpgrade(state, 2, 15L);
        // Writing 4 over 15 must replace the field rather than OR into it, since 15 | 4 would stay
        // 15. Slot 1 and bit 0 must stay unchanged.
        state = PlayerDataManager.SetUpgrade(state, 2, 4L);
        Assert.Equal(3, PlayerDataManager.GetUpgrade(state, 1));
        Assert.Equal(4, PlayerDataManager.GetUpgrade(state, 2));
        Assert.Equal(1L, state & 1L);
        PlayerDataManager.SaveCurrentWeaponUpdateStr("wait", 2);
        Assert.Equal("wait", PlayerDataManager.GetCurrentWeaponUpdateStr(2));
        PlayerDataManager.DeleteWeaponUpdateStr(2);
        // A deleted entry reads back as an empty string.
        Assert.Equal(string.Empty, PlayerDataManager.GetCurrentWeaponUpdateStr(2));
        PlayerDataManager.UpdateWeaponWaitCount(4);
        Assert.Equal(4, PlayerDataManager.GetCurrentWeaponUpdateWaitCount());
    }

    [Fact]
    public void MusicSoundAndAdFreeAreKept()
    {
        Game.Start();
        PlayerDataManager.SaveMusic(true);
        PlayerDataManager.SaveSound(false);
        Assert.True(PlayerDataManager.ReadMusic());
        Assert.False(PlayerDataManager.ReadSound());
        // Ad-free starts off and stays on once set.
        Assert.False(PlayerDataManager.ReadAddFree());
        PlayerDataManager.SetAddFree();
        Assert.True(PlayerDataManager.ReadAddFree());
    }

    [Fact]
    public void NotificationsAreOnUntilTurnedOffAndTheirTipsUntilSeen()
    {
        Game.Start();
        // Each notification index defaults to on and its tips to unseen. Marking the tips for 1 as
        // seen leaves those for 2 unseen.
        Assert.True(PlayerDataManager.ReadNotification(1));
        PlayerDataManager.SaveNotification(1, false);
        Assert.False(PlayerDataManager.ReadNotification(1));
        PlayerDataManager.SaveNotification(1, true);
        Assert.True(PlayerDataManager.ReadNotification(1));
        Assert.True(PlayerDataManager.ReadNotificationTips(1));
        PlayerDataManager.SaveNotificationTips(1);
        Assert.False(PlayerDataManager.ReadNotificationTips(1));
        Assert.True(PlayerDataManager.ReadNotificationTips(2));
    }

    [Fact]
    public void TipsAndTutorialFlagsShowUntilDone()
    {
        Game.Start();
        Assert.True(PlayerDataManager.GetGameHelper(GameHelperManager.HelpState.Start));
        PlayerDataManager.SetGameHelper(GameHelperManager.HelpState.Start);
        Assert.False(PlayerDataManager.GetGameHelper(GameHelperManager.HelpState.Start));
        PlayerDataManager.SetGameHelper(3);
        Assert.Equal(3, PlayerDataManager.GetGameHelper());
        // The two arrays are matched by position, so each getter must sit at the same index as the
        // setter that clears it.
        Func<bool>[] shown = { PlayerDataManager.GetHelpAttackState, PlayerDataManager.GetHelpUseBattery, PlayerDataManager.GetHelpUseEnergy, PlayerDataManager.GetMoreGameTips, PlayerDataManager.GetChangeMissionModeTips, PlayerDataManager.GetUpgradeHelpTips, PlayerDataManager.GetSpecialOfferTips };
        Action[] done = { PlayerDataManager.SetHelpAttackState, PlayerDataManager.SetHelpUseBattery, PlayerDataManager.SetHelpUseEnergy, PlayerDataManager.SetMoreGameTips, PlayerDataManager.SaveChangeMissionModeTips, PlayerDataManager.SetUpgradeHelpTips, PlayerDataManager.SaveSpecialOfferTips };
        for (int i = 0; i < shown.Length; i++)
        {
            Assert.True(shown[i]());
            done[i]();
            Assert.False(shown[i]());
        }
        // The five-star flag is kept per index.
        PlayerDataManager.SetShowFiveStarState(1);
        Assert.False(PlayerDataManager.GetShowFiveStarState(1));
        Assert.True(PlayerDataManager.GetShowFiveStarState(2));
        PlayerDataManager.SaveCurrentTipsIndex(4);
        Assert.Equal(4, PlayerDataManager.GetCurrentTipsIndex());
    }

    [Fact]
    public void SpecialOfferCyclesByWeekFromAKeptFirstStart()
    {
        Game.Start();
        Assert.Equal(0, PlayerDataManager.GetWeeksFromFirstStartGame());
        Assert.True(PlayerDataManager.NeedChangeSpecialOfferState());
        // Saving the current week's state, 0, clears the need to change it. A later week needs a
        // change again.
        PlayerDataManager.SaveCurrentSpecialOfferState(0);
        Assert.False(PlayerDataManager.NeedChangeSpecialOfferState());
        // Sixteen days back is two whole weeks.
        PlayerPrefs.SetString("game_first_start_time_", DateTime.UtcNow.AddDays(-16).ToString());
        Game.Restart();
        Assert.Equal(2, PlayerDataManager.GetWeeksFromFirstStartGame());
        Assert.True(PlayerDataManager.NeedChangeSpecialOfferState());
        PlayerPrefs.SetString("game_first_start_time_", DateTime.UtcNow.AddDays(-22).ToString());
        Game.Restart();
        // Twenty-two days is three whole weeks, yet it reads as 0, so the week count cycles every
        // three.
        Assert.Equal(0, PlayerDataManager.GetWeeksFromFirstStartGame());
        // A first start in the future is replaced by now and then kept, as the second read returns
        // the same time.
        PlayerPrefs.SetString("game_first_start_time_", DateTime.UtcNow.AddDays(1).ToString());
        DateTime first = PlayerDataManager.GetFirstStartGameTime();
        Assert.InRange(first, DateTime.UtcNow.AddSeconds(-5), DateTime.UtcNow);
        Assert.Equal(first.ToString(), PlayerDataManager.GetFirstStartGameTime().ToString());
    }

    [Fact]
    public void GameCountAndFailures()
    {
        Game.Start();
        PlayerDataManager.AddGameTimes();
        Assert.Equal(2, PlayerDataManager.GetGameTimes());
        PlayerDataManager.AddGameFaiure();
        PlayerDataManager.AddGameFaiure();
        Assert.Equal(2, PlayerDataManager.GetGameFaiure());
        PlayerDataManager.RemoveGameFaiure();
        // RemoveGameFaiure clears the count to zero rather than removing one.
        Assert.Equal(0, PlayerDataManager.GetGameFaiure());
    }

    [Fact]
    public void OneShotFlagsAreReadOnceAndLimitTimeIsKept()
    {
        Game.Start();
        // These values clear when read, so a second read returns false or 0.
        PlayerDataManager.SetCachePackBuyOk("pack");
        Assert.True(PlayerDataManager.GetCachePackBuyOk("pack"));
        Assert.False(PlayerDataManager.GetCachePackBuyOk("pack"));
        PlayerDataManager.SaveRegisterLocalId(7);
        Assert.Equal(7, PlayerDataManager.GetRegisterLocalId());
        Assert.Equal(0, PlayerDataManager.GetRegisterLocalId());
        PlayerDataManager.SetUseAgain(true);
        Assert.True(PlayerDataManager.IsUseAgain());
        Assert.False(PlayerDataManager.IsUseAgain());
        // The first LimitTime call on a key stores the current time, and later calls return that
        // stored time.
        DateTime limit = PlayerDataManager.LimitTime("limit_");
        Assert.InRange(limit, DateTime.UtcNow.AddSeconds(-5), DateTime.UtcNow);
        Assert.Equal(limit.ToString(), PlayerDataManager.LimitTime("limit_").ToString());
    }

    [Fact]
    public void PerformanceFollowsTheDeviceAndSetsSoundOnlyAtTheFirstOpen()
    {
        int count = Environment.ProcessorCount;
        Game.Start();
        // The performance level follows the core count: 1 core gives 1, 2 give 2, 3 or 4 give 5,
        // and more give 9.
        Assert.Equal(count <= 1 ? 1 : count == 2 ? 2 : count <= 4 ? 5 : 9, PlayerDataManager.PerformanceParm);
        // On the first open, music is on only with more than two cores and sound only with more
        // than one.
        Assert.Equal(count > 2, PlayerDataManager.ReadMusic());
        Assert.Equal(count > 1, PlayerDataManager.ReadSound());
        PlayerDataManager.SaveMusic(true);
        PlayerDataManager.SaveSound(true);
        // After a restart, the saved settings win over the device-based defaults.
        Game.Restart();
        Assert.True(PlayerDataManager.ReadMusic());
        Assert.True(PlayerDataManager.ReadSound());
    }
}
