// Stand-in for Stan's Assets' device helpers (UM_ShareUtility, UM_NotificationController, ImmersiveMode): console lines.
using UnityEngine;

public static class UM_ShareUtility
{
	public static void SendMail(string subject, string body, string recipients) { Debug.Log("[Share] mail to " + recipients + ": " + subject + " " + body); }

	public static void ShareMedia(string caption, string message, Texture2D image)
	{
		Debug.Log("[Share] " + caption + ": " + message + (image != null ? " (" + image.width + "x" + image.height + " image)" : ""));
	}
}

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
	public void ShowNotificationPoup(string title, string message) { Debug.Log("[Notice] " + title + ": " + message); }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode() { Debug.Log("[Device] immersive mode on"); }
}
