/*
 * Stand-ins for UnityEngine's ParticleSystem and Animation (not the real library): they only keep
 * their play state; no particles or curves are simulated. The drawn part of a particle system is a
 * ParticleSystemRenderer component on the same object (reached through Component.renderer).
 */
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float emissionRate = 10f;
		public int particleCount;
		bool m_Playing;
		bool m_Paused;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing; } }

		public void Play() { m_Playing = true; m_Paused = false; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { if (m_Playing) m_Paused = true; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public class Animation : Behaviour
	{
		public bool playAutomatically = true;
		string m_Playing;

		public bool isPlaying { get { return m_Playing != null; } }
		public bool Play() { m_Playing = ""; return true; }
		public bool Play(string animation) { m_Playing = animation ?? ""; return true; }
		public bool IsPlaying(string name) { return m_Playing == name; }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
	}
}
