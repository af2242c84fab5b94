/*
 * Drives the in-level NGUI screens. It finds panels by name with GameObject.Find and caches their
 * transforms. It switches screens by hiding every cached panel and then activating the ones
 * needed, while the notification and energy panels are laid over whatever is shown. The
 * screen-showing methods call SearchMenus before switching, so panels missed earlier are picked up
 * later. Notifications run as a chain: a racer's colour badge and position medal are queued as
 * TransformScaleTweener objects, pop in, hold under a flag, shrink, and report to TweenFinished,
 * which asks NotificationManager for the next notification once nothing is queued or running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenusManager : MonoBehaviour
{
    /// <summary>
    /// Each cached panel transform stays null until SearchMenus finds an active object with the
    /// matching GameConstants name. A null field is skipped when menus are hidden or shown.
    /// </summary>
    [NonSerialized]
    Transform m_CashedPausedPanel;
    [NonSerialized]
    Transform m_CashedInGamePausePanel;
    [NonSerialized]
    Transform m_CashedLevelUpMenu;
    [NonSerialized]
    Transform m_CashedLevelFailedMenu;
    [NonSerialized]
    Transform m_CashedLevelPinchSettingsMenu;
    [NonSerialized]
    Transform m_CashedNotificationPanel;
    [NonSerialized]
    Transform m_CashedLoadingImage;
    [NonSerialized]
    float OriginalXTweenPosition;
    [NonSerialized]
    Transform m_CashedMedalsPanel;
    [NonSerialized]
    Transform m_CashedGameFinishedPanel;
    [NonSerialized]
    Transform m_CashedEnergyPanel;
    /// <summary>
    /// Items waiting to start their scale-up. AppllyShowTween fills it in name order, and
    /// PickNextAndTween and its delayed coroutines drain it.
    /// </summary>
    Queue<TransformScaleTweener> classesToTween = new Queue<TransformScaleTweener>();

    /// <summary>
    /// Colour badges for the racer named in a notification. They are stored as GameObjects and
    /// switched with NGUITools, not through DeactivateAllMenus.
    /// </summary>
    [NonSerialized]
    GameObject blueWinner;
    [NonSerialized]
    GameObject greenWinner;
    [NonSerialized]
    GameObject purppleWinner;
    [NonSerialized]
    GameObject orangeWinner;

    /// <summary>
    /// Medals for race positions 1 to 3.
    /// </summary>
    [NonSerialized]
    GameObject firstPositionMedal;
    [NonSerialized]
    GameObject secondPositionMedal;
    [NonSerialized]
    GameObject thirdPositionMedal;
    /// <summary>
    /// Child of the notification panel that holds the badges, the medals and the flag. It is set on
    /// each AppllyShowTween call and read by the flag helpers, so those rely on a notification
    /// having been shown first.
    /// </summary>
    Transform winnersPanel;

    /// <summary>
    /// Caching the notification panel is what attaches NotificationManager to this object, so the
    /// getter runs a search while the panel is not cached. If the panel is still not found, the
    /// result may be null.
    /// </summary>
    public NotificationManager Notifications
    {
        get
        {
            if (m_CashedNotificationPanel == null)
            {
                SearchMenus();
            }

            return gameObject.GetComponent<NotificationManager>();
        }
    }

    /// <summary>
    /// Goes through the Notifications getter, so it can trigger the panel search.
    /// </summary>
    public void SetNotificationClip(AudioClip clip)
    {
        Notifications.notificationAppearClip = clip;
    }

    /// <summary>
    /// Pauses only when LevelManager allows it. The clock is frozen, every panel is hidden and the
    /// pause panel is shown, and the return value tells the caller whether that happened. HideMenu
    /// does not set the time scale back.
    /// </summary>
    public bool ShowMenu()
    {
        if (LevelManager.Instance.CanPauseGame())
        {
            // While timeScale is 0, WaitForSeconds delays such as the notification timings do not
            // elapse, but WaitForEndOfFrame still completes.
            Time.timeScale = 0;
            SearchMenus();
            DeactivateAllMenus();
            ActivateMenu(m_CashedPausedPanel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills each cache field that is still null. GameObject.Find only returns active objects, so a
    /// panel must be active the first time it is looked up. Once cached, later hiding does not lose
    /// it, and failed lookups are retried on the next call.
    /// </summary>
    void SearchMenus()
    {
        if (m_CashedPausedPanel == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_PAUSED_MENU);
            if (found != null)
            {
                m_CashedPausedPanel = found.transform;
            }
        }

        if (m_CashedInGamePausePanel == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_PAUSE_MAINMENU_IN_GAME_PANEL);
            if (found != null)
            {
                m_CashedInGamePausePanel = found.transform;
            }
        }

        if (m_CashedLevelUpMenu == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_LEVELUP_MENU);
            if (found != null)
            {
                m_CashedLevelUpMenu = found.transform;
            }
        }

        if (m_CashedLevelFailedMenu == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_LOST_MENU);
            if (found != null)
            {
                m_CashedLevelFailedMenu = found.transform;
            }
        }

        if (m_CashedLevelPinchSettingsMenu == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_PINCH_SETTINGS_MENU);
            if (found != null)
            {
                m_CashedLevelPinchSettingsMenu = found.transform;
            }
        }

        if (m_CashedLoadingImage == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_LOADING_SPRITE);
            if (found != null)
            {
                m_CashedLoadingImage = found.transform;
            }
        }

        if (m_CashedNotificationPanel == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_INGAME_NOTIFICATION_PANEL);
            if (found != null)
            {
                m_CashedNotificationPanel = found.transform;
                // The NotificationManager is added at the moment the panel gets cached, and the
                // Notifications getter depends on it.
                gameObject.AddComponent<NotificationManager>();
            }
        }

        if (m_CashedMedalsPanel == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_IN_GAME_MEDALS_PANEL);
            if (found != null)
            {
                m_CashedMedalsPanel = found.transform;
            }
        }

        if (m_CashedEnergyPanel == null)
        {
            var found = GameObject.Find(GameConstants.LEVEL_IN_GAME_ENERGY_PANEL);
            if (found != null)
            {
                m_CashedEnergyPanel = found.transform;
            }
        }

        //finished
        if (m_CashedGameFinishedPanel == null)
        {
            var found = GameObject.Find(GameConstants.GAME_FINISHED_PANEL_LABEL);
            if (found != null)
            {
                m_CashedGameFinishedPanel = found.transform;
            }
        }

        // Find returns null for objects that are missing or inactive, and such objects are looked
        // up again on the next call.
        if (blueWinner == null)
        {
            blueWinner = GameObject.Find(GameConstants.WINNER_BLUE);
        }
        if (greenWinner == null)
        {
            greenWinner = GameObject.Find(GameConstants.WINNER_GREEN);
        }
        if (orangeWinner == null)
        {
            orangeWinner = GameObject.Find(GameConstants.WINNER_ORANGE);
        }
        if (purppleWinner == null)
        {
            purppleWinner = GameObject.Find(GameConstants.WINNER_PURPPLE);
        }

        if (firstPositionMedal == null)
        {
            firstPositionMedal = GameObject.Find(GameConstants.FIRST_POSITION_MEDAL);
        }
        if (secondPositionMedal == null)
        {
            secondPositionMedal = GameObject.Find(GameConstants.SECOND_POSITION_MEDAL);
        }
        if (thirdPositionMedal == null)
        {
            thirdPositionMedal = GameObject.Find(GameConstants.THIRD_POSITION_MEDAL);
        }
    }

    /// <summary>
    /// Returns to gameplay, leaving the in-game pause panel, the medals panel and the energy panel
    /// visible.
    /// </summary>
    public void HideMenu()
    {
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedInGamePausePanel);

        ActivateMenu(m_CashedMedalsPanel);
        ActivateMenu(m_CashedEnergyPanel);
    }

    /// <summary>
    /// A coroutine, so it has to be started with StartCoroutine. It waits for the end of the
    /// current frame before switching screens.
    /// </summary>
    public IEnumerator ShowLevelUpMenu(int totalLevelSugars)
    {
        yield return new WaitForEndOfFrame();
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedLevelUpMenu);

        // Looked up only after the level-up menu is activated, because Find and
        // GetComponentInChildren see only active objects.
        var winMedalsPanel = GameObject.Find("WinMedalsPanel");
        LevelUpUI controller = winMedalsPanel.GetComponent<LevelUpUI>();
        if (controller != null)
        {
            controller.StartHudTick();
        }

        // This counter gets the total passed in by the caller, while the visual counter below
        // takes the number of sugars in the current level.
        SugarsCountShowController sugarsCounter = m_CashedLevelUpMenu.GetComponentInChildren<SugarsCountShowController>();
        if (sugarsCounter != null)
        {
            sugarsCounter.TotalLevelSugars = totalLevelSugars;
            sugarsCounter.StartHudTick();
        }
        SugarVisualCounter visualCounter = m_CashedLevelUpMenu.GetComponentInChildren<SugarVisualCounter>();
        if (visualCounter != null)
        {
            visualCounter.setSugarCount(LevelManager.Instance.CurrentLevel.Sugars.Count);
        }
    }

    /// <summary>
    /// Same as HideMenu, except that the energy panel stays hidden.
    /// </summary>
    public void HideLevelUpMenu()
    {
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedInGamePausePanel);

        ActivateMenu(m_CashedMedalsPanel);
    }

    /// <summary>
    /// The status label is looked up after the lost menu becomes active. Its text is the string
    /// GameConstants builds for the current level's losing reason, and a missing label or UILabel
    /// is skipped.
    /// </summary>
    public IEnumerator ShowLevelLostMenu()
    {
        yield return new WaitForEndOfFrame();
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedLevelFailedMenu);

        var loosingStatusLabelGO = GameObject.Find("StatusLabel");
        if (loosingStatusLabelGO != null)
        {
            UILabel label = loosingStatusLabelGO.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = GameConstants.GetDeathReasonString(LevelManager.Instance.CurrentLevel.LosingReason);
            }
        }
    }

    public IEnumerator ShowGameFinishedDialog()
    {
        yield return new WaitForEndOfFrame();
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedGameFinishedPanel);
    }

    /// <summary>
    /// This method and ShowLoadingImage switch at once, with no end-of-frame wait like the
    /// coroutine versions.
    /// </summary>
    public void ShowLevelPinchSettingsMenu()
    {
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedLevelPinchSettingsMenu);
    }

    public void ShowLoadingImage()
    {
        SearchMenus();
        DeactivateAllMenus();
        ActivateMenu(m_CashedLoadingImage);
    }

    /// <summary>
    /// Overlays the notification panel without hiding other screens. It then builds the pop-in
    /// sequence for objectTransform: the transform's name picks the colour badge and its
    /// MoveableEntity position picks the medal.
    /// </summary>
    public void ShowNotificationPanel(GameConstants.NotificationReason reason, Transform objectTransform)
    {
        SearchMenus();
        ActivateMenu(m_CashedNotificationPanel);

        AppllyShowTween(reason, objectTransform);
    }

    /// <summary>
    /// Also an overlay: the energy panel is shown on top of whatever is visible.
    /// </summary>
    public void ShowEnergyPanel()
    {
        SearchMenus();
        ActivateMenu(m_CashedEnergyPanel);
    }

    /// <summary>
    /// Enables the badges for this racer, then queues every active child of the winners panel
    /// except the flag, in name order, hides the flag and starts the first tween. Items left in
    /// classesToTween from an earlier call stay ahead of these. Example: a racer whose name
    /// contains Pink, in second place, enables the purple badge and the second medal, so two items
    /// are queued.
    /// </summary>
    private void AppllyShowTween(GameConstants.NotificationReason reason, Transform objectTransformItem)
    {
        OriginalXTweenPosition = m_CashedNotificationPanel.position.x;
        // Badges from the previous notification are hidden first, so only this racer's items are
        // active when the children are collected.
        HideAllRacersWinningNotifications();
        if (OriginalXTweenPosition == 0)
        {
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_CashedNotificationPanel);
            OriginalXTweenPosition = bounds.center.x;
        }
        winnersPanel = m_CashedNotificationPanel.FindChild(GameConstants.WINNERS_PANEL);
        ShowRacerWinningNotifications(objectTransformItem.gameObject, objectTransformItem.name);

        // toSortChildren is a scratch list reused on each call, so it is cleared first.
        toSortChildren.Clear();
        for (int i = 0; i < winnersPanel.childCount; i++)
        {
            // Inactive children and the flag panel are left out, because the flag is moved and
            // toggled separately.
            if (winnersPanel.GetChild(i).name != GameConstants.FLAG_PANEL &&
                winnersPanel.GetChild(i).gameObject.activeSelf)
            {
                toSortChildren.Add(winnersPanel.GetChild(i));
            }
        }

        // Sorting by name sets the order in which the items pop in, whatever their order in the
        // hierarchy.
        toSortChildren.Sort(new TransformNameComparator());

        for (int i = 0; i < toSortChildren.Count; i++)
        {
            // Each tweener reports back through OnTweenFinishedEvent once its scale-down ends.
            TransformScaleTweener clazz = new TransformScaleTweener(toSortChildren[i], this);
            clazz.OnTweenFinishedEvent += TweenFinished;
            classesToTween.Enqueue(clazz);
        }

        // The flag stays hidden while items grow, and it is shown when an item reaches full size.
        if(toSortChildren.Count > 0)
        {
            ShowHideFlag(false);
        }

        PickNextAndTween();
    }

    /// <summary>
    /// Places every child named as the flag panel 70 units left of and 160 units above the item's
    /// local position, keeping z. Example: an item at (100, -20) puts the flag at (30, 140). Only
    /// items started by the delayed coroutine move the flag, so the first item uses wherever the
    /// flag already sits.
    /// </summary>
    private void RepositionFlag(Transform itemToPositionTo)
    {
        for (int i = 0; i < winnersPanel.childCount; i++)
        {
            if (winnersPanel.GetChild(i).name == GameConstants.FLAG_PANEL)
            {
                winnersPanel.GetChild(i).localPosition =
                    new Vector3(itemToPositionTo.localPosition.x - 70f, itemToPositionTo.localPosition.y + 160, itemToPositionTo.localPosition.z);
            }
        }
    }
    
    /// <summary>
    /// Starts the first queued item at once and schedules up to two more. The same queue check runs
    /// twice while no coroutine has dequeued yet, so with at least one item left both a 0.1 s and a
    /// 0.15 s coroutine start. Example: three items start at 0, 0.1 and 0.15 s. With two items, the
    /// 0.15 s coroutine finds the queue empty and does nothing.
    /// </summary>
    private void PickNextAndTween()
    {
        // Nothing to show for this notification: go on to the next one.
        if (classesToTween.Count == 0)
        {
            // The boolean result is ignored here, unlike in TweenFinished.
            Notifications.GetAndDisplayNextNotification();
            return;
        }
        TransformScaleTweener item = classesToTween.Dequeue();
        item.StartScaleUpTween();

        // Counts items between the start of their scale-up and the end of their scale-down, and
        // TweenFinished decrements it.
        itemsExecutingCount++;
        if (classesToTween.Count > 0)
        {
            StartCoroutine(WaitAndPickNextAndTween(0.1f));
        }

        if (classesToTween.Count > 0)
        {
            StartCoroutine(WaitAndPickNextAndTween(0.15f));
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so this delay does not run out while the game is paused.
    /// The queue is checked again because the other delayed coroutine may have emptied it.
    /// </summary>
    private IEnumerator WaitAndPickNextAndTween(float time)
    {
        yield return new WaitForSeconds(time);
        if(classesToTween.Count > 0)
        {
            itemsExecutingCount++;

            TransformScaleTweener item = classesToTween.Dequeue();
            RepositionFlag(item.transform);
            item.StartScaleUpTween();
        }
    }

    /// <summary>
    /// Static, so the count is shared by every MenusManager instance and outlives scene loads until
    /// ResetMenus sets it back to 0.
    /// </summary>
    static int itemsExecutingCount = 0;

    /// <summary>
    /// Runs when an item has shrunk back. Only when nothing is queued or running does it ask
    /// NotificationManager for the next notification. If that returns false, the flag and every
    /// badge and medal are hidden, which ends the sequence.
    /// </summary>
    private void TweenFinished(TransformScaleTweener clazz)
    {
        itemsExecutingCount--;

        if (classesToTween.Count == 0 && itemsExecutingCount == 0)
        {
            if (!Notifications.GetAndDisplayNextNotification())
            {
                ShowHideFlag(false);
                HideAllRacersWinningNotifications();
            }
        }
    }

    /// <summary>
    /// Both branches look up the flag child of winnersPanel by name on each call, so
    /// AppllyShowTween must already have set winnersPanel.
    /// </summary>
    private void ShowHideFlag(bool show)
    {
        if (show)
        {
            Transform flagPanel = winnersPanel.FindChild(GameConstants.FLAG_PANEL);
            flagPanel.gameObject.SetActive(true);
        }
        else
        {
            Transform flagPanel = winnersPanel.FindChild(GameConstants.FLAG_PANEL);
            flagPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every cached panel, including the notification, medals and energy overlays. Badges and
    /// medals inside the winners panel are left as they are; HideAllRacersWinningNotifications
    /// resets those.
    /// </summary>
    private void DeactivateAllMenus()
    {
        if (m_CashedPausedPanel != null)
        {
            NGUITools.SetActive(m_CashedPausedPanel.gameObject, false);
        }
        if (m_CashedInGamePausePanel != null)
        {
            NGUITools.SetActive(m_CashedInGamePausePanel.gameObject, false);
        }
        if (m_CashedLevelUpMenu != null)
        {
            NGUITools.SetActive(m_CashedLevelUpMenu.gameObject, false);
        }
        if (m_CashedLevelFailedMenu != null)
        {
            NGUITools.SetActive(m_CashedLevelFailedMenu.gameObject, false);
        }
        if (m_CashedLevelPinchSettingsMenu != null)
        {
            NGUITools.SetActive(m_CashedLevelPinchSettingsMenu.gameObject, false);
        }
        if (m_CashedLoadingImage != null)
        {
            NGUITools.SetActive(m_CashedLoadingImage.gameObject, false);
        }
        if (m_CashedNotificationPanel != null)
        {
            NGUITools.SetActive(m_CashedNotificationPanel.gameObject, false);
        }
        if (m_CashedMedalsPanel != null)
        {
            NGUITools.SetActive(m_CashedMedalsPanel.gameObject, false);
        }
        if (m_CashedEnergyPanel != null)
        {
            NGUITools.SetActive(m_CashedEnergyPanel.gameObject, false);
        }
        if (m_CashedGameFinishedPanel != null)
        {
            NGUITools.SetActive(m_CashedGameFinishedPanel.gameObject, false);
        }
    }

    private void HideAllRacersWinningNotifications()
    {
        if (blueWinner != null)
        {
            NGUITools.SetActive(blueWinner, false);
        }

        if (greenWinner != null)
        {
            NGUITools.SetActive(greenWinner, false);
        }

        if (orangeWinner != null)
        {
            NGUITools.SetActive(orangeWinner, false);
        }

        if (purppleWinner != null)
        {
            NGUITools.SetActive(purppleWinner, false);
        }

        if (firstPositionMedal != null)
        {
            NGUITools.SetActive(firstPositionMedal, false);
        }

        if (secondPositionMedal != null)
        {
            NGUITools.SetActive(secondPositionMedal, false);
        }

        if (thirdPositionMedal != null)
        {
            NGUITools.SetActive(thirdPositionMedal, false);
        }
    }

    /// <summary>
    /// Picks the colour badge with case-sensitive substring tests on the racer's name, in the order
    /// Green, Blue, Orange, then Purpple or Pink. A name that matches none of these falls back to
    /// the green badge. The parameter named gameObject hides this component's own gameObject inside
    /// the method.
    /// </summary>
    private void ShowRacerWinningNotifications(GameObject gameObject, String spermName)
    {
        if (spermName.Contains("Green"))
        {
            // A badge is switched on only if it is inactive, and it starts at 0.01 scale on x and
            // y so the scale-up tween grows it from almost nothing.
            if (greenWinner != null && !greenWinner.activeSelf)
            {
                NGUITools.SetActive(greenWinner, true);
                greenWinner.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
        else if (spermName.Contains("Blue"))
        {
            if (blueWinner != null && !blueWinner.activeSelf)
            {
                NGUITools.SetActive(blueWinner, true);
                blueWinner.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
        else if (spermName.Contains("Orange"))
        {
            if (orangeWinner != null && !orangeWinner.activeSelf)
            {
                NGUITools.SetActive(orangeWinner, true);
                orangeWinner.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
        else if (spermName.Contains("Purpple") || spermName.Contains("Pink"))
        {
            if (purppleWinner != null && !purppleWinner.activeSelf)
            {
                NGUITools.SetActive(purppleWinner, true);
                purppleWinner.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }
        else
        {
            if (greenWinner != null && !greenWinner.activeSelf)
            {
                NGUITools.SetActive(greenWinner, true);
                greenWinner.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            }
        }

        // The medal comes from racePosition, where 1, 2 and 3 map to the three medals. Any other
        // value, or a missing MoveableEntity, shows no medal.
        MoveableEntity entity = gameObject.GetComponent<MoveableEntity>();
        if (entity != null)
        {
            int position = entity.racePosition;
            switch (position)
            {
                case 1:
                    if (firstPositionMedal != null && !firstPositionMedal.activeSelf)
                    {
                        NGUITools.SetActive(firstPositionMedal, true);
                        firstPositionMedal.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                    }
                    break;

                case 2:
                    if (secondPositionMedal != null && !secondPositionMedal.activeSelf)
                    {
                        NGUITools.SetActive(secondPositionMedal, true);
                        secondPositionMedal.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                    }
                    break;

                case 3:
                    if (thirdPositionMedal != null && !thirdPositionMedal.activeSelf)
                    {
                        NGUITools.SetActive(thirdPositionMedal, true);
                        thirdPositionMedal.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing for a null transform, so showing a panel that was never found is harmless.
    /// </summary>
    private void ActivateMenu(Transform menu)
    {
        if (menu != null)
        {
            NGUITools.SetActive(menu.gameObject, true);
        }
    }

    /// <summary>
    /// Zeroes the shared running count and resets NotificationManager. Going through Notifications
    /// can trigger a panel search, and nothing is reset when no NotificationManager is found.
    /// </summary>
    public void ResetMenus()
    {
        if (Notifications != null)
        {
            
            itemsExecutingCount = 0;
            Notifications.ResetNotificationsManager();
        }
    }

    List<Transform> toSortChildren = new List<Transform>();
    /// <summary>
    /// Orders by name with String.Compare, which is culture-sensitive. Treating a null as equal
    /// keeps the sort from dereferencing it.
    /// </summary>
    private class TransformNameComparator : Comparer<Transform>
    {
        public override Int32 Compare(Transform a, Transform b)
        {
            if(a == null || b == null)
            {
                return 0;
            }
            return String.Compare(a.name, b.name);
        }
    }

    /// <summary>
    /// Wraps one item's pop sequence. It scales up over 0.6 s with a bounce, hands back to
    /// MenusManager for a one-second hold, then scales down over 0.2 s and raises
    /// OnTweenFinishedEvent.
    /// </summary>
    public class TransformScaleTweener
    {
        TweenScale tweener;
        public Transform transform;
        MenusManager parentClass;
        public TransformScaleTweener(Transform transform, MenusManager parentClass)
        {
            this.parentClass = parentClass;
            this.transform = transform;
        }

        public delegate void TweenFinishedDelegate(TransformScaleTweener tweenClazz);
        public event TweenFinishedDelegate OnTweenFinishedEvent;

        public void StartScaleUpTween()
        {
            // A missing or destroyed transform returns without starting a tween, so no finish
            // event follows.
            if (transform == null)
            {
                return;
            }

            tweener = TweenScale.Begin(transform.gameObject, 0.6f, new Vector3(1, 1, 1));
            // Declared before it is assigned so the lambda can remove itself from onFinished.
            // Removing it stops it firing again if the tween on that object is started once more.
            EventDelegate ScaleItemDelegate = null;
            ScaleItemDelegate = new EventDelegate(() =>
            {
                tweener.onFinished.Remove(ScaleItemDelegate);
                parentClass.InvokeInternalClassWait(this);
            });

            tweener.onFinished.Add(ScaleItemDelegate);
            tweener.style = UITweener.Style.Once;
            tweener.method = UITweener.Method.BounceIn;
        }

        public void StartScaleDownTween()
        {
            // Shrinks x and y back to the near-zero start scale, so the item looks hidden while it
            // stays active.
            tweener = TweenScale.Begin(transform.gameObject, 0.2f, new Vector3(0.01f, 0.01f, 0.1f));

            EventDelegate ScaleItemDelegate = null;
            ScaleItemDelegate = new EventDelegate(() =>
            {
                tweener.onFinished.Remove(ScaleItemDelegate);
                // Only the scale-down raises the event, so TweenFinished hears about each item
                // once, after its whole sequence.
                if (OnTweenFinishedEvent != null)
                {
                    OnTweenFinishedEvent(this);
                }
            }
            );

            tweener.onFinished.Add(ScaleItemDelegate);
            tweener.style = UITweener.Style.Once;
            tweener.method = UITweener.Method.Linear;
        }

        public override String ToString()
        {
            return "Transform name: " + transform.name + " finished scaling ";
        }
    }

    /// <summary>
    /// Public because the nested tweener calls it when a scale-up ends. The flag is shown while the
    /// item sits at full size.
    /// </summary>
    public void InvokeInternalClassWait(TransformScaleTweener clazzToCallMethodOn)
    {
        ShowHideFlag(true);
        StartCoroutine(WaitForScaleDownTween(clazzToCallMethodOn));
    }

    /// <summary>
    /// Holds for one second of scaled time, then hides the flag and starts the scale-down.
    /// </summary>
    private IEnumerator WaitForScaleDownTween(TransformScaleTweener clazzToCallMethodOn)
    {
        yield return new WaitForSeconds(1f);

        ShowHideFlag(false);
        clazzToCallMethodOn.StartScaleDownTween();
    }
}
