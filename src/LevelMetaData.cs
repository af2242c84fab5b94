using UnityEngine;

/// <summary>
/// This class holds various metadata extracted from the persistant Level object.
/// We need to have these persistant outside of the Level incase someone plays the Game
/// in a desired sequence of Playing Levels 1, 5, 10 etc and then earning all the boosters !
/// </summary>
public class LevelMetaData {

    /// <summary>
    /// Mirrors the per-level PlayerPrefs entries written by
    /// LevelManager.SetLevelInformationMetaData.
    /// </summary>
    public bool levelPlayedAndFinished;
    public int numberOfStars;
    public int highScore;
    public int highScore1;
    public int highScore2;
    public int highScore3;
    public int highScore4;
}
