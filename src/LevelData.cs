using System.Reflection;

/// <summary>
/// One row of the level table: the region it belongs to and its mission mode.
/// </summary>
[ObfuscationAttribute(Exclude = true)]
public class LevelData
{
    public enum MissionMode
    {
        LevelMode
    }

    public string RegionName;
    public MissionMode Mode;
}
