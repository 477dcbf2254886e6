// Stand-in for Stan's Assets' local notifications (AndroidNotificationManager, AndroidNotificationBuilder, ISN_LocalNotification, IOSNotificationController): scheduled notifications are kept in the `scheduled` lists (one per id) and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder
{
	public int Id, Time;
	public string Title, Message;

	public AndroidNotificationBuilder(int id, string title, string message, int time) { Id = id; Title = title; Message = message; Time = time; }
	/// <summary>
	/// Sound, vibration and icons are ignored here; the real builder applies them to the
	/// notification.
	/// </summary>
	public void SetSoundName(string name) { }
	public void SetVibration(bool vibration) { }
	public void SetLargeIcon(string icon) { }
	public void SetIconName(string icon) { }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

	public int ScheduleLocalNotification(AndroidNotificationBuilder n)
	{
		scheduled.RemoveAll(x => x.Id == n.Id);
		scheduled.Add(n);
		Debug.Log("[Notification] #" + n.Id + " in " + n.Time + "s: " + n.Title + " - " + n.Message);
		return n.Id;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs = true)
	{
		if (scheduled.RemoveAll(x => x.Id == id) > 0) Debug.Log("[Notification] #" + id + " cancelled");
	}

	public void CancelAllLocalNotifications()
	{
		if (scheduled.Count > 0) Debug.Log("[Notification] all " + scheduled.Count + " cancelled");
		scheduled.Clear();
	}
}

public class ISN_LocalNotification
{
	public int Id;
	public DateTime Date;
	public string Message;

	/// <summary>
	/// useSound is dropped here.
	/// </summary>
	public ISN_LocalNotification(DateTime time, string message, bool useSound) { Date = time; Message = message; }
	public void SetId(int id) { Id = id; }
	public void Schedule() { ISN_Singleton<IOSNotificationController>.instance.Add(this); }
}

public class IOSNotificationController : ISN_Singleton<IOSNotificationController>
{
	public readonly List<ISN_LocalNotification> scheduled = new List<ISN_LocalNotification>();

	internal void Add(ISN_LocalNotification n)
	{
		scheduled.RemoveAll(x => x.Id == n.Id);
		scheduled.Add(n);
		Debug.Log("[Notification] #" + n.Id + " at " + n.Date.ToString("yyyy-MM-dd HH:mm:ss") + ": " + n.Message);
	}

	public void CancelLocalNotificationById(int id)
	{
		if (scheduled.RemoveAll(x => x.Id == id) > 0) Debug.Log("[Notification] #" + id + " cancelled");
	}

	public void CancelAllLocalNotifications()
	{
		if (scheduled.Count > 0) Debug.Log("[Notification] all " + scheduled.Count + " cancelled");
		scheduled.Clear();
	}
}
