/*
 * One indicator threshold: a key, the band's lower bound value, and the score that band
 * contributes.
 */
using UnityEngine;

[System.Serializable]
public class ComparisonValue
{

    public string key;
    public float value;
    public float scoreContribution;

    public ComparisonValue(string key, float value, float contributionValue)
    {
        this.key = key;
        this.value = value;
        this.scoreContribution = contributionValue;
    }

}
