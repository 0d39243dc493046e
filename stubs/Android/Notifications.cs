// Stand-in for the Android native plug-in's local notifications (plain replacement): pending list kept in memory, what the device shows is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder {

	public int Id;
	public string Title;
	public string Message;
	public int Time;

	public AndroidNotificationBuilder(int id, string title, string message, int time) {
		Id = id;
		Title = title;
		Message = message;
		Time = time;
	}
}

public class LocalNotificationTemplate {

	public int id;
	public string title;
	public string message;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {

	readonly List<LocalNotificationTemplate> pending = new List<LocalNotificationTemplate>();

	public void ScheduleLocalNotification(AndroidNotificationBuilder builder) {
		LocalNotificationTemplate n = new LocalNotificationTemplate { id = builder.Id, title = builder.Title, message = builder.Message };
		pending.Add(n);
		Debug.Log("[notification] scheduled in " + builder.Time + " s: " + n.title + ": " + n.message);
		Engine.Later(() => {
			if (pending.Remove(n)) {
				Debug.Log("[notification] " + n.title + ": " + n.message);
			}
		}, Math.Max(0, builder.Time));
	}

	public List<LocalNotificationTemplate> LoadPendingNotifications(bool includeAll) {
		return new List<LocalNotificationTemplate>(pending);
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs) {
		if (pending.RemoveAll(n => n.id == id) > 0) {
			Debug.Log("[notification] cancelled " + id);
		}
	}

	public void CancelAllLocalNotifications() {
		pending.Clear();
		Debug.Log("[notification] all scheduled notifications cancelled");
	}

	// Shown notifications are printed lines here, so there is nothing left on screen to clear.
	public void HideAllNotifications() {
	}
}
