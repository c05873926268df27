using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does. A fresh start begins on empty PlayerPrefs; a restart is a new
/// process: PlayerPrefs as Save() last wrote them, and PlayerDataManager's once-per-process state gone.
/// </summary>
internal static class Game
{
    public static GameManger Start(bool restart = false)
    {
        if (restart)
        {
            typeof(PlayerPrefs).GetField("store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        else
        {
            PlayerPrefs.DeleteAll();
        }
        typeof(PlayerDataManager).GetField("bonusInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(PlayerDataManager).GetField("weeksFromFirstStart", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        GameManger gameManger = new GameManger();
        gameManger.Awake();
        gameManger.Start();
        return gameManger;
    }

    public static void Restart()
    {
        PlayerDataManager.Save();
        Start(true);
    }
}
