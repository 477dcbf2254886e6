using UnityEngine;

/// <summary>
/// Label that counts from the shown number up or down to value, in about half a second.
/// </summary>
public class NumberLongUI : MonoBehaviour
{
	public UILabel label;
	const float duration = 0.5f;

	long shown;
	long from;
	long target;

	public long value
	{
		get { return target; }
		set { from = shown; target = value; }
	}

	public long holdvalue
	{
		set { from = shown = target = value; Show(); }
	}

	public void Initialize()
	{
		holdvalue = 0;
	}

	protected void Update()
	{
		if (shown == target)
			return;
		long step = (long)(System.Math.Abs((double)target - from) * Time.deltaTime / duration);
		if (step < 1) step = 1;
		shown = System.Math.Abs(target - shown) <= step ? target : shown + (target > shown ? step : -step);
		Show();
	}

	void Show()
	{
		if (label == null) label = GetComponent<UILabel>();
		label.text = string.Format("{0:#,##0}", shown);
	}
}
