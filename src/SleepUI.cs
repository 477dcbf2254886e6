/*
 * Shows a short sleep countdown on a slider. PlayTimer fills the slider and shows the UI, Update
 * drains the time by Defines.timeScale, and when it runs out, FinishAction is called and the UI is
 * hidden. If play stops, the UI is hidden instead.
 */
using UnityEngine;

public class SleepUI : MonoBehaviour
{
	public System.Action FinishAction;
	public GameObject goUI;
	public UISlider slider_timer;
	private float time;
	/// <summary>
	/// The countdown length is in the same units as Defines.timeScale.
	/// </summary>
	private float sleepTime = 0.5f;

	public void PlayTimer()
	{
		slider_timer.value = 1f;
		time = sleepTime;

		goUI.SetActive(true);
	}
	
	void Update()
	{
		// Hides the UI on every frame while play is off, even if no countdown is running.
		if(GameBase.isPlaying == false)
		{
			StopTimer();
			return;
		}

		// The timer runs only from PlayTimer until it finishes, so FinishAction fires once.
		if(time <= 0)
			return;

		time -= Defines.timeScale;

		if(time <= 0)
		{
			time = 0;
			FinishTimer();
		}

		// The slider shows the fraction left; for example, time 0.25 of 0.5 shows 0.5.
		slider_timer.value = time / sleepTime;
	}

	void FinishTimer()
	{
		if(FinishAction != null)
			FinishAction();
		StopTimer();
	}

	void StopTimer()
	{
		goUI.SetActive(false);
	}
}
