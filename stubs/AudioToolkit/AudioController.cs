// Replacement for Audio Toolkit (AudioController, AudioObject): no sound device; effects are silent, music and category volume changes are console lines.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject
{
	public string audioID;
	public float pitch = 1;
	public AudioObject(string id) { audioID = id; }
}

public class AudioController : MonoBehaviour
{
	static AudioController live;
	static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
	public static string currentMusic { get; private set; }

	void Awake() { live = this; }

	public static bool DoesInstanceExist() { return live != null; }

	public static AudioObject Play(string audioID) { return new AudioObject(audioID); }

	public static AudioObject PlayMusic(string audioID)
	{
		currentMusic = audioID;
		Debug.Log("[Audio] music: " + audioID);
		return new AudioObject(audioID);
	}

	public static void StopMusic()
	{
		currentMusic = null;
		Debug.Log("[Audio] music stopped");
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		volumes[category] = volume;
		Debug.Log("[Audio] volume " + category + ": " + volume);
	}

	public static float GetCategoryVolume(string category)
	{
		float v;
		return volumes.TryGetValue(category, out v) ? v : 1f;
	}
}
