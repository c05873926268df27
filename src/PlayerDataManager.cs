/*
 * Keeps the player's progress in static fields backed by Unity PlayerPrefs: two currencies,
 * drinks, batteries, energy, experience level, region unlocks, a daily reward streak, packed
 * upgrade levels and many one-time tip flags. Init is meant to run once at startup. It loads the
 * counters, reads the reward streak, counts a launch, measures any wall-clock change, unlocks
 * regions, marks the equipped items and loads energy. The energy timers add timeOffsetMillis,
 * which UpdateNoChangeTime sets, to the current time, and count from datatime. Only the coin
 * savers call PlayerPrefs.Save themselves; every other write stays pending until Save or Unity
 * flushes it.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// One row of the experience table returned by DataManager.GetPlayerExperienceValue. playerXP is
/// treated as a cumulative total: a player at level L has passed row L-1's value but not row L's.
/// levelupReward is the second-currency amount AddPlayerLevelupReward grants.
/// </summary>
[ObfuscationAttribute(Exclude = true)]
public class PlayerXpData
{
    public string playerLevel;
    public int playerXP;
    public int levelupReward;
}

/// <summary>
/// All members are static, so the class needs no instance and shares a single copy of its state
/// across the process.
/// </summary>
public class PlayerDataManager
{
    public const float LIMITTIMEDELTAHOUR = 30f;
    public const float DISLIMITTIMEDELTAHOUR = 15f;
    public const int MAX_LEVEL = 10;
    public const int DEFAULT_COINS_ONE = 1000;
    public const int DEFAULT_COINS_TWO = 2000;
    /// <summary>
    /// Ticks in one day; SECONDS_PER_DAY is what the daily reward methods use instead, because they
    /// work in server-time seconds.
    /// </summary>
    public const long DAYCOUNTTICK = TimeSpan.TicksPerDay;
    private const long SECONDS_PER_DAY = 86400L;
    /// <summary>
    /// Used as a complete key, while WEAPONUPDATEINFO_ gets the upgrade level appended to form one
    /// key per level.
    /// </summary>
    private const string WAITINGSECOND_ = "current_weapon_upgrade_wait_count_";
    private const string WEAPONUPDATEINFO_ = "weapon_upgrade_wait_info_";
    public const string Notification_220_1_Text = "Active vibration damping system can significantly absorb shocks and improve weapon stability.";
    public const string Notification_220_2_Text = "Advanced alloy springs in your suspension system control the impact and absorb shocks.";
    public const string Notification_220_3_Text = "Upgrade internal heat sink, make your thermal vision last longer before overheating.";
    public const string Notification_220_4_Text = "Time is precious. Upgrade your TVG to activate faster. Don't miss the timing.";
    private const string GAMELAST_REWARD_ = "game_last_reward_";
    private const string GAMEREWARD_FIRST_TIME_ = "game_reward_first_time_";

    /// <summary>
    /// Index of the last claimed day in the reward streak, or -1 when none has been claimed; loaded
    /// by initBouns from "BonusCount".
    /// </summary>
    private static int bonusIndex;
    private static int performanceParm;
    public static LevelData currentLevelData;
    public static string currentLevelName;
    /// <summary>
    /// Start of the current reward streak as a string of server-time seconds; it stays fixed while
    /// the streak advances and is reset only when the streak starts over.
    /// </summary>
    private static string bonusTime;
    /// <summary>
    /// One-shot flag: SetUseAgain raises it and IsUseAgain returns it once and lowers it.
    /// </summary>
    private static bool useAgain = false;
    public static bool stateFlagOne = false;
    public static bool stateFlagTwo = false;
    /// <summary>
    /// Makes initBouns do its work only once per process, so isFirstOpen is not recomputed after
    /// "firstOpen" has already been cleared.
    /// </summary>
    private static bool bonusInited = false;
    public static bool isFirstOpen = false;
    public static bool stateFlagThree = true;
    public static bool stateFlagFour = false;
    /// <summary>
    /// Moment from which energy regeneration is counted, persisted under "current_addenergy_time_";
    /// InitPlayerEnergy replaces this startup value with the stored one.
    /// </summary>
    private static DateTime datatime = DateTime.UtcNow;
    /// <summary>
    /// Held in memory only and never persisted; -1 marks a region with no selected mission.
    /// </summary>
    private static Dictionary<string, int> selectMissions = new Dictionary<string, int>();
    public static float DELTASECONDTIME = 45f;
    public static float LIMITSECONDTIME = 60f;
    public static float FREELIMMITTIMEDELTAHOUR = 1.5f;
    public static float FREELIMMITTIMEDELTAHOUR2 = 1.5f;
    public static float PROGRESSBAR_VALUE = 10f;
    /// <summary>
    /// Cached copy of "player_level_", filled by InitData and updated by AddPlayerValue.
    /// </summary>
    private static int playerLevel = 1;
    public static int cachedIndexOne = -1;
    public static int cachedIndexTwo = -1;
    public static int cachedIndexThree = -1;
    public static int cachedCountOne = 0;
    public static int cachedCountTwo = 0;
    public static int cachedCountThree = 0;
    private static int cachedCountFour = 0;
    public static int extraCount = 4;
    public static int BonusCount = 7;
    /// <summary>
    /// -1 until GetWeeksFromFirstStartGame computes it; after that it holds a value from 0 to 2 for
    /// the rest of the process.
    /// </summary>
    private static int weeksFromFirstStart = -1;
    /// <summary>
    /// The starting values of drinkCount and batteryCount are overwritten by InitData, which uses 3
    /// and 2 when nothing is stored.
    /// </summary>
    private static int drinkCount = 2;
    private static int batteryCount = 2;
    private static int DRINK_DEFAULT = 1;
    /// <summary>
    /// Both the starting energy and the cap: regeneration, AddEnergy and isFullEnergy all compare
    /// against it.
    /// </summary>
    public static int DEFAULT_ENERGY = 20;
    private static int playerEnergy = DEFAULT_ENERGY;
    /// <summary>
    /// Seconds per regenerated energy point: 300 s is one point every 5 minutes, so going from 0 to
    /// 20 takes 100 minutes.
    /// </summary>
    private static int ENERGY_RETIME = 300;
    /// <summary>
    /// These starting values serve as the defaults InitCoins passes to PlayerPrefs when no balance
    /// has been saved.
    /// </summary>
    private static int coinsOne = 5000;
    private static int coinsTwo = 50;
    /// <summary>
    /// Milliseconds added to DateTime.UtcNow by the energy timers so that a changed device clock
    /// does not speed up or slow down regeneration.
    /// </summary>
    public static long timeOffsetMillis = 0L;
    public static string FIVE_STAR_KEY = "five_start_";
    public static string LEVEL_NAME_5 = "A_Level_5";
    public static string LEVEL_NAME_12 = "A_Level_12";
    public static string LEVEL_NAME_16 = "A_Level_16";
    public static int[] BuyDiamondValue = new int[] { 50, 130, 300, 650, 1700, 3500 };
    public static int[] BuyMoneyValue = new int[] { 6000, 15600, 36000, 78000, 204000, 480000 };
    public static string[] IapItemNames = new string[] { "diamond_199", "diamond_499", "diamond_999", "diamond_1999", "diamond_4999", "diamond_9999", "newbie_499", "legendary_1999" };

    /// <summary>
    /// Adds value and stores the new count without flushing; a negative value subtracts with no
    /// floor at zero.
    /// </summary>
    public static void AddBattery(int value)
    {
        batteryCount += value;
        SaveBattery();
    }

    /// <summary>
    /// Adds value, stores it and flushes to disk through SaveCoinsOne.
    /// </summary>
    public static void AddCoinsOne(int value)
    {
        coinsOne += value;
        SaveCoinsOne();
    }

    public static void AddConisTwo(int value)
    {
        coinsTwo += value;
        SaveConisTwo();
    }

    public static void AddDrink(int value)
    {
        drinkCount = drinkCount + value;
        SaveDrink();
    }

    /// <summary>
    /// Reads the stored energy instead of the field, adds value and clamps to DEFAULT_ENERGY, then
    /// writes the result back. Example: stored 15 plus 10 gives 20, not 25. Nothing happens when
    /// the stored value already equals the cap, and the regeneration clock is left untouched.
    /// </summary>
    public static void AddEnergy(int value)
    {
        if (!isFullEnergy())
        {
            playerEnergy = PlayerPrefs.GetInt("current_player_energy_", DEFAULT_ENERGY);
            playerEnergy += value;
            if (playerEnergy > DEFAULT_ENERGY)
            {
                playerEnergy = DEFAULT_ENERGY;
            }
            PlayerPrefs.SetInt("current_player_energy_", playerEnergy);
        }
    }

    /// <summary>
    /// Adding DEFAULT_ENERGY fills energy from any level because AddEnergy clamps the sum to the
    /// cap.
    /// </summary>
    public static void AddFullEnergy()
    {
        AddEnergy(DEFAULT_ENERGY);
    }

    /// <summary>
    /// Reads the counter, adds one and writes it back; RemoveGameFaiure resets it to 0.
    /// </summary>
    public static void AddGameFaiure()
    {
        int gameFaiure = GetGameFaiure();
        gameFaiure++;
        PlayerPrefs.SetInt("game_faiure_count_", gameFaiure);
    }

    public static void AddGameTimes()
    {
        int gameTimes = GetGameTimes();
        gameTimes++;
        PlayerPrefs.SetInt("game_times_", gameTimes);
    }

    /// <summary>
    /// Table rows are zero-based while levels start at 1, so level 3 takes its reward from row 2.
    /// </summary>
    public static void AddPlayerLevelupReward()
    {
        PlayerXpData data = DataManager.GetPlayerExperienceValue(GetPlayerLevel() - 1);
        AddConisTwo(data.levelupReward);
    }

    /// <summary>
    /// Adds to the stored running total, then recomputes the level from the current one. Returns
    /// true only when the level changed, in which case both the field and "player_level_" are
    /// updated; a single call can pass several levels.
    /// </summary>
    public static bool AddPlayerValue(int value)
    {
        int playerValue = PlayerPrefs.GetInt("player_level_value_", 0) + value;
        PlayerPrefs.SetInt("player_level_value_", playerValue);
        int currentLevel = GetPlayerLevel();
        int newLevel = FromPlayerValueToLevel(currentLevel, playerValue);
        if (newLevel != currentLevel)
        {
            playerLevel = newLevel;
            PlayerPrefs.SetInt("player_level_", newLevel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Increments the counter stored under name itself, starting from 0 when none exists.
    /// </summary>
    public static void AddRegionLevelName(string name)
    {
        int regionLevelProgress = GetRegionLevelProgress(name);
        SetRegionLevelProgress(name, regionLevelProgress + 1);
    }

    public static void AddSummoner(int count)
    {
        int summoner = GetSummoner();
        summoner += count;
        PlayerPrefs.SetInt("current_summoner_", summoner);
    }

    public static void DeleteWeaponUpdateStr(int level)
    {
        PlayerPrefs.DeleteKey(WEAPONUPDATEINFO_ + level);
    }

    /// <summary>
    /// Starting at level, keeps moving up while value reaches the threshold of row level. Example:
    /// with row 1 at 100 and row 2 at 250, FromPlayerValueToLevel(1, 120) passes row 1 and stops at
    /// row 2, returning 2.
    /// </summary>
    public static int FromPlayerValueToLevel(int level, int value)
    {
        int levelXP = DataManager.GetPlayerExperienceValue(level).playerXP;
        while (value >= levelXP)
        {
            level++;
            levelXP = DataManager.GetPlayerExperienceValue(level).playerXP;
        }
        return level;
    }

    public static int GetBounsCount()
    {
        return PlayerPrefs.GetInt("BonusCount", -1);
    }

    /// <summary>
    /// Read-and-clear: returns true once after SetCachePackBuyOk(key), because the key is then
    /// deleted.
    /// </summary>
    public static bool GetCachePackBuyOk(string key)
    {
        bool flag = PlayerPrefs.GetInt(key, 0) == 1;
        PlayerPrefs.DeleteKey(key);
        return flag;
    }

    /// <summary>
    /// The tip flags follow one pattern: the getter returns true while the stored value is still 0
    /// (tip not yet shown), and the matching Save or Set method stores 1.
    /// </summary>
    public static bool GetChangeMissionModeTips()
    {
        return (PlayerPrefs.GetInt("change_mission_mode_tips_", 0) == 0);
    }

    public static int GetCurrentBattery()
    {
        return batteryCount;
    }

    public static int GetCurrentCoinsOne()
    {
        return coinsOne;
    }

    public static int GetCurrentCoinsTwo()
    {
        return coinsTwo;
    }

    public static int GetCurrentDrink()
    {
        return drinkCount;
    }

    /// <summary>
    /// Seeds the first region from DataManager when nothing is stored. Any stored name that
    /// contains "Empty" is also replaced, not only the default.
    /// </summary>
    public static string GetCurrentRegionName()
    {
        if (PlayerPrefs.GetString("current_region_name_", "Empty").Contains("Empty"))
        {
            PlayerPrefs.SetString("current_region_name_", DataManager.GetRegionDataList()[0].RegionName);
        }
        return PlayerPrefs.GetString("current_region_name_", "Empty");
    }

    /// <summary>
    /// The unlock flag is stored under the bare region name and set to 1 by SetCurrentRegionState;
    /// the level-mode progress counter uses a different key, the name with the mode appended.
    /// </summary>
    public static bool GetCurrentRegionState(string name)
    {
        return (PlayerPrefs.GetInt(name, 0) > 0);
    }

    /// <summary>
    /// True only after SetCurrentRegionTipsOk has stored 2; a value of 0 or 1 reads as false.
    /// </summary>
    public static bool GetCurrentRegionTips(string name)
    {
        return (PlayerPrefs.GetInt(name + "region_unlock_Tips", 0) > 1);
    }

    /// <summary>
    /// A region looked up for the first time is recorded with -1, so later calls return -1 until
    /// SetCurrentSelectMission stores an index.
    /// </summary>
    public static int GetCurrentSelectMission(string region)
    {
        int mission;
        if (!selectMissions.TryGetValue(region, out mission))
        {
            mission = -1;
            selectMissions.Add(region, mission);
        }
        return mission;
    }

    /// <summary>
    /// -1 until a week index is saved, so NeedChangeSpecialOfferState is true on the first run.
    /// </summary>
    public static int GetCurrentSpecialOfferState()
    {
        return PlayerPrefs.GetInt("current_special_week_", -1);
    }

    public static int GetCurrentTipsIndex()
    {
        return PlayerPrefs.GetInt("help_tips_inndex_", 0);
    }

    public static string GetCurrentUseTruck()
    {
        return PlayerPrefs.GetString("current_use_truck", "ORV_1");
    }

    public static string GetCurrentUseVision()
    {
        return PlayerPrefs.GetString("current_use_vision", "TVG_1");
    }

    public static string GetCurrentUseWeapon()
    {
        return PlayerPrefs.GetString("current_use_weapon_", "AR_1_A");
    }

    /// <summary>
    /// Empty string when no info is saved for that level; DeleteWeaponUpdateStr removes the key
    /// again.
    /// </summary>
    public static string GetCurrentWeaponUpdateStr(int level)
    {
        return PlayerPrefs.GetString(WEAPONUPDATEINFO_ + level, string.Empty);
    }

    public static int GetCurrentWeaponUpdateWaitCount()
    {
        return PlayerPrefs.GetInt(WAITINGSECOND_, 0);
    }

    public static string GetDefaultWeapon()
    {
        return "AR_1_A";
    }

    /// <summary>
    /// Seconds until energy is full, or -1 when already full. The points after the next one each
    /// take a full interval, and the next one takes whatever time remains. Example: energy 17 gives
    /// (20-17-1)*300 = 600 s, plus 120 s if the next point is due in 2 minutes, for 720. An overdue
    /// next point counts as 0 rather than negative.
    /// </summary>
    public static long GetEnergyFullTimes()
    {
        if (playerEnergy >= DEFAULT_ENERGY)
        {
            return -1L;
        }
        long intervalSeconds = (DEFAULT_ENERGY - playerEnergy - 1) * ENERGY_RETIME;
        long ticks = DateTime.UtcNow.AddMilliseconds(timeOffsetMillis).Ticks;
        long nextTicks = NextEnergyTime.Ticks - ticks;
        if (nextTicks <= -1L)
        {
            nextTicks = 0L;
        }
        TimeSpan span = new TimeSpan(nextTicks);
        return (intervalSeconds + ((long)span.TotalSeconds));
    }

    public static DateTime GetFirstStartGameTime()
    {
        return GetFirstStartGameTime(0f);
    }

    /// <summary>
    /// Stores the current time on the first call, and also resets it to now when the stored text
    /// fails to parse or lies in the future. deltaHour shifts only the returned value, never the
    /// stored one. The stored text comes from DateTime.ToString, so fractional seconds are dropped.
    /// </summary>
    public static DateTime GetFirstStartGameTime(float deltaHour)
    {
        string str = PlayerPrefs.GetString("game_first_start_time_", string.Empty);
        DateTime utcNow = DateTime.UtcNow;
        DateTime time = utcNow;
        if (string.IsNullOrEmpty(str))
        {
            PlayerPrefs.SetString("game_first_start_time_", utcNow.ToString());
        }
        else if (!DateTime.TryParse(str, out time))
        {
            time = DateTime.UtcNow;
            PlayerPrefs.SetString("game_first_start_time_", utcNow.ToString());
        }
        else if (time.CompareTo(utcNow) > 0)
        {
            time = DateTime.UtcNow;
            PlayerPrefs.SetString("game_first_start_time_", utcNow.ToString());
        }
        return time.AddHours(deltaHour);
    }

    public static int GetGameFaiure()
    {
        return PlayerPrefs.GetInt("game_faiure_count_", 0);
    }

    public static int GetGameHelper()
    {
        return PlayerPrefs.GetInt("game_helper_", 0);
    }

    /// <summary>
    /// The key ends with the enum's name, so each HelpState has its own flag; true until
    /// SetGameHelper(state) stores 1.
    /// </summary>
    public static bool GetGameHelper(GameHelperManager.HelpState state)
    {
        return (PlayerPrefs.GetInt("game_helper_" + state, 0) == 0);
    }

    public static int GetGameTimes()
    {
        return PlayerPrefs.GetInt("game_times_", 0);
    }

    public static bool GetHelpAttackState()
    {
        return (PlayerPrefs.GetInt("attack_state", 0) == 0);
    }

    public static bool GetHelpUseBattery()
    {
        return (PlayerPrefs.GetInt("use_battery", 0) == 0);
    }

    public static bool GetHelpUseEnergy()
    {
        return (PlayerPrefs.GetInt("use_energy_state_", 0) == 0);
    }

    public static bool GetMoreGameTips()
    {
        return (PlayerPrefs.GetInt("more_game_tips_", 0) == 0);
    }

    /// <summary>
    /// Ticks left before the next energy point; negative once that moment has passed.
    /// </summary>
    public static long GetNexRecordTimeOk()
    {
        long ticks = DateTime.UtcNow.AddMilliseconds(timeOffsetMillis).Ticks;
        return (NextEnergyTime.Ticks - ticks);
    }

    public static void GetNotifitationId(int index)
    {
    }

    public static int GetPlayerEnergy()
    {
        return playerEnergy;
    }

    public static int GetPlayerLevel()
    {
        return playerLevel;
    }

    /// <summary>
    /// Fraction of the way from the current level's threshold (row level-1) to the next one (row
    /// level), clamped to 0–1. Example: thresholds 100 and 250 with a stored total of 175 give 75 /
    /// 150 = 0.5.
    /// </summary>
    public static float GetPlayerLevelProgress()
    {
        int level = GetPlayerLevel() - 1;
        PlayerXpData currentData = DataManager.GetPlayerExperienceValue(level);
        PlayerXpData nextData = DataManager.GetPlayerExperienceValue(level + 1);
        int playerValue = PlayerPrefs.GetInt("player_level_value_", 0);
        float levelRange = nextData.playerXP - currentData.playerXP;
        return Mathf.Clamp01((((float)playerValue) - currentData.playerXP) / levelRange);
    }

    public static int GetPlayerLevelupReward()
    {
        PlayerXpData data = DataManager.GetPlayerExperienceValue(GetPlayerLevel() - 1);
        return data.levelupReward;
    }

    public static int GetRegionLevelProgress(string level)
    {
        return PlayerPrefs.GetInt(level, 0);
    }

    /// <summary>
    /// Read-and-clear like GetCachePackBuyOk: returns the saved id once, then 0 until
    /// SaveRegisterLocalId is called again.
    /// </summary>
    public static int GetRegisterLocalId()
    {
        int id = PlayerPrefs.GetInt("RegisterLocalId_", 0);
        PlayerPrefs.DeleteKey("RegisterLocalId_");
        return id;
    }

    /// <summary>
    /// Return codes: -2 when the server time is negative, 0 when the streak is new or a day was
    /// missed, bonusIndex+1 when the next day's reward is due, and -1 when today's is already
    /// claimed. Days count whole 86400 s blocks since the streak start. Example: start on day 100
    /// with bonusIndex 2; day 103 gives 3, day 102 gives -1, day 104 gives 0.
    /// </summary>
    public static int GetSevenDayReward()
    {
        if (!bonusInited)
        {
            initBouns();
        }
        long serverTime = SingletonDontDestoryUnity<GameManger>.Prop_0.GetServerTime();
        if (serverTime < 0L)
        {
            return -2;
        }
        long startTime = 0L;
        if (!long.TryParse(bonusTime, out startTime))
        {
            startTime = serverTime;
        }
        long days = (serverTime / SECONDS_PER_DAY) - (startTime / SECONDS_PER_DAY);
        if ((bonusIndex == -1) || (days > (bonusIndex + 1)))
        {
            return 0;
        }
        if (days == (bonusIndex + 1))
        {
            return (bonusIndex + 1);
        }
        if (days < (bonusIndex + 1))
        {
            return -1;
        }
        return bonusIndex;
    }

    /// <summary>
    /// One flag per index; true until SetShowFiveStarState(index) stores 1.
    /// </summary>
    public static bool GetShowFiveStarState(int index)
    {
        return (PlayerPrefs.GetInt(FIVE_STAR_KEY + index, 0) == 0);
    }

    public static bool GetSpecialOfferTips()
    {
        return (PlayerPrefs.GetInt("special_offer_tips_", 0) <= 0);
    }

    public static int GetSummoner()
    {
        return PlayerPrefs.GetInt("current_summoner_", 0);
    }

    /// <summary>
    /// The state packs 4-bit levels: field i occupies bits 4i+1 to 4i+4, and bit 0 belongs to no
    /// field. Example: state 13 (binary 1101) gives (13 &gt;&gt; 1) &amp; 15 = 6 for index 0.
    /// Indexes 0 to 14 get full 4-bit fields.
    /// </summary>
    public static int GetUpgrade(long state, int index)
    {
        int shift = (index * 4) + 1;
        return (((int)(state >> shift)) & 15);
    }

    public static bool GetUpgradeHelpTips()
    {
        return (PlayerPrefs.GetInt("upgrade_weapon_tips_", 0) == 0);
    }

    /// <summary>
    /// The packed state is stored as text because PlayerPrefs has no 64-bit integer setter; missing
    /// or unparsable text reads as 0.
    /// </summary>
    public static long GetWeaponState(string key)
    {
        string s = PlayerPrefs.GetString(key, string.Empty);
        long result = 0L;
        if (!long.TryParse(s, out result))
        {
            result = 0L;
        }
        return result;
    }

    /// <summary>
    /// Full weeks since the first start, modulo 3, so the result cycles 0, 1, 2. Example: 17 days
    /// gives floor(2.43) = 2, and 22 days gives 3 % 3 = 0. It is computed once per process, so a
    /// week boundary crossed during play is not seen until the next launch.
    /// </summary>
    public static int GetWeeksFromFirstStartGame()
    {
        if (weeksFromFirstStart < 0)
        {
            DateTime firstStartGameTime = GetFirstStartGameTime();
            weeksFromFirstStart = Mathf.FloorToInt((float)(DateTime.UtcNow - firstStartGameTime).TotalDays / 7f) % 3;
        }
        return weeksFromFirstStart;
    }

    /// <summary>
    /// Order matters: InitData loads levels and counts, initBouns sets isFirstOpen used at the end,
    /// and UpdateNoChangeTime sets timeOffsetMillis before energy is read. The first two regions
    /// are always unlocked, which needs at least two in the list. Each later region unlocks once
    /// the previous region's level-mode progress reaches its number of levels.
    /// </summary>
    public static void Init()
    {
        InitData();
        initBouns();
        AddGameTimes();
        UpdateNoChangeTime();
        List<RegionData> regionDataList = DataManager.GetRegionDataList();
        SetCurrentRegionState(regionDataList[0].RegionName);
        SetCurrentRegionState(regionDataList[1].RegionName);
        for (int i = 1; i < regionDataList.Count; i++)
        {
            string regionName = regionDataList[i - 1].RegionName;
            List<LevelData> levelDataList = DataManager.GetLevelDataList(regionName, LevelData.MissionMode.LevelMode);
            if (GetRegionLevelProgress(regionName + LevelData.MissionMode.LevelMode) >= levelDataList.Count)
            {
                SetCurrentRegionState(regionDataList[i].RegionName);
            }
        }
        // The equipped weapon, truck and vision each get state 1, bit 0 only, if their stored
        // state is below 1.
        if (GetWeaponState(GetCurrentUseWeapon()) < 1L)
        {
            SaveWeaponState(GetCurrentUseWeapon(), 1L);
        }
        if (GetWeaponState(GetCurrentUseTruck()) < 1L)
        {
            SaveWeaponState(GetCurrentUseTruck(), 1L);
        }
        if (GetWeaponState(GetCurrentUseVision()) < 1L)
        {
            SaveWeaponState(GetCurrentUseVision(), 1L);
        }
        InitPlayerEnergy();
        // On the first launch only, the lowest performance level turns off both music and sound,
        // and the next level turns off music alone.
        if (isFirstOpen)
        {
            if (Singleton<PerformanceManager>.Prop_0.GetCurrentPerFormanceLevel() <= PerformanceManager.PerformanceLevel.Lowest)
            {
                SaveMusic(false);
                SaveSound(false);
            }
            else if (Singleton<PerformanceManager>.Prop_0.GetCurrentPerFormanceLevel() <= PerformanceManager.PerformanceLevel.Low)
            {
                SaveMusic(false);
            }
        }
    }

    /// <summary>
    /// "firstOpen" defaults to 1 and is written 0 here, so isFirstOpen is true only during the very
    /// first process run.
    /// </summary>
    public static void initBouns()
    {
        if (!bonusInited)
        {
            bonusInited = true;
            isFirstOpen = PlayerPrefs.GetInt("firstOpen", 1) == 1;
            if (isFirstOpen)
            {
                PlayerPrefs.SetInt("firstOpen", 0);
            }
            bonusIndex = PlayerPrefs.GetInt("BonusCount", -1);
            bonusTime = PlayerPrefs.GetString("BonusTime", "0");
        }
    }

    /// <summary>
    /// The current field values act as the defaults, which is why the fields start at 5000 and 50.
    /// </summary>
    public static void InitCoins()
    {
        coinsOne = PlayerPrefs.GetInt("conis_one_", coinsOne);
        coinsTwo = PlayerPrefs.GetInt("conis_two_", coinsTwo);
    }

    public static void InitData()
    {
        InitCoins();
        drinkCount = PlayerPrefs.GetInt("current_drink_", 3);
        batteryCount = PlayerPrefs.GetInt("current_battery_", 2);
        playerLevel = PlayerPrefs.GetInt("player_level_", 1);
    }

    /// <summary>
    /// Maps the four listed levels to 1, 2, 5 and 9; any other level leaves PerformanceParm at its
    /// previous value, 0 at startup.
    /// </summary>
    public static void InitPerformanceParm()
    {
        switch (Singleton<PerformanceManager>.Prop_0.GetCurrentPerFormanceLevel())
        {
            case PerformanceManager.PerformanceLevel.Lowest:
                PerformanceParm = 1;
                break;
            case PerformanceManager.PerformanceLevel.Low:
                PerformanceParm = 2;
                break;
            case PerformanceManager.PerformanceLevel.Medium:
                PerformanceParm = 5;
                break;
            case PerformanceManager.PerformanceLevel.Hight:
                PerformanceParm = 9;
                break;
        }
    }

    /// <summary>
    /// Loads the energy count and regeneration clock but grants no regenerated points;
    /// UpdatePlayerEnergy does that.
    /// </summary>
    public static void InitPlayerEnergy()
    {
        playerEnergy = PlayerPrefs.GetInt("current_player_energy_", DEFAULT_ENERGY);
        ReadDataTime(out datatime);
    }

    /// <summary>
    /// Checks the stored value, not the field, so it can disagree with playerEnergy until one is
    /// written to match the other.
    /// </summary>
    public static bool isFullEnergy()
    {
        return (PlayerPrefs.GetInt("current_player_energy_", DEFAULT_ENERGY) == DEFAULT_ENERGY);
    }

    public static bool isHavePlayerEnergy(int energy)
    {
        if (playerEnergy < energy)
        {
            return false;
        }
        return true;
    }

    public static bool IsUseAgain()
    {
        if (useAgain)
        {
            useAgain = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// GetString without a default returns an empty string for a missing key, so parsing fails and
    /// the current time is stored and returned.
    /// </summary>
    public static DateTime LimitTime(string key)
    {
        DateTime time;
        if (!DateTime.TryParse(PlayerPrefs.GetString(key), out time))
        {
            time = DateTime.UtcNow;
            PlayerPrefs.SetString(key, time.ToString());
        }
        return time;
    }

    /// <summary>
    /// True whenever the saved week differs from the current three-week cycle index, including the
    /// first run when the saved value is -1.
    /// </summary>
    public static bool NeedChangeSpecialOfferState()
    {
        return (GetCurrentSpecialOfferState() != GetWeeksFromFirstStartGame());
    }

    public static bool ReadAddFree()
    {
        return PlayerPrefs.GetInt("Add_Free_", 0) == 1;
    }

    /// <summary>
    /// The out parameter shares the static field's name; InitPlayerEnergy passes the field itself.
    /// Returns false and stores the current time when nothing parsable is saved.
    /// </summary>
    public static bool ReadDataTime(out DateTime datatime)
    {
        bool flag;
        if (!(flag = DateTime.TryParse(PlayerPrefs.GetString("current_addenergy_time_"), out datatime)))
        {
            datatime = DateTime.UtcNow;
            PlayerPrefs.SetString("current_addenergy_time_", datatime.ToString());
        }
        return flag;
    }

    /// <summary>
    /// Music, sound and each notification default to on (1) when nothing is stored.
    /// </summary>
    public static bool ReadMusic()
    {
        return (PlayerPrefs.GetInt("current_music_", 1) == 1);
    }

    public static bool ReadNotification(int index)
    {
        return (PlayerPrefs.GetInt("current_notification_" + index, 1) == 1);
    }

    public static bool ReadNotificationTips(int index)
    {
        return (PlayerPrefs.GetInt("current_notification_tips" + index, 1) == 1);
    }

    public static bool ReadSound()
    {
        return (PlayerPrefs.GetInt("current_sound_", 1) == 1);
    }

    public static void RemoveGameFaiure()
    {
        PlayerPrefs.SetInt("game_faiure_count_", 0);
    }

    /// <summary>
    /// Flushes every pending PlayerPrefs write to disk.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores without flushing, unlike SaveCoinsOne and SaveConisTwo.
    /// </summary>
    public static void SaveBattery()
    {
        PlayerPrefs.SetInt("current_battery_", batteryCount);
    }

    public static void SaveChangeMissionModeTips()
    {
        PlayerPrefs.SetInt("change_mission_mode_tips_", 1);
    }

    public static void SaveCoinsOne()
    {
        PlayerPrefs.SetInt("conis_one_", coinsOne);
        PlayerPrefs.Save();
    }

    public static void SaveConisTwo()
    {
        PlayerPrefs.SetInt("conis_two_", coinsTwo);
        PlayerPrefs.Save();
    }

    public static void SaveCurrentSpecialOfferState(int state)
    {
        PlayerPrefs.SetInt("current_special_week_", state);
    }

    public static void SaveCurrentTipsIndex(int index)
    {
        PlayerPrefs.SetInt("help_tips_inndex_", index);
    }

    public static void SaveCurrentWeaponUpdateStr(string str, int level)
    {
        PlayerPrefs.SetString(WEAPONUPDATEINFO_ + level, str);
    }

    public static void SaveDataTime()
    {
        PlayerPrefs.SetString("current_addenergy_time_", datatime.ToString());
    }

    public static void SaveDrink()
    {
        PlayerPrefs.SetInt("current_drink_", drinkCount);
    }

    public static void SaveMusic(bool boolean)
    {
        PlayerPrefs.SetInt("current_music_", boolean ? 1 : 0);
    }

    public static void SaveNotification(int index, bool boolean)
    {
        PlayerPrefs.SetInt("current_notification_" + index, boolean ? 1 : 0);
    }

    public static void SaveNotificationTips(int index)
    {
        PlayerPrefs.SetInt("current_notification_tips" + index, 0);
    }

    public static void SaveNotifitationId(int n)
    {
    }

    public static void SaveRegisterLocalId(int i)
    {
        PlayerPrefs.SetInt("RegisterLocalId_", i);
    }

    /// <summary>
    /// Applies the same day arithmetic as GetSevenDayReward. A new or broken streak restarts at
    /// index 0 from the current time, and a due day increments bonusIndex while keeping the
    /// original start. A day already claimed changes nothing. It depends on initBouns having run:
    /// without it, bonusTime is null, days is 0 and nothing is saved.
    /// </summary>
    public static void SaveSevenDayReward()
    {
        long serverTime = SingletonDontDestoryUnity<GameManger>.Prop_0.GetServerTime();
        if (serverTime >= 0L)
        {
            long startTime = 0L;
            if (!long.TryParse(bonusTime, out startTime))
            {
                startTime = serverTime;
            }
            long days = (serverTime / SECONDS_PER_DAY) - (startTime / SECONDS_PER_DAY);
            if ((bonusIndex == -1) || (days > (bonusIndex + 1)))
            {
                bonusTime = serverTime.ToString();
                bonusIndex = 0;
                PlayerPrefs.SetInt("BonusCount", bonusIndex);
                PlayerPrefs.SetString("BonusTime", bonusTime);
            }
            else if (days == (bonusIndex + 1))
            {
                bonusIndex++;
                bonusTime = startTime.ToString();
                PlayerPrefs.SetString("BonusTime", bonusTime);
                PlayerPrefs.SetInt("BonusCount", bonusIndex);
            }
        }
    }

    public static void SaveSound(bool boolean)
    {
        PlayerPrefs.SetInt("current_sound_", boolean ? 1 : 0);
    }

    public static void SaveSpecialOfferTips()
    {
        PlayerPrefs.SetInt("special_offer_tips_", 1);
    }

    public static void SaveWeaponState(string key, long state)
    {
        PlayerPrefs.SetString(key, state.ToString());
    }

    public static void SetAddFree()
    {
        PlayerPrefs.SetInt("Add_Free_", 1);
    }

    public static void SetCachePackBuyOk(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    public static void SetCurrentRegion(string name)
    {
        PlayerPrefs.SetString("current_region_name_", name);
    }

    public static void SetCurrentRegionState(string name)
    {
        PlayerPrefs.SetInt(name, 1);
    }

    /// <summary>
    /// Stores 2 because GetCurrentRegionTips requires a value above 1.
    /// </summary>
    public static void SetCurrentRegionTipsOk(string name)
    {
        PlayerPrefs.SetInt(name + "region_unlock_Tips", 2);
    }

    /// <summary>
    /// Inserts or overwrites, so the index is always stored whether or not the region was present.
    /// </summary>
    public static void SetCurrentSelectMission(string region, int index)
    {
        if (!selectMissions.ContainsKey(region))
        {
            selectMissions.Add(region, index);
        }
        selectMissions[region] = index;
    }

    public static void SetCurrentUseTruck(string name)
    {
        PlayerPrefs.SetString("current_use_truck", name);
    }

    public static void SetCurrentUseVision(string name)
    {
        PlayerPrefs.SetString("current_use_vision", name);
    }

    public static void SetCurrentUseWeapon(string name)
    {
        PlayerPrefs.SetString("current_use_weapon_", name);
    }

    public static void SetDefaultUseVision()
    {
        PlayerPrefs.SetString("current_use_vision", "TVG_1");
    }

    public static void SetDefaultUseWeapon()
    {
        PlayerPrefs.SetString("current_use_weapon_", "AR_1_A");
    }

    public static void SetGameHelper(GameHelperManager.HelpState state)
    {
        PlayerPrefs.SetInt("game_helper_" + state, 1);
    }

    /// <summary>
    /// Uses the bare "game_helper_" key, separate from the per-state keys used by the HelpState
    /// overload.
    /// </summary>
    public static void SetGameHelper(int index)
    {
        PlayerPrefs.SetInt("game_helper_", index);
    }

    public static void SetHelpAttackState()
    {
        PlayerPrefs.SetInt("attack_state", 1);
    }

    public static void SetHelpUseBattery()
    {
        PlayerPrefs.SetInt("use_battery", 1);
    }

    public static void SetHelpUseEnergy()
    {
        PlayerPrefs.SetInt("use_energy_state_", 1);
    }

    public static void SetMoreGameTips()
    {
        PlayerPrefs.SetInt("more_game_tips_", 1);
    }

    public static void SetRegionLevelProgress(string level, int index)
    {
        PlayerPrefs.SetInt(level, index);
    }

    public static void SetShowFiveStarState(int index)
    {
        PlayerPrefs.SetInt(FIVE_STAR_KEY + index, 1);
    }

    /// <summary>
    /// Clears the field with a mask, then ORs in the shifted value. Example: SetUpgrade(13, 0, 9)
    /// clears bits 1–4 to give 1, ORs 9 &lt;&lt; 1 = 18, and returns 19, which GetUpgrade reads
    /// back as 9. value must stay within 0–15, since higher bits land in the next field.
    /// </summary>
    public static long SetUpgrade(long state, int index, long value)
    {
        int shift = (index * 4) + 1;
        long mask = ~(15L << shift);
        return ((value << (index * 4) + 1) | (state & mask));
    }

    public static void SetUpgradeHelpTips()
    {
        PlayerPrefs.SetInt("upgrade_weapon_tips_", 1);
    }

    public static void SetUseAgain(bool value)
    {
        useAgain = value;
    }

    /// <summary>
    /// Restarts the regeneration clock at the offset-corrected current time.
    /// </summary>
    public static void UpdateDataTime()
    {
        datatime = DateTime.UtcNow.AddMilliseconds(timeOffsetMillis);
        PlayerPrefs.SetString("current_addenergy_time_", datatime.ToString());
    }

    /// <summary>
    /// The parameter hides the static field, hence the class-qualified name.
    /// </summary>
    public static void UpdateDataTime(DateTime datatime)
    {
        PlayerDataManager.datatime = datatime;
        PlayerPrefs.SetString("current_addenergy_time_", PlayerDataManager.datatime.ToString());
    }

    /// <summary>
    /// Stores the device boot moment as wall-clock milliseconds minus elapsed real time, and the
    /// arithmetic treats that elapsed time as milliseconds. On a later run, a boot estimate that
    /// drifts by more than 2 s means the wall clock moved, unless the elapsed time is below the one
    /// stored on the last run, which means the device restarted.
    /// </summary>
    public static void UpdateNoChangeTime()
    {
        // Runs only when SingletonDontDestoryUnity<GameManger>.Boolean_0 is true; otherwise
        // timeOffsetMillis keeps whatever value it had.
        if (SingletonDontDestoryUnity<GameManger>.Boolean_0)
        {
            long elapsedRealTime = SingletonDontDestoryUnity<GameManger>.Prop_0.GetElapsedRealTime();
            timeOffsetMillis = 0L;
            // With no positive elapsed time the offset stays 0 and nothing is stored.
            if (elapsedRealTime > 0L)
            {
                string str = PlayerPrefs.GetString("systmStartTime", "_");
                long systemStartTime = -1L;
                if (!long.TryParse(str, out systemStartTime))
                {
                    // Seeds the baseline on the first run, which makes the drift below 0.
                    systemStartTime = (DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond) - elapsedRealTime;
                    PlayerPrefs.SetString("systmStartTime", systemStartTime.ToString());
                    PlayerPrefs.SetString("ElapsedRealTime", elapsedRealTime.ToString());
                }
                long lastElapsedRealTime = 0L;
                long drift = ((DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond) - elapsedRealTime) - systemStartTime;
                if (Math.Abs(drift) > 2000L)
                {
                    string s = PlayerPrefs.GetString("ElapsedRealTime", "_");
                    if (!long.TryParse(s, out lastElapsedRealTime))
                    {
                        lastElapsedRealTime = 0L;
                    }
                    // A smaller elapsed time than last run means the device restarted, so the boot
                    // baseline is rebuilt and no offset is applied.
                    if (elapsedRealTime < lastElapsedRealTime)
                    {
                        PlayerPrefs.SetString("ElapsedRealTime", elapsedRealTime.ToString());
                        PlayerPrefs.SetString("systmStartTime", ((DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond) - elapsedRealTime).ToString());
                        timeOffsetMillis = 0L;
                    }
                    else
                    {
                        // Cancels the clock change. Example: a clock set 1 hour ahead gives drift =
                        // 3,600,000 and an offset of -3,600,000 ms.
                        timeOffsetMillis = -drift;
                    }
                }
                // Stored on every run so the next run can tell a restart from a clock change. The
                // clock-change branch keeps the old baseline, so the same offset is worked out
                // again on later runs.
                PlayerPrefs.SetString("ElapsedRealTime", elapsedRealTime.ToString());
            }
        }
    }

    /// <summary>
    /// Grants one point for each full 300 s since datatime and moves datatime forward by whole
    /// intervals only, so leftover seconds count toward the next point. Example: 1020 s elapsed
    /// gives 3 points, and datatime moves 900 s, keeping 120 s. The clock advances by every
    /// interval even when the cap absorbs some points.
    /// </summary>
    public static void UpdatePlayerEnergy()
    {
        if (playerEnergy < DEFAULT_ENERGY)
        {
            long elapsed = DateTime.UtcNow.AddMilliseconds(timeOffsetMillis).Ticks - datatime.Ticks;
            if (elapsed > 0L)
            {
                TimeSpan span = new TimeSpan(elapsed);
                elapsed = (long)span.TotalSeconds;
                int intervals = (int)(elapsed / ENERGY_RETIME);
                if (intervals > 0)
                {
                    playerEnergy = playerEnergy + intervals;
                    if (playerEnergy > DEFAULT_ENERGY)
                    {
                        playerEnergy = DEFAULT_ENERGY;
                    }
                    PlayerPrefs.SetInt("current_player_energy_", playerEnergy);
                    UpdateDataTime(datatime.AddSeconds(intervals * ENERGY_RETIME));
                }
            }
        }
    }

    public static void UpdateWeaponWaitCount(int count)
    {
        PlayerPrefs.SetInt(WAITINGSECOND_, count);
    }

    /// <summary>
    /// Returns 1 after spending, or the shortfall as a negative number without spending. Example: a
    /// balance of 300 and a cost of 500 returns -200. A cost equal to the balance succeeds and
    /// leaves 0.
    /// </summary>
    public static int UseCoinsOne(int value)
    {
        if (value > coinsOne)
        {
            return coinsOne - value;
        }
        coinsOne -= value;
        SaveCoinsOne();
        return 1;
    }

    public static int UseCoinsTwo(int value)
    {
        if (value > coinsTwo)
        {
            return coinsTwo - value;
        }
        coinsTwo -= value;
        SaveConisTwo();
        return 1;
    }

    /// <summary>
    /// Returns false without change at zero or below; otherwise uses one and stores the count
    /// without flushing.
    /// </summary>
    public static bool UseCurrentBattery()
    {
        if (batteryCount <= 0)
        {
            return false;
        }
        batteryCount--;
        SaveBattery();
        return true;
    }

    public static bool UseCurrentDrink()
    {
        if (drinkCount <= 0)
        {
            return false;
        }
        drinkCount--;
        SaveDrink();
        return true;
    }

    /// <summary>
    /// With r true, only checks that enough energy exists and spends nothing. Spending from full
    /// first restarts the regeneration clock at now, so time spent at full earns no points;
    /// otherwise the running clock is kept.
    /// </summary>
    public static bool UsePlayerEnergy(int energy, bool r)
    {
        if (playerEnergy < energy)
        {
            return false;
        }
        if (!r)
        {
            if (playerEnergy == DEFAULT_ENERGY)
            {
                UpdateDataTime();
            }
            playerEnergy -= energy;
            PlayerPrefs.SetInt("current_player_energy_", playerEnergy);
        }
        return true;
    }

    /// <summary>
    /// Works on the stored count directly, since no field caches it.
    /// </summary>
    public static bool UseSummoner()
    {
        int summoner = GetSummoner();
        if (summoner <= 0)
        {
            return false;
        }
        summoner--;
        PlayerPrefs.SetInt("current_summoner_", summoner);
        return true;
    }

    /// <summary>
    /// When the next energy point is due: datatime plus one ENERGY_RETIME interval.
    /// </summary>
    public static DateTime NextEnergyTime
    {
        get
        {
            return datatime.AddSeconds(ENERGY_RETIME);
        }
    }

    /// <summary>
    /// The setter is private, so only InitPerformanceParm changes the value.
    /// </summary>
    public static int PerformanceParm
    {
        get
        {
            return performanceParm;
        }
        private set
        {
            performanceParm = value;
        }
    }
}
