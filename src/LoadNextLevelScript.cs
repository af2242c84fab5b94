/*
 * Hides itself when the current scene is the last in the build, since no next index exists;
 * otherwise a click loads the following scene through LevelManager.
 */
using UnityEngine;

public class LoadNextLevelScript : MonoBehaviour
{
    private void Awake()
    {
        if(Application.loadedLevel == Application.levelCount -1)
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    private void OnClick()
    {
        LevelManager.Instance.LoadScene(Application.loadedLevel + 1);
    }
}
