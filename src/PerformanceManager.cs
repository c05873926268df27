using System;

public class PerformanceManager
{
    /// <summary>
    /// In rising order, as Init compares levels with &lt;=.
    /// </summary>
    public enum PerformanceLevel
    {
        Lowest,
        Low,
        Medium,
        Hight
    }

    /// <summary>
    /// Rates the device by its processor count: 1 Lowest, 2 Low, 3 to 4 Medium, more Hight.
    /// </summary>
    public PerformanceLevel GetCurrentPerFormanceLevel()
    {
        int count = Environment.ProcessorCount;
        if (count <= 1)
        {
            return PerformanceLevel.Lowest;
        }
        if (count == 2)
        {
            return PerformanceLevel.Low;
        }
        if (count <= 4)
        {
            return PerformanceLevel.Medium;
        }
        return PerformanceLevel.Hight;
    }
}
