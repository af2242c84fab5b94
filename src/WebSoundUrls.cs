/*
 * Holds the clip references that the WebSoundLoader resource prefab carries, set in the Inspector.
 * WebSoundManager loads that prefab once at startup and copies each field into its own static
 * field of the same name, so a clip left empty here stays empty there.
 */
using UnityEngine;

public class WebSoundUrls : MonoBehaviour
{

    public AudioClip countdownClip;

    public AudioClip raceStartClip;

    public AudioClip eatsugarClip;

    public AudioClip speed_boost;
    public AudioClip energy_depleted;
    
    public AudioClip virus_green_burst;
    public AudioClip virus_green_seen;
    public AudioClip virus_yellow_burst;
    public AudioClip virus_yellow_seen;
    public AudioClip virus_red_burst;
    public AudioClip virus_red_seen;

    public AudioClip medalFirstClip;
    public AudioClip medalSecondClip;
    public AudioClip medalThirdClip;
    public AudioClip medalFourthClip;
    public AudioClip medalFifthClip;

    public AudioClip acidWallImpactClip;

    public AudioClip energyLowClip;

    public AudioClip selectSoundClip;

    public AudioClip acidPondPopClip;
    public AudioClip acidPondImpactClip;

    public AudioClip playerDeathClip;

    public AudioClip playerInjuredClp;

    public AudioClip medalBetterClip;
    public AudioClip medalWorseClip;

    public AudioClip podumSoundClip;

    public AudioClip spermImpactClip;

    public AudioClip blingClip;

    /// <summary>
    /// This clip gets its own AudioSource in the manager, so it can be restarted on demand.
    /// </summary>
    public AudioClip spermIdelClip;

    public AudioClip spermSheildPowerUpClip;

    public AudioClip energyIncreaseClip;
    public AudioClip energyCuredClip;

    public AudioClip wbcAttackClip;

    public AudioClip wbcIdelClip;

    public AudioClip spermDieClip;

    public AudioClip losePopupClip;
    public AudioClip winPopupClip;

    public AudioClip menuMusic;

    /// <summary>
    /// Only mainMusic1 is given to the race music source; the other two are stored alongside it.
    /// </summary>
    public AudioClip mainMusic1;
    public AudioClip mainMusic2;
    public AudioClip mainMusic3;

    public AudioClip ambientMusic1;
    public AudioClip ambientMusic2;
    public AudioClip ambientMusic3;


    /// <summary>
    /// The three swim clips take turns on one looping source as the player's swim state changes.
    /// </summary>
    public AudioClip swimNormal;
    public AudioClip swimFast;
    public AudioClip swimSick;
}
