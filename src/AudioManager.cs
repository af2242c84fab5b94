using UnityEngine;

/// <summary>
/// Static pass-throughs to MainFMODLoader, or to WebSoundManager in the web player, where FMOD is
/// not used; Start prepares it before playing menu music, so the static calls rely on this
/// component having started.
/// </summary>
public class AudioManager : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.PlayMenuSound();
            return;
        }
        MainFMODLoader.Prepare();
        MainFMODLoader.PlayMenuSound();
    }
    
    public static void PlaySoundEvent(GameConstants.GAME_SOUNDS soundEvent)
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.PlaySoundEvent(soundEvent);
            return;
        }
        MainFMODLoader.PlaySoundEvent(soundEvent);
    }

    public static void EnableMusic()
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.EnableMusic();
            return;
        }
        MainFMODLoader.EnableMusic();
    }

    public static void DisableMusic()
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.DisableMusic();
            return;
        }
        MainFMODLoader.DisableMusic();
    }
    
    public static void StopPlayingSound(GameConstants.GAME_SOUNDS soundEvent)
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.StopPlayingSound(soundEvent);
            return;
        }
        MainFMODLoader.StopPlayingSound(soundEvent);
    }
    
    public static void HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE swimingState)
    {
        if (Application.isWebPlayer)
        {
            WebSoundManager.HandleSwimSounds(swimingState);
            return;
        }
        MainFMODLoader.HandleSwimSounds(swimingState);
    }
}
