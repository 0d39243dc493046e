/*
 * Declares enumerations for iOS-side features: dialog results, gallery formats, plist value types,
 * booleans, image sources, purchase kinds and states, device idiom, social actions and events,
 * date picker modes, music player state, ad banner sizes and purchase resolutions, and game-center
 * collections, invites, matches, photos, connections, time spans and turn-based statuses. Many
 * members carry explicit numbers, so integer casts depend on them.
 */
using UnityEngine;


public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}

public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}

public enum ISD_PlistValueTypes {
	String,
	Integer,
	Float,
	Boolean,
	Array,
	Dictionary
}

/// <summary>
/// Yes is 0 and No is 1.
/// </summary>
public enum ISN_Bool {
	Yes, 
	No
}

public enum ISN_ImageSource {
	Library,
	Album,
	Camera
}

public enum ISN_InAppType {
	Consumable, 
	NonConsumable
}


/// <summary>
/// Phone is 0 and Pad is 1 implicitly; Undefined is set apart at -1.
/// </summary>
public enum ISN_InterfaceIdiom {
	Phone, 
	Pad, 
	Undefined = -1
}

public enum ISN_SoomlaAction {
	UPDATE_STATUS,
	UPDATE_STORY,
	UPLOAD_IMAGE,
	GET_CONTACTS,
	GET_FEED
}

/// <summary>
/// Numbering starts at 1, so 0 has no named member.
/// </summary>
public enum ISN_SoomlaEvent {
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}


public enum InAppPurchaseState {

	Purchased, 
	Failed,
	Deferred,
	Restored  
	
}

/// <summary>
/// Starts at 1; casting 0 gives a value with no name.
/// </summary>
public enum IOSDateTimePickerMode {
	Time      = 1,
	Date      = 2,
	DateAndTime = 3,  
	CountdownTimer  = 4
}

public enum MP_MusicPlaybackState  {
	Stopped = 0,
	Playing= 1,
	Paused= 2,
	MPMInterrupted= 3,
	SeekingForward= 4,
	SeekingBackward  = 5
}

public enum MP_MusicRepeatMode {
	Default = 0,
	None = 1,
	One = 2,
	All = 3
}

/// <summary>
/// Implicit values run from Default at 0 to Albums at 3.
/// </summary>
public enum MP_MusicShuffleMode  {
	Default,
	Off,
	Songs,
	Albums
}

public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}

/// <summary>
/// GLOBAL is 1 and FRIENDS is 0, the reverse of GPCollectionType, so these two cannot be cast into
/// each other by number.
/// </summary>
public enum GK_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}

public enum GK_InviteRecipientResponse {
	Accepted = 0,
	Declined = 1,
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5
}

public enum GK_MatchSendDataMode {
	RELIABLE = 0,
	UNRELIABLE = 1
}

public enum GK_MatchType {
	TurnBased = 0,
	RealTime = 1
}

public enum GK_PhotoSize {
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}

public enum GK_PlayerConnectionState {
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}

/// <summary>
/// Declared in descending order, but TODAY is 0 and ALL_TIME is 2.
/// </summary>
public enum GK_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GK_TurnBasedMatchStatus {
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}

public enum GK_TurnBasedParticipantStatus {
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5
}
