/*
 * Finds the level after the current one in package 1's config, and hides the button when there is
 * no playable next level. Start compares the current LevelNumber with each line's scene index
 * (field 2); once a match is found, the very next line alone decides the target. A click shows the
 * loading image, increments the level number, loads the scene asynchronously and sets time scale
 * back to 1.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIButton))]
public class NextLevelBtn : MonoBehaviour
{

    int levelSceneIndex = 0;

    void Start()
    {
        string[] lines = FileReader.GetLines("LevelsConfigs", "Package_" + 1);

        bool shouldBeNextLevel = false;
        int currentReachedLevel = LevelManager.Instance.CurrentLevel.LevelNumber;
        // -1 means no next level. It stays -1 when the current level is not found, when it is the
        // last line, or when the line after it is not playable.
        levelSceneIndex = -1;

        for (int i = 1; i <= lines.Length; i++)
        {
            string[] split = lines[i - 1].Split(new char[] { '|' });

            bool isPlayable = bool.Parse(split[1]);
            int levelSceneIndexComp = int.Parse(split[2]);

            if (shouldBeNextLevel)
            {
                if (isPlayable)
                {
                    levelSceneIndex = levelSceneIndexComp;
                }
                break;
            }

            if (currentReachedLevel == levelSceneIndexComp)
            {
                shouldBeNextLevel = true;
            }
        }

        if (levelSceneIndex == -1)
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    private void OnClick()
    {
        LevelManager.Instance.Menus.ShowLoadingImage();
        LevelManager.Instance.CurrentLevel.LevelNumber++;


        Application.LoadLevelAsync(levelSceneIndex);
        Time.timeScale = 1;
    }
}
