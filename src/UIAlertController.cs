/*
 * Static helpers that create Android popups and pass their completion to an optional callback.
 * Each method builds the popup, then subscribes a lambda that checks the callback for null when
 * the popup completes. Dialog results reach DialogResult through an int cast, so the popup's
 * result order must match this enum's.
 */
using UnityEngine;


public sealed class UIAlertController  {


	public enum DialogResult {YES, NO, RATED, REMIND, DECLINED, CLOSED}


	public static void Show(string title, string messsage, string cancleTitle = "Ok", System.Action OnComplete = null) {
		AndroidMessage message = AndroidMessage.Create(title, messsage, cancleTitle);
		// The null check runs at completion, so a null callback only skips notification.
		message.OnComplete += () => {
			if(OnComplete != null) {
				OnComplete();
			}
		};
	}


	public static void Dialog(string title, string message, string yes = "Yes", string no = "No", System.Action<DialogResult> OnComplete = null) {
		AndroidDialog d = AndroidDialog.Create(title, message, yes, no);
		d.ActionComplete += (obj) => {
			if(OnComplete != null) {
				// The int cast maps by number: a result with value 2 becomes RATED.
				OnComplete((DialogResult)((int)obj));
			}
		};
	}


    public static void RateUsPopUp(string title,
                                  string message,
                                  string rate = "Rate Now",
                                  string remind = "Ask me later",
                                  string declined ="No, thanks",
                                  string rateUrl = "",
                                  System.Action<DialogResult> OnComplete = null) {

		// rateUrl is passed third, before the button labels, unlike the order of this method's
		// parameters.
		AndroidRateUsPopUp d = AndroidRateUsPopUp.Create(title, message, rateUrl, rate, remind, declined);
		d.ActionComplete += (obj) => {
			if(OnComplete != null) {
				OnComplete((DialogResult)((int)obj));
			}
		};
	}
}
