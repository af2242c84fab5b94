using UnityEngine;

/// <summary>
/// Level select behavior script
/// 
/// Most prominent usages:
/// * Button usage in levelselect scene and campaign selectors
/// </summary>
[RequireComponent(typeof(UIButton))]
[ExecuteInEditMode]
public class LevelSelectBtn : ClickableWithSoundButton {
    private int _levelNumber;
    /// <summary>
    /// Once loaded, a reference to the scene will be delivered
    /// to the class function LevelManager::LoadScene
    /// Based on scenes in build settings
    /// </summary>
    public int levelSceneIndex;

    private bool startedLoading = false;
    private AsyncOperation loadingOperation;
    public UIWidget loading;
    public UIWidget InternalSlider;
    public UISlider Slider;

    private UIButton btn;
    private UILabel lbl;

    /// <summary>
    /// Change the number of this button, which
    /// will follow standards for a number-oriented level
    /// i.e. "Level20"
    /// Starts at one
    /// </summary>
    public int levelNumber
    {
        get { return this._levelNumber; }
        set
        {
            this._levelNumber = value;
            // Pads to two digits so object names sort in level order in the hierarchy, e.g. 7
            // gives "Level07" and 20 gives "Level20".
            gameObject.name = "Level" + value.ToString("00");
            // The label shows the plain number, e.g. 7 rather than "07".
            lbl.text = value.ToString();
            lbl.MarkAsChanged();
        }
    }


    /// <summary>
    /// Change the state of which this button is in
    /// the {@see LvlBtnStates} for more information
    /// </summary>
    public LvlBtnStates State
    {
        get { return this._state; }
        set
        {
            this._state = value;
            // Disabled states only swap the disabled sprite and hide the number; enabled states
            // set normal and hover to the same sprite, so hovering shows no change.
            switch (value)
            {
                case LvlBtnStates.CSoon:
                    this.btn.disabledSprite = cSoon;
                    this.btn.isEnabled = false;
                    NGUITools.SetActive(this.lbl.gameObject, false);
                    break;
                case LvlBtnStates.Locked:
                    this.btn.disabledSprite = locked;
                    this.btn.isEnabled = false;
                    NGUITools.SetActive(this.lbl.gameObject, false);
                    break;
                case LvlBtnStates.NoStars:
                    this.btn.normalSprite = this.btn.hoverSprite = zeroStarNormal;
                    this.btn.pressedSprite = zeroStarPressed;
                    this.btn.isEnabled = true;
                    NGUITools.SetActive(this.lbl.gameObject, true);
                    break;
                case LvlBtnStates.OneStar:
                    this.btn.normalSprite = this.btn.hoverSprite = oneStarNormal;
                    this.btn.pressedSprite = oneStarPressed;
                    this.btn.isEnabled = true;
                    NGUITools.SetActive(this.lbl.gameObject, true);
                    break;
                case LvlBtnStates.TwoStars:
                    this.btn.normalSprite = this.btn.hoverSprite = twoStarNormal;
                    this.btn.pressedSprite = twoStarPressed;
                    this.btn.isEnabled = true;
                    NGUITools.SetActive(this.lbl.gameObject, true);
                    break;
                case LvlBtnStates.ThreeStars:
                    this.btn.normalSprite = this.btn.hoverSprite = threeStarNormal;
                    this.btn.pressedSprite = threeStarPressed;
                    this.btn.isEnabled = true;
                    NGUITools.SetActive(this.lbl.gameObject, true);
                    break;
            }
        }
    }

    private LvlBtnStates _state;

    public UIAtlas atlas;
    public string locked;
    public string cSoon;
    public string zeroStarNormal;
    public string zeroStarPressed;
    public string oneStarNormal;
    public string oneStarPressed;
    public string twoStarNormal;
    public string twoStarPressed;
    public string threeStarNormal;
    public string threeStarPressed;

    /// <summary>
    /// Click event delegate
    /// </summary>
    private void OnClick()
    {
        base.OnClick();
        Debug.Log("Loading the scene sdf asdf asdf;lsdkfj al;sdkfj as;ldf js;dlfk jdls;fk jas;dlkf jas;dfj sad00000000000000000");
        if (GameConstants.IsUnityPro())
        {
            // A null operation leaves startedLoading false, so Update never reads progress from a
            // missing operation.
            loadingOperation = LevelManager.Instance.LoadSceneAsync(getLevelIndex());
            if (loadingOperation != null)
            {
                if (loading != null)
                {
                    NGUITools.SetActive(loading.gameObject, true);
                    // With no slider assigned in the inspector, it is looked up by the child name
                    // "InternalSlider" under the loading widget and cached for later clicks.
                    if (InternalSlider == null)
                    {
                        var loadingSlider = loading.transform.FindChild("InternalSlider");
                        if (loadingSlider != null)
                        {
                            NGUITools.SetActive(loadingSlider.gameObject, true);
                            InternalSlider = loadingSlider.gameObject.GetComponent<UIWidget>();
                            // Depth 101 keeps the slider drawn above the loading backdrop, which
                            // gets depth 100.
                            InternalSlider.depth = 101;
                            Slider = loadingSlider.gameObject.GetComponent<UISlider>();
                        }
                    }
                    loading.depth = 100;
                }
                // Set last, only once an operation exists, because Update dereferences
                // loadingOperation whenever this flag is true.
                startedLoading = true;
            }
        }
        else
        {
            Debug.Log("OK Another loading for this item ------------------------------------------ ");
            // Without background loading the scene loads synchronously, so no progress bar is
            // shown.
            LevelManager.Instance.LoadScene (getLevelIndex ());
        }
    }

    void Update()
    {
        if (startedLoading)
        {
            // The flag is never cleared, so the bar keeps tracking the operation until this object
            // is destroyed with the old scene.
            float progress = loadingOperation.progress;
            if (Slider != null)
            {
                Slider.value = progress;
            }
        }
    }
        
    /// <summary>
    /// Overridable behavior for getting the level number
    /// Based on the current instance of the LevelManager
    /// </summary>
    /// <returns>The index mapping from the LevelManager</returns>
    protected virtual int getLevelIndex()
    {
        // Subclasses can override this to map the button to a different scene index.
        return levelSceneIndex;
    }

    void Awake()
    {
        // Runs before any Start code elsewhere, so btn and lbl are ready when a spawner sets
        // levelNumber or State right after instantiating.
        FindAtlas();
    }

    /// <summary>
    /// Find and set the atlas to the atlas object
    /// </summary>
    public void FindAtlas()
    {
        var spriteSheet = this.gameObject.GetComponent<UISprite>();
        this.atlas = spriteSheet.atlas;
        this.btn = this.gameObject.GetComponent<UIButton>();
        // Assumes the label is the first child of the button; the levelNumber and State setters
        // use lbl without a null check, so this must run before either is set.
        this.lbl = this.btn.transform.GetChild(0).GetComponent<UILabel>();
    }

}
