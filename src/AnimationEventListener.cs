using UnityEngine;

/// <summary>
/// Receives animation events on the animated object and hands their string to CallString.
/// </summary>
public class AnimationEventListener : MonoBehaviour
{
	public System.Action<string> CallString;

	public void OnAnimationEvent(string value)
	{
		if (CallString != null)
			CallString(value);
	}
}
