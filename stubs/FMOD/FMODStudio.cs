/*
 * Stand-in for the FMOD Studio low-level types (FMOD.RESULT, FMOD.Studio.EventInstance, PLAYBACK_STATE,
 * _3D_ATTRIBUTES, UnityUtil). Not the real FMOD library: there is no sound device. An event instance keeps
 * its playing state and parameters, and prints a line when it starts or stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD
{
	public enum RESULT
	{
		OK,
		ERR_INVALID_HANDLE,
		ERR_INVALID_PARAM,
		ERR_EVENT_NOTFOUND
	}
}

namespace FMOD.Studio
{
	public enum PLAYBACK_STATE
	{
		PLAYING,
		SUSTAINING,
		STOPPED,
		STARTING,
		STOPPING
	}

	public struct _3D_ATTRIBUTES
	{
		public Vector3 position;
		public Vector3 velocity;
		public Vector3 forward;
		public Vector3 up;
	}

	/// <summary>One playable instance of an event path.</summary>
	public class EventInstance
	{
		public readonly string path;
		bool playing;
		bool released;
		_3D_ATTRIBUTES attributes;
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public EventInstance(string path)
		{
			this.path = path;
		}

		public RESULT start()
		{
			if (released)
				return RESULT.ERR_INVALID_HANDLE;
			playing = true;
			Console.WriteLine("[FMOD] start " + path);
			return RESULT.OK;
		}

		/// <summary>Stops the event; prints only when it was playing (stopping a silent event does nothing).</summary>
		public RESULT stop()
		{
			if (released)
				return RESULT.ERR_INVALID_HANDLE;
			if (playing)
				Console.WriteLine("[FMOD] stop " + path);
			playing = false;
			return RESULT.OK;
		}

		public RESULT release()
		{
			released = true;
			playing = false;
			return RESULT.OK;
		}

		public bool isValid()
		{
			return !released;
		}

		public RESULT setParameterValue(string name, float value)
		{
			if (released)
				return RESULT.ERR_INVALID_HANDLE;
			parameters[name] = value;
			return RESULT.OK;
		}

		public RESULT getParameterValue(string name, out float value)
		{
			if (!parameters.TryGetValue(name, out value))
				return released ? RESULT.ERR_INVALID_HANDLE : RESULT.ERR_INVALID_PARAM;
			return RESULT.OK;
		}

		public RESULT set3DAttributes(_3D_ATTRIBUTES attr)
		{
			if (released)
				return RESULT.ERR_INVALID_HANDLE;
			attributes = attr;
			return RESULT.OK;
		}

		public RESULT getPlaybackState(out PLAYBACK_STATE state)
		{
			state = playing ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
			return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}
	}

	public static class UnityUtil
	{
		public static _3D_ATTRIBUTES to3DAttributes(Vector3 pos)
		{
			_3D_ATTRIBUTES attr = new _3D_ATTRIBUTES();
			attr.position = pos;
			attr.forward = new Vector3(0, 0, 1);
			attr.up = new Vector3(0, 1, 0);
			return attr;
		}

		public static _3D_ATTRIBUTES to3DAttributes(GameObject go)
		{
			return to3DAttributes(go.transform.position);
		}

		/// <summary>Prints a line for any result other than OK.</summary>
		public static void ERRCHECK(RESULT result)
		{
			if (result != RESULT.OK)
				Console.WriteLine("[FMOD] error " + result);
		}
	}
}
