using System;

/// <summary>
/// The start of the game: once it has registered itself in Awake, its Start loads the player's data.
/// </summary>
public class GameManger : SingletonDontDestoryUnity<GameManger>
{
    public void Start()
    {
        PlayerDataManager.Init();
        PlayerDataManager.InitPerformanceParm();
    }

    /// <summary>
    /// The game server's time in seconds since 1970 UTC, negative when it has none.
    /// </summary>
    public long GetServerTime()
    {
        return GameTimeServer.GetServerTime();
    }

    /// <summary>
    /// Milliseconds since the device started, the unit UpdateNoChangeTime works in.
    /// </summary>
    public long GetElapsedRealTime()
    {
        return Environment.TickCount64;
    }
}
