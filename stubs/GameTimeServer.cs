// Stand-in for the game's time server, which is not rebuilt here: it answers the time of this
// machine's clock in whole seconds since 1970 UTC.
using System;

public static class GameTimeServer
{
    public static long GetServerTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
