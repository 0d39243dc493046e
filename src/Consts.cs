/*
 * Declares enumerations used by the Android-facing code: camera image formats, button annotations
 * and sizes, storage folders, license check results, in-app product kinds, social provider and
 * event codes, push services, permission states, activity result codes, and dialog results and
 * themes. The Consts class has no members.
 */
using UnityEngine;

internal class Consts {
	
}

public enum AndroidCameraImageFormat {JPG, PNG}

public enum AN_PlusBtnAnnotation {ANNOTATION_NONE, ANNOTATION_BUBBLE, ANNOTATION_INLINE}

public enum AN_PlusBtnSize {SIZE_SMALL, SIZE_MEDIUM, SIZE_TALL, SIZE_STANDARD}

public enum AN_CameraCaptureType {Thumbnail, FullSizePhoto};

public enum AN_ExternalStorageType{
	Music, 
	Podcasts, 
	Ringtones, 
	Alarms, 
	Notifications, 
	Pictures, 
	Movies, 
	Download, 
	DCIM, 
	Documents
}


/// <summary>
/// Explicit values make integer casts exact: (AN_LicenseStatusCode)1 is RESULT_DONTALLOW.
/// </summary>
public enum AN_LicenseStatusCode {RESULT_ALLOW = 0, RESULT_DONTALLOW = 1, RESULT_ERROR = 2};


/// <summary>
/// No explicit values, so ERROR_NONE is 0 and ERROR_UNKNOWN is 8, and reordering members changes
/// those numbers.
/// </summary>
public enum AN_LicenseErrorCode {
	ERROR_NONE, 
	ERROR_RETRY, 
	ERROR_CHECK_IN_PROGRESS, 
	ERROR_INVALID_PACKAGE_NAME, 
	ERROR_INVALID_PUBLIC_KEY, 
	ERROR_MISSING_PERMISSION, 
	ERROR_NON_MATCHING_UID, 
	ERROR_NOT_MARKET_MANAGED, 
	ERROR_UNKNOWN
};


public enum AN_InAppType {
	Consumable,
	NonConsumable,
    Subscription
};

public enum AN_SoomlaSocialProvider { FACEBOOK = 1, TWITTER = 2, GOOGLE = 3, INSTAGRAM = 4 };

public enum AN_SoomlaEventType {
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4
}

public enum AN_PushNotificationService {
    Google,
    OneSignal,
    Parse
};



/// <summary>
/// Yes is 0 and No is 1, the reverse of how false and true map to integers.
/// </summary>
public enum AN_Bool { Yes, No };


/// <summary>
/// Granted is 0 and denied is -1, so a plain nonzero test reads as denied.
/// </summary>
public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
};


/// <summary>
/// RESULT_OK is -1, not 0; 0 means canceled.
/// </summary>
public enum AdroidActivityResultCodes {

	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1

}

/// <summary>
/// Lists the same six names in the same order as UIAlertController.DialogResult, so an int-based
/// cast between the two keeps each meaning.
/// </summary>
public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

public enum AndroidDialogTheme {
	ThemeDeviceDefaultDark,
	ThemeDeviceDefaultLight,
	ThemeHoloDark,
	ThemeHoloLight,
	ThemeTraditional
}
