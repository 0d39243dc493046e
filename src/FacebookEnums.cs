/*
 * Declares enumerations for Facebook requests, profiles, permissions and HTTP methods, plus
 * Instagram post results, each with explicit numbers.
 */
using UnityEngine;


public enum FB_AppRequestState {
	Pending = 0,
	Deleted = 1
}

public enum FB_Gender {
	Male = 1,
	Female = 2
}

public enum FB_HttpMethod {
	GET = 0,
	POST = 1,
	DELETE = 2
}

public enum FB_PermissionStatus {
	Granted = 0,
	Declined = 1
}

/// <summary>
/// Member names are lowercase, so ToString yields lowercase text.
/// </summary>
public enum FB_ProfileImageSize {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}

public enum FB_RequestActionType {
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3
}

public enum InstagramPostResult {
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4
}
