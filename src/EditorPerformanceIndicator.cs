using UnityEngine;

[System.Serializable]
public class EditorPerformanceIndicator
{

    public enum IndicatorType { WallsPI, TimePI }

    /// <summary>
    /// Chooses which concrete indicator type is created in memory.
    /// </summary>
    public IndicatorType type;//the class we will be instantiating in memory

    public string IndicatorName = "_DefaultValue";

    /// <summary>
    /// The thresholds are expected in ascending order, as the score calculation requires.
    /// </summary>
    public System.Collections.Generic.List<ComparisonValue> compareValues = new System.Collections.Generic.List<ComparisonValue>();


}
