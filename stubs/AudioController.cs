// Stand-in for ClockStone AudioToolkit's AudioController / AudioObject: only the members the game's scripts
// call. No clips are here, so playing a cue logs it ("[SE] id", "[BGM] id") and gives an AudioObject
// that lasts a placeholder length (music loops until stopped). AudioObjects live under one object kept
// across scenes, as ClockStone's controller is, and a finished one is reused.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	/// <summary>The length given to every clip, in seconds (the clips themselves are missing).</summary>
	public static float PlaceholderClipLength = 1f;

	static GameObject root;
	static List<AudioObject> pool = new List<AudioObject>();
	static AudioObject music;

	public static AudioObject Play(string audioID)
	{
		Debug.Log("[SE] " + audioID);
		return Take(audioID, false);
	}

	/// <summary>Starts the cue as the music; it plays until StopMusic, replacing any music playing.</summary>
	public static AudioObject PlayMusic(string audioID)
	{
		if (music != null) music.Stop(0f);
		Debug.Log("[BGM] " + audioID);
		music = Take(audioID, true);
		return music;
	}

	/// <summary>Stops the music after fadeOut seconds; false when no music was playing.</summary>
	public static bool StopMusic(float fadeOut)
	{
		if (music == null || !music.IsPlaying) return false;
		Debug.Log("[BGM] stop");
		music.Stop(fadeOut);
		music = null;
		return true;
	}

	static AudioObject Take(string audioID, bool loop)
	{
		if (root == null)
		{
			root = new GameObject("AudioController");
			Object.DontDestroyOnLoad(root);
			pool.Clear();
		}
		AudioObject obj = pool.Find(o => o != null && !o.IsPlaying);
		if (obj == null)
		{
			GameObject go = new GameObject("AudioObject");
			go.transform.parent = root.transform;
			obj = go.AddComponent<AudioObject>();
			pool.Add(obj);
		}
		obj.Begin(audioID, PlaceholderClipLength, loop);
		return obj;
	}
}

public class AudioObject : MonoBehaviour
{
	float endTime;

	/// <summary>Seconds the clip lasts (the placeholder length).</summary>
	public float clipLength { get; private set; }

	internal bool IsPlaying { get { return Time.time < endTime; } }

	/// <summary>Plays for the clip's length, or until stopped when it loops (music).</summary>
	internal void Begin(string audioID, float length, bool loop)
	{
		name = audioID;
		clipLength = length;
		endTime = loop ? float.PositiveInfinity : Time.time + length;
	}

	internal void Stop(float fadeOut)
	{
		endTime = System.Math.Min(endTime, Time.time + fadeOut);
	}
}
