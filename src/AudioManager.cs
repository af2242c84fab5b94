using UnityEngine;

/// <summary>
/// Static pass-throughs to MainFMODLoader; Start prepares it before playing menu music, so the
/// static calls rely on this component having started.
/// </summary>
public class AudioManager : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        MainFMODLoader.Prepare();
        MainFMODLoader.PlayMenuSound();
    }
    
    public static void PlaySoundEvent(GameConstants.GAME_SOUNDS soundEvent)
    {
        MainFMODLoader.PlaySoundEvent(soundEvent);
    }

    public static void EnableMusic()
    {
        MainFMODLoader.EnableMusic();
    }

    public static void DisableMusic()
    {
        MainFMODLoader.DisableMusic();
    }
    
    public static void StopPlayingSound(GameConstants.GAME_SOUNDS soundEvent)
    {
        MainFMODLoader.StopPlayingSound(soundEvent);
    }
    
    public static void HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE swimingState)
    {
        MainFMODLoader.HandleSwimSounds(swimingState);
    }
}
