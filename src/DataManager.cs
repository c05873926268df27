/*
 * Loads the game's XML tables lazily. Each getter deserializes its list from a Resources text
 * asset on its first call and keeps it in a static field. Later calls return or filter that same
 * list, so each asset is read at most once. Load turns any TextAsset's text into T with
 * XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// The game's tables, each loaded once from the text asset of its name under Resources.
/// </summary>
public static class DataManager
{
    private static List<PlayerXpData> playerXpDataList;
    private static List<RegionData> regionDataList;
    private static List<LevelData> levelDataList;

    public static PlayerXpData GetPlayerExperienceValue(int index)
    {
        if (playerXpDataList == null)
        {
            playerXpDataList = Load<List<PlayerXpData>>("PlayerXpData");
        }
        // The index must lie within the table, because the list indexer throws otherwise.
        return playerXpDataList[index];
    }

    public static List<RegionData> GetRegionDataList()
    {
        if (regionDataList == null)
        {
            regionDataList = Load<List<RegionData>>("RegionData");
        }
        return regionDataList;
    }

    public static List<LevelData> GetLevelDataList(string regionName, LevelData.MissionMode mode)
    {
        if (levelDataList == null)
        {
            levelDataList = Load<List<LevelData>>("LevelData");
        }
        // FindAll builds a new list on every call, so callers may change it without touching the
        // cached table. The list is empty when no level matches both the region name and the mode.
        return levelDataList.FindAll(level => (level.RegionName == regionName) && (level.Mode == mode));
    }

    private static T Load<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // The reader is disposed as soon as Deserialize returns.
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
