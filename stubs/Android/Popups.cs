// Stand-in for the Android native plug-in's system pop-ups (plain replacement): shown through DeviceDialog, answered with the pressed button.
using System;
using UnityEngine;

public class AndroidMessage {

	public event Action OnComplete;

	/// <summary>
	/// Printed rather than shown; OnComplete fires only when DeviceDialog.Answer is given the
	/// button's text.
	/// </summary>
	public static AndroidMessage Create(string title, string message, string ok = "Ok") {
		AndroidMessage m = new AndroidMessage();
		DeviceDialog.Open(title, message, new string[] { ok }, i => {
			if (m.OnComplete != null) m.OnComplete();
		});
		return m;
	}
}

public class AndroidDialog {

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message, string yes = "Yes", string no = "No") {
		AndroidDialog d = new AndroidDialog();
		DeviceDialog.Open(title, message, new string[] { yes, no }, i => {
			if (d.ActionComplete != null) d.ActionComplete(i == 0 ? AndroidDialogResult.YES : AndroidDialogResult.NO);
		});
		return d;
	}
}

public class AndroidRateUsPopUp {

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url, string rate, string remind, string declined) {
		AndroidRateUsPopUp d = new AndroidRateUsPopUp();
		DeviceDialog.Open(title, message, new string[] { rate, remind, declined }, i => {
			if (i == 0) Application.OpenURL(url);
			if (d.ActionComplete != null) d.ActionComplete(i == 0 ? AndroidDialogResult.RATED : i == 1 ? AndroidDialogResult.REMIND : AndroidDialogResult.DECLINED);
		});
		return d;
	}
}
