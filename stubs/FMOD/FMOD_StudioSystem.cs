/*
 * Stand-in for the FMOD Studio Unity integration's components FMOD_StudioSystem and FMOD_Listener.
 * Not the real FMOD integration: no banks, no sound. GetEvent hands out EventInstance objects that keep
 * their state; PlayOneShot prints a line.
 */
using System;
using UnityEngine;
using FMOD.Studio;

public class FMOD_StudioSystem : MonoBehaviour
{
	static FMOD_StudioSystem sInstance;

	/// <summary>The system; creates a host object "FMOD_StudioSystem" (kept across scenes) on first use.</summary>
	public static FMOD_StudioSystem instance
	{
		get
		{
			if (sInstance == null)
			{
				GameObject go = new GameObject("FMOD_StudioSystem");
				DontDestroyOnLoad(go);
				sInstance = go.AddComponent<FMOD_StudioSystem>();
			}
			return sInstance;
		}
	}

	public EventInstance GetEvent(string path)
	{
		return new EventInstance(path);
	}

	public void PlayOneShot(string path, Vector3 position)
	{
		Console.WriteLine("[FMOD] one-shot " + path);
	}
}

/// <summary>Marks the object that hears the sounds; nothing to do without a sound device.</summary>
public class FMOD_Listener : MonoBehaviour
{
}
