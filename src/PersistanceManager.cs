using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PersistanceManager
{
    private static readonly PersistanceManager instance = new PersistanceManager();

    private PersistanceManager()
    {
    }

    static PersistanceManager()
    {
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    public static PersistanceManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Save specified level.
    /// </summary>
    /// <param name="level">Level level.</param>
    /// <param name="levelName">Level name.</param>
    public Level SaveLevel(Level level, String levelName)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, level);
        PlayerPrefs.SetString(levelName, Convert.ToBase64String(ms.GetBuffer()));
        return level;
    }

    /// <summary>
    /// Load specified level.
    /// </summary>
    /// <param name="levelName">Level name.</param>
    public Level LoadLatestLevel(String levelName)
    {
        String result = PlayerPrefs.GetString(levelName);
        Level level = null;
        if (!String.IsNullOrEmpty(result))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(result));
            level = bf.Deserialize(ms) as Level;
        }
        return level;
    }

    /// <summary>
    /// Sets the play sound.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void SetPlaySound(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetString(GameConstants.PLAY_SOUND, GameConstants.YES_STRING);
        }
        else
        {
            PlayerPrefs.SetString(GameConstants.PLAY_SOUND, GameConstants.NO_STRING);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Determines whether <see cref="PersistanceManager"/> has :
    /// play sound.
    /// </summary>
    /// <returns><c>true</c> if this instance is play sound; otherwise, <c>false</c></returns>
    public Boolean IsPlaySound()
    {
        String result = PlayerPrefs.GetString(GameConstants.PLAY_SOUND);
        if (String.IsNullOrEmpty(result))
        {
            SetPlaySound(true);
            result = GameConstants.YES_STRING;
        }

        if (result == GameConstants.YES_STRING)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the play music.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void SetPlayMusic(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetString(GameConstants.PLAY_MUSIC, GameConstants.YES_STRING);
        }
        else
        {
            PlayerPrefs.SetString(GameConstants.PLAY_MUSIC, GameConstants.NO_STRING);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Determines whether <see cref="PersistanceManager"/> has :
    /// play music.
    /// </summary>
    /// <returns><c>true</c> if this instance is play music; otherwise, <c>false</c></returns>
    public Boolean IsPlayMusic()
    {
        String result = PlayerPrefs.GetString(GameConstants.PLAY_MUSIC);
        if (String.IsNullOrEmpty(result))
        {
            SetPlayMusic(true);
            result = GameConstants.YES_STRING;
        }

        if (result == GameConstants.YES_STRING)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the fb login.
    /// </summary>
    /// <param name="isLoggedIn">If set to <c>true</c> is logged in.</param>
    public static void setFBLogin(Boolean isLoggedIn)
    {
        PlayerPrefs.SetInt(GameConstants.FBCONNECT_KEY, isLoggedIn ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Determines whether this instance is fb logged in.
    /// </summary>
    /// <returns><c>true</c> if this instance is fb logged in; otherwise, <c>false</c>.</returns>
    public static Boolean isFbLoggedIn()
    {
        if (PlayerPrefs.HasKey(GameConstants.FBCONNECT_KEY))
        {
            return PlayerPrefs.GetInt(GameConstants.FBCONNECT_KEY) != 0;
        }

        return false;
    }
}
