/*
 * On click, runs the base button behaviour and raises the loading panel's depth to 100 so it draws
 * above other panels. It then loads the scene at sceneIndex synchronously.
 */
using UnityEngine;

public class LoadSceneScript : ClickableWithSoundButton
{
    public int sceneIndex;
    public UIPanel loadingPanel;

    AsyncOperation loadingOperation;

    void Start()
    {
    }


    void Update()
    {

    }

    void OnClick()
    {
        base.OnClick();

        if (loadingPanel != null)
        {
            loadingPanel.depth = 100;
        }

        Application.LoadLevel(sceneIndex);

    }
}
