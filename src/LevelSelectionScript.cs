/*
 * Builds the level selection grid by reading this package's config lines and spawning one button
 * prefab per line. Each button's state comes from the line's fields and from the saved level data,
 * and UIGrid then lays the buttons out. Lock state carries through the loop:
 * previousLevelCompleted holds the finished flag of the level before. A level gated in its config
 * therefore stays locked until that predecessor has been finished.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject buttonPrefab;
    public int package;

    public UIWidget loading;
    // Use this for initialization
    private void Start()
    {

        NGUITools.SetActive(loading.gameObject, false);
        // Each line is split on '|': field 1 is the playable flag and field 2 the scene index.
        // Field 3, read only for playable levels, says whether the level is gated on its
        // predecessor.
        string[] lines = FileReader.GetLines("LevelsConfigs", "Package_" + package);
        // Starts true so the first level can never be locked by the gating rule.
        bool previousLevelCompleted = true;

        // i starts at 1 so levelNumber is 1-based, while lines are indexed at i - 1.
        for (int i = 1; i <= lines.Length; i++)
        {
            GameObject go = NGUITools.AddChild(this.gameObject, buttonPrefab);
            LevelSelectBtn btnScript = go.GetComponent<LevelSelectBtn>();
            btnScript.loading = loading;
            btnScript.levelNumber = i;

            string[] split = lines[i - 1].Split(new char[] { '|' });

            bool isPlayable = bool.Parse(split[1]);
            btnScript.levelSceneIndex = int.Parse(split[2]);


            LevelMetaData levelData = LevelManager.Instance.GetLevelInformation(btnScript.levelSceneIndex);


            if (!isPlayable)
            {
                btnScript.State = LvlBtnStates.CSoon;
            }
            else
            {
                bool previousLevelHidden = bool.Parse(split[3]);

                // Example: level 2 is flagged as gated and level 1's data shows it unfinished, so
                // level 2 gets Locked.
                if (previousLevelHidden && !previousLevelCompleted)
                {
                    btnScript.State = LvlBtnStates.Locked;
                }
                else
                {
                    int levelStars = 0; //no stars
                    if (levelData != null)
                    {
                        levelStars = levelData.numberOfStars;
                    }

                    // Any count outside 1 to 3, including the 0 used when no data exists, shows
                    // NoStars.
                    switch (levelStars)
                    {
                        case 1:
                            btnScript.State = LvlBtnStates.OneStar;
                            break;
                        case 2:
                            btnScript.State = LvlBtnStates.TwoStars;
                            break;
                        case 3:
                            btnScript.State = LvlBtnStates.ThreeStars;
                            break;
                        default:
                            btnScript.State = LvlBtnStates.NoStars;
                            break;
                    }
                }
            }

            // A level with no saved data has not been finished.
            previousLevelCompleted = levelData != null && levelData.levelPlayedAndFinished;

        }

        // Reposition runs after all children are added so the grid lays out every button.
        this.gameObject.GetComponent<UIGrid>().Reposition();

    }


}
