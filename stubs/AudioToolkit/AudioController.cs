// Replacement for Audio Toolkit (AudioController, AudioObject): no sound device; effects are silent, music and category volume changes are console lines.
using UnityEngine;

public class AudioObject
{
	public float pitch = 1;
}

public class AudioController : MonoBehaviour
{
	static AudioController live;

	void Awake() { live = this; }

	public static bool DoesInstanceExist() { return live != null; }

	public static AudioObject Play(string audioID) { return new AudioObject(); }

	public static AudioObject PlayMusic(string audioID)
	{
		Debug.Log("[Audio] music: " + audioID);
		return new AudioObject();
	}

	public static void StopMusic() { Debug.Log("[Audio] music stopped"); }

	public static void SetCategoryVolume(string category, float volume) { Debug.Log("[Audio] volume " + category + ": " + volume); }
}
