/*
 * Stand-ins for UnityEngine's AudioClip, AudioSource and AudioListener (not the real library). No
 * sound is made: playing and stopping print "[Audio] ..." lines to the game's log.
 */
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }

		internal static string NameOf(AudioClip clip) { return clip != null ? clip.name : "(none)"; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake = true;
		bool m_Playing;

		/// True from Play until Stop or Pause (clips have no length here, so they never run out).
		public bool isPlaying { get { return m_Playing; } }

		public void Play()
		{
			// Like Unity, a disabled source or one on an inactive object does not play.
			if (clip == null || !enabled || !gameObject.activeInHierarchy)
				return;
			m_Playing = true;
			Console.WriteLine("[Audio] play " + clip.name);
		}
		public void Stop()
		{
			if (!m_Playing)
				return;
			m_Playing = false;
			Console.WriteLine("[Audio] stop " + AudioClip.NameOf(clip));
		}
		public void Pause()
		{
			if (!m_Playing)
				return;
			m_Playing = false;
			Console.WriteLine("[Audio] pause " + AudioClip.NameOf(clip));
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("[Audio] one-shot " + AudioClip.NameOf(clip));
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("[Audio] one-shot " + AudioClip.NameOf(clip));
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
