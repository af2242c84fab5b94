using System;
using UnityEngine;

/// <summary>
/// Singleton controller for managing the player's lives system 
/// </summary>
public class LivesController
{
    /// <summary>
    /// Eagerly created static instance, so every caller shares one lives count for the whole
    /// process.
    /// </summary>
    private static readonly LivesController instance = new LivesController();
    public static int maxLives = 5;
    /// <summary>
    /// A delegate responsible for communicating a life has been lost and then calling some public method. This delegate is only called within this objects methods so that objects can get notified on the fly when a life has been lost
    /// </summary>
    public delegate void LifeLostDelegate();
    /// <summary>
    /// Delegate notifier for when a life has been claimed.
    /// </summary>
    public delegate void LifeClaimedDelegate();
    /// <summary>
    /// RAW lives number
    /// </summary>
    private int lives = 5;
    /// <summary>
    /// Null until loaded from PlayerPrefs or set by a claim; the timer methods load it on first
    /// use.
    /// </summary>
    private DateTime? LastDateLifeClaimed;
    /// <summary>
    /// Seconds needed to earn one life: 300 seconds is 5 minutes per life.
    /// </summary>
    private int TotalTimeToClaimNewLife = 300;
    /// <summary>
    /// Raised event for when we lose a life.
    /// </summary>
    public event LifeLostDelegate OnLifeLost;
    public event LifeClaimedDelegate OnLifeClaimed;
    private LivesController() { }

    /// <summary>
    /// Accessor for the instance of this controller.
    /// </summary>
    public static LivesController Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Accessor for the number of lives currently owned.
    /// </summary>
    public int LivesNumber
    {
        get
        {
            return lives;
        }
    }

    /// <summary>
    /// Restores the saved count, then awards lives earned while the game was closed; the order
    /// matters because the award is capped against the restored count.
    /// </summary>
    public void LoadFromPersistance()
    {
        //Get number from persistance
        lives = GetSaveLivesCount();

        //Calculate number of life depending on time.
        CalculateAndAddLivesSinceLastGamePlay();
    }
    /// <summary>
    /// Collects a single life after the claiming time has passed.
    /// </summary>
    public string ClaimLife()
    {
        // Negative or zero means at least 300 seconds have passed since the last claim.
        int secondsLeft = getTimeLeftToClaimNewLife();
        if (secondsLeft <= 0)
        {
            // The claim time is written before the increment so the next countdown starts from now
            // even when the count is already at the cap.
            PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.ToBinary().ToString());
            IncrementLives(1);
            LastDateLifeClaimed = DateTime.Now;
            return "True";
        }
        else
        {
            // Any return value other than "True" is read as a failure message.
            return "Couldn't claim life because we have more time ";
        }


    }

    /// <summary>
    /// Capped path: IncrementLives refuses any amount that would push lives past maxLives.
    /// </summary>
    private void ClaimLives(int numberOfLivesToAdd)
    {
        // Zero or negative means no free slots or no time earned, and then the claim timestamp is
        // left unchanged.
        if (numberOfLivesToAdd <= 0)
            return;//do nothing we don't need or can't unlock more lives
        //Save the date time of when we loaded the game
        PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.ToBinary().ToString());

        //increment claimed lives
        IncrementLives(numberOfLivesToAdd);
        LastDateLifeClaimed = DateTime.Now;
    }

    /// <summary>
    /// Uncapped path used for invite rewards, so lives can go above maxLives.
    /// </summary>
    private void ClaimLivesNoLimit(int numberOfLivesToAdd)
    {
        //Save the date time of when we loaded the game
        PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.ToBinary().ToString());

        // No upper bound check here, unlike IncrementLives.
        lives = (lives + numberOfLivesToAdd);

        if (OnLifeClaimed != null)
            OnLifeClaimed();

        SaveLivesCount();

        LastDateLifeClaimed = DateTime.Now;
    }

    /// <summary>
    /// Determines if we can claim a new life by looking at how much time has been passed since last claim.
    /// </summary>
    /// <returns><c>true</c>, if claim life was caned, <c>false</c> otherwise.</returns>
    public bool CanClaimLife()
    {
        return getTimeLeftToClaimNewLife() <= 0;

    }

    /// <summary>
    /// Assigns a date that is represented in numerals and bytes, this is because player prefs can't save DateTime as they are primitive en in-mutable.
    /// It retrieves th date and converts back from .Net DateTime.FromBinary() after retrieving from Player Prefs
    /// </summary>
    public void SetDateInLong()
    {
        // The date is stored as the string form of DateTime.ToBinary, because PlayerPrefs holds
        // only strings, ints and floats.
        string DateString = PlayerPrefs.GetString(GameConstants.LAST_DATE_LIFE_CLAIMED);
        // On first run there is no stored date, so now is used and saved, and the countdown starts
        // at launch.
        if (string.IsNullOrEmpty(DateString))
        {
            DateString = DateTime.Now.ToBinary().ToString();
            PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.ToBinary().ToString());
            PlayerPrefs.Save();
        }

        // Convert.ToInt64 throws if the stored string is not a whole number.
        long possibleDateDataLong = Convert.ToInt64(DateString);
        LastDateLifeClaimed = DateTime.FromBinary(possibleDateDataLong);
    }

    public void IncrementLives(int value)
    {
        // All-or-nothing: when the sum would exceed maxLives nothing is added and no event fires,
        // though the count is still saved. For example, 4 lives plus 2 stays at 4.
        if (lives + value <= maxLives)
        {
            lives += value;
            if (OnLifeClaimed != null)
                OnLifeClaimed();
        }

        SaveLivesCount();

    }
    /// <summary>
    /// Used when we lose life, it decrements the lives count and notifies the listeners.
    /// </summary>
    public void LoseLife()
    {
        // Never drops below zero; with 0 lives no event fires.
        if (lives - 1 >= 0)
        {
            lives--;
            if (OnLifeLost != null)
                OnLifeLost();
        }

        SaveLivesCount();
    }

    public void SaveLivesCount()
    {
        PlayerPrefs.SetInt(GameConstants.LIVES_NUMBER, lives);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlocks Lives the user might have claimed while it wasn't running the game to assign 
    /// </summary>
    public void CalculateAndAddLivesSinceLastGamePlay()
    {
        //convert current and last claimedLife time into binary seconds and read the difference.
        var TotalSecondsFromLastLifeClaimed = GetTotalSecondsFromLastLifeClaimed();

        //Calculate how many lives does the user deserves
        int lifesToAdd = TotalSecondsFromLastLifeClaimed / TotalTimeToClaimNewLife;

        // For example, 1000 seconds away gives 1000 / 300 = 3 lives; with 4 lives held there is 1
        // free slot, so only 1 is added.
        int freeSlotsForLives = maxLives - lives;
        //use the claiming lives method to add the lives left over
        if (lifesToAdd > freeSlotsForLives)
        {
            //we cant have more than the maximum lives ever.
            ClaimLives(freeSlotsForLives);
        }
        else
        {
            ClaimLives(lifesToAdd);
        }

        SaveLivesCount();

    }

    /// <summary>
    /// Adds lives to user, enough to complete life bar to maximum amount called from HUD when player taps on add lives button
    /// </summary>
    public void AddLivesFull()
    {
        // At full lives this is 0, and ClaimLives then does nothing, so the timer is not reset.
        var filledLives = maxLives - lives;
        ClaimLives(filledLives);

        SaveLivesCount();
    }

    public void AddLivesFromFBInvites(int number)
    {
        ClaimLivesNoLimit(number);
    }

    public int GetTotalSecondsFromLastLifeClaimed()
    {

        if (!LastDateLifeClaimed.HasValue)
        {
            SetDateInLong();
        }
        DateTime currentDate = DateTime.Now;
        // DateTime.Now is local time, so a clock change can make this difference negative or very
        // large.
        TimeSpan difference = currentDate - LastDateLifeClaimed.Value;

        // The cast truncates fractional seconds and overflows int if the gap is longer than about
        // 68 years.
        return (int)difference.TotalSeconds;

    }

    private int getTimeLeftToClaimNewLife()
    {

        if (!LastDateLifeClaimed.HasValue)
        {
            SetDateInLong();
        }

        DateTime currentDate = DateTime.Now;
        TimeSpan difference = currentDate - LastDateLifeClaimed.Value;
        int totalSeconds = (int)difference.TotalSeconds;

        // For example, 120 seconds elapsed gives 300 - 120 = 180 left. A negative result means a
        // life is overdue.
        return TotalTimeToClaimNewLife - totalSeconds;
    }

    /// <summary>
    /// Called only right after the user claims a new life.
    /// We determine the time left in seconds and format it into a mm:ss string.
    /// </summary>
    public string GetTimeLeftToClaimNewLifeFormattedString()
    {
        int totalSeconds = getTimeLeftToClaimNewLife();
        if (totalSeconds > 0)
        {
            // Only minutes and seconds are shown, so any hours part is dropped from the display.
            TimeSpan t = TimeSpan.FromSeconds(totalSeconds);
            return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
        // The zero case has a trailing space that the countdown case lacks.
        return string.Format("{0:D2}:{1:D2} ", 0, 0);
    }

    public bool CanPlay()
    {
        return lives > 0;
    }

    public int GetSaveLivesCount()
    {
        // Returns 5 when no count has been saved, so a first run starts full.
        return PlayerPrefs.GetInt(GameConstants.LIVES_NUMBER, 5);
    }
}
