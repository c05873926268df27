using System.Reflection;

/// <summary>
/// One row of the region table returned by DataManager.GetRegionDataList.
/// </summary>
[ObfuscationAttribute(Exclude = true)]
public class RegionData
{
    public string RegionName;
}
