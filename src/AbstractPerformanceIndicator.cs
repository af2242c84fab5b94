using UnityEngine;

public abstract class AbstractPerformanceIndicator : IGamePerformanceIndicator
{
    protected float valueToCompareWith;
    public abstract float GetValueToCompareWith();

    /// <summary>
    /// The range includes the lower bound and excludes the upper: [first, second).
    /// </summary>
    public static bool Between(int value, int firstValue, int secondValue)
    {
        return value >= firstValue && value < secondValue;
    }

    public static bool BetweenFloat(float value, float firstValue, float secondValue)
    {

        return value >= firstValue && value < secondValue;
    }

    private System.Collections.Generic.List<ComparisonValue> comparisonValues = new System.Collections.Generic.List<ComparisonValue>();

    public void AddNewComparisonValue(string key, float value, float contribution)
    {
        ComparisonValue comparisonValue = new ComparisonValue(key, value, contribution);
        comparisonValues.Add(comparisonValue);
    }

    /// <summary>
    /// determine the value we will be comparing with.
    /// </summary>
    public void SetValueToCompareTo(float value)
    {
        valueToCompareWith = value;
    }

    public virtual void ConsumeMessage(IndicatorMessage message)
    {

    }

    /// <summary>
    /// The thresholds must be in ascending order. Returns the contribution of the band the value
    /// falls in, or the last one when the value is at or above the top threshold.
    /// </summary>
    public float CalculateScoreContribution()
    {
        ComparisonValue prevComparison = null;
        ComparisonValue nextComparison = null;

        for (int i = 0; i < comparisonValues.Count; i++)
        {

            //if there is a next value then calculate between the two
            //otherwise apply for the last if it's the time value.
            if ((i + 1) < comparisonValues.Count)
            {
                prevComparison = comparisonValues[i];
                nextComparison = comparisonValues[i + 1];

                //method logic
                bool between = BetweenFloat(GetValueToCompareWith(), prevComparison.value, nextComparison.value);

                if (between)
                {
                    return prevComparison.scoreContribution;
                }
            }

            if (i == (comparisonValues.Count - 1))
            {
                //if there is no greater value than our value then use the highest one.
                if (GetValueToCompareWith() >= comparisonValues[i].value)
                {
                    return comparisonValues[i].scoreContribution;
                }
            }

        }

        // Also reached when the value is below the first threshold or the list is empty.
        return 0;
    }
}
