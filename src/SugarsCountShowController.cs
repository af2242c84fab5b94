/*
 * Plays the end-of-level tally. StartHudTick reads the level's sugar count and rank and resets the
 * stars manager. The next Update starts a coroutine once. That coroutine counts the sugars down
 * while showing stars at a fixed interval, then sets the label to the rank title.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Counts sugar at tail and Award sperma animated stars
/// </summary>
[RequireComponent(typeof(UILabel))]
public class SugarsCountShowController : MonoBehaviour {

    private int sugarsCount = 100;
    private int hudSugarsCount = 0;

    public float countSpeed = 0.03f;
    public int starsShowSpeed = 15;
    private bool effectStarted = false;

    public AudioClip tickSound;

    public string[] statusTitles;

    //stars
    private int totalLevelSugars , sugarsPerStar;
    private StartsManager manager;
    private int titleIndex;
    private int starsTotalNumber;
    private int starsShowDelay;

    private GameObject starsContainer;

    public int TotalLevelSugars
    {
        set
        {
            totalLevelSugars = value;
            // Uses integer division, so 10 sugars give 3 per star.
            sugarsPerStar = value / 3;
        }
    }
	// Use this for initialization
	void Awake () {
        starsContainer = GameObject.Find("StartsContainer");
	}
    void Start()
    {
        
    }
	// Update is called once per frame
	void Update () {
        if (effectStarted)
        {
            // Clearing the flag means the coroutine starts only once for each StartHudTick call.
            StartCoroutine(TickSugarsAtHud());
            effectStarted = false;
        }
	}
    public void StartHudTick()
    {
        sugarsCount = LevelManager.Instance.CurrentLevel.Sugars.Count;
        effectStarted = true;
        // The tally coroutine reads this manager on every tick, so the stars container must carry
        // a StartsManager.
        manager = starsContainer.GetComponent<StartsManager>();
        if (manager != null)
        {
            manager.Automatic = false;
            manager.StartsNumber = 3;
            manager.DeactivateKids();
            manager.ResetSequence();
        }
        this.titleIndex = LevelManager.Instance.CurrentLevel.PlayerRank - 1;
        // Rank 1 gives title index 0 and 3 stars; rank 3 gives index 2 and 1 star.
        this.starsTotalNumber = 3 - this.titleIndex;
        this.starsShowDelay = 0;
    }
    private IEnumerator TickSugarsAtHud()
    {
        // Loops until the count passes −1 and every earned star is shown, so a count of N takes at
        // least N+1 ticks of countSpeed seconds.
        while (sugarsCount > -1 || starsTotalNumber > manager.CurrentStarsNumber)
        {
            if (sugarsCount > -1)
            {
                sugarsCount--;
                hudSugarsCount++;
            }
            if (starsTotalNumber > manager.CurrentStarsNumber)
            {
                starsShowDelay++;
                // With starsShowSpeed at 15, stars appear on ticks 1, 16 and 31, which is 0.45 s
                // apart at the default countSpeed.
                if (starsShowDelay % starsShowSpeed == 1)
                {
                    manager.ShowNextStarManually();
                }
                
            }
           
            yield return new WaitForSeconds(countSpeed);
        }
        // Ranks outside 1 to 3 leave the label text unchanged.
        switch (LevelManager.Instance.CurrentLevel.PlayerRank)
        {
            
            case 3:
                this.GetComponent<UILabel>().text = statusTitles[2];//"Captain";
                break;
            case 2:
                this.GetComponent<UILabel>().text = statusTitles[1];//"Lieftenant";
                break;
            case 1:
                this.GetComponent<UILabel>().text = statusTitles[0];//"Co-Pilot";
                break;
        }
    }
}
