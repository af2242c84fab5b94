using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so Instance is null until a RaceManager object has woken up in the scene.
    /// </summary>
    private static RaceManager instance;
    private int numberOfRacers = 0;
    private int playerRacePosition = 0;
    private int contenderCurrentNumber = 0;
    private UILabel raceNumberLabelLabel;
    //events
    public event RaceFinishedDelegate OnRaceFinishedEvent;
    public event SpermFinishedRaceDelegate OnSpermFinishedRaceEvent;
    public event SpermRankPositionDelegate OnSpermRankPositionChangedEvent;


    /// <summary>
    /// The bool argument is true when the player lost.
    /// </summary>
    public delegate void RaceFinishedDelegate(bool playerLost);
    public delegate void SpermFinishedRaceDelegate(Transform racerTransform);
    public delegate void SpermRankPositionDelegate(int rank);

    //variables
    List<Transform> RacersTransforms = new List<Transform>();
    List<Transform> WinnerTransforms = new List<Transform>();
    DistanceComparator distanceComparator = new DistanceComparator();

    private RaceManager()
    {

    }

    static RaceManager()
    {
    }

    public static RaceManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Registers the player at startup; if no tagged player exists yet, nothing is registered.
    /// </summary>
    private void Awake()
    {
        instance = this;

        RegisterRacer(PlayerManager.Instance.GetPlayer());

        GameObject raceNumberLabel = GameObject.Find("RaceNumberLabel");

        contenderCurrentNumber = 0;

    }

    /// <summary>
    /// Every call advances the finish counter, even a repeat call for the same racer, so a
    /// duplicate call makes the following finishers' positions one higher.
    /// </summary>
    public int ClaimWinPosition(Transform transform)
    {
        contenderCurrentNumber++;

        if (!WinnerTransforms.Contains(transform))
        {
            //It's a single instance of player, we trigger a notification after finishing race
            WinnerTransforms.Add(transform);

            //trigger notification for Logic that depends on this class and wants to know that a racer has finished
            if (OnSpermFinishedRaceEvent != null)
            {
                OnSpermFinishedRaceEvent(transform);
            }
        }

        if (transform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
        {
            //Store the player race rank using its raceCurrentNumber
            LevelManager.Instance.CurrentLevel.PlayerRank = contenderCurrentNumber;

            //We use the current number instead of won and use three position instead of only 1
            bool won = contenderCurrentNumber <= 3;
            // On a win the reason is EndedRace; any other finish was too slow.
            LevelManager.Instance.CurrentLevel.LosingReason = (won) ? Level.LosingReasonEnum.EndedRace : Level.LosingReasonEnum.Slow;


            //We should not return, but update the value of the player on the other exits.
            if (OnRaceFinishedEvent != null)
            {
                OnRaceFinishedEvent(won);
            }
        }

        return contenderCurrentNumber;
    }
    /// <summary>
    /// Records the reason every time, but only Slow ends the race for listeners.
    /// </summary>
    public void PlayerLost(Level.LosingReasonEnum reason)
    {


        LevelManager.Instance.CurrentLevel.LosingReason = reason;

        //Dirty solution
        //We only trigger the race finished when a player LOSES definitively.
        if (reason == Level.LosingReasonEnum.Slow)
        {
            if (OnRaceFinishedEvent != null)
            {
                OnRaceFinishedEvent(false);
            }
        }

    }

    public List<Transform> GetRaceWinners()
    {
        return WinnerTransforms;
    }

    public bool IsPlayerAWinner()
    {


        for (int i = 0; i < WinnerTransforms.Count; i++)
        {

            if (WinnerTransforms[i].CompareTag(GameConstants.PLAYER_OBJ_TAG))
            {
                return true;
            }
        }

        return false;

    }

    public void RegisterRacer(Transform transform)
    {

        if (transform != null && !RacersTransforms.Contains(transform))
        {
            RacersTransforms.Add(transform);

        }
    }

    public void DeRegisterRacer(Transform transform)
    {
        if (RacersTransforms.Contains(transform))
        {
            RacersTransforms.Remove(transform);

        }
    }
    public int RacersCount
    {
        get { return RacersTransforms.Count; }
    }


    //Get the actual race position
    public int PlayerCurrentPosition
    {
        get { return playerRacePosition; }
    }

    void Start()
    {
    }

    private int newPlayerPosition = 0;

    void Update()
    {

        if (PlayerManager.Instance.GetPlayer() == null)
        {
            return;
        }
        // The list is re-sorted every frame by ascending x, so the racer furthest ahead is last.
        RacersTransforms.Sort(distanceComparator);

        newPlayerPosition = getPlayerNumberInRace();

        if (playerRacePosition != newPlayerPosition)
        {
            playerRacePosition = newPlayerPosition;
            if (OnSpermRankPositionChangedEvent != null)
            {
                OnSpermRankPositionChangedEvent(newPlayerPosition);
            }
        }

    }

    /// <summary>
    /// Counts from the end of the list, so the leader gets 1. Returns 0 if the player is not
    /// registered.
    /// </summary>
    private int getPlayerNumberInRace()
    {
        int racePosition = 1;
        //We start from the last item as the race is done backwards
        //it doesn't really take into account number of skipped players
        for (int i = RacersTransforms.Count - 1; i >= 0; i--)
        {
            Transform racerTransform = RacersTransforms[i];

            if (racerTransform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
            {
                return racePosition;
            }

            racePosition++;
        }
        return 0;
    }

    private int getNPCNumberInRace(Transform transform)
    {
        int racePosition = 1;
        //We start from the last item as the race is done backwards
        //it doesn't really take into account number of skipped players
        for (int i = RacersTransforms.Count - 1; i >= 0; i--)
        {
            Transform racerTransform = RacersTransforms[i];

            if (racerTransform == transform)
            {
                return racePosition;
            }

            racePosition++;
        }
        return 0;
    }

    private class DistanceComparator : Comparer<Transform>
    {
        private MoveableEntity scriptOne;
        private MoveableEntity scriptTwo;

        public DistanceComparator()
        {
        }

        /// <summary>
        /// Null transforms compare as equal to everything, which can give an inconsistent order
        /// when the list holds destroyed racers.
        /// </summary>
        public override int Compare(Transform a, Transform b)
        {
            if (a == null || b == null)
            {
                return 0;
            }
            if (a.position.x == b.position.x)
            {
                return 0;
            }

            if (a.position.x > b.position.x)
            {
                return 1;
            }
            else if (a.position.x <= b.position.x)
            {
                return -1;
            }

            return -1;
        }
    }

}
