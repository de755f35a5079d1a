using UnityEngine;


//--------------------------------------
//  GPP C# EVENTS
//--------------------------------------

public delegate void EventHandlerFunction();
/// <summary>
/// Handler types for events with no payload and with a CEvent payload.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);





/// <summary>
/// Values are implicit, 0 to 5 in declaration order, so reordering members changes their numbers.
/// </summary>
public enum AndroidDialogResult : int 
{	
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

//--------------------------------------
//  GOOGLE PLAY ENUMS:
//--------------------------------------


public enum GPAchievementType : int 
{
	TYPE_STANDARD = 0, 
	TYPE_INCREMENTAL = 1
}

public enum GPAchievementState : int 
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

/// <summary>
/// Values are explicit and run opposite to declaration order: TODAY is 0.
/// </summary>
public enum GPBoardTimeSpan : int {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}


public enum GPCollectionType : int 
{
	GLOBAL = 0,
	FRIENDS = 1,	
}


public enum GPConnectionState : int 
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED

}


public enum GooglePurchaseState : int {
	PURCHASED,
	CANCELED,
	REFUNDED

}

//--------------------------------------
//  FB ENUMS:
//--------------------------------------



public enum FacebookProfileImageSize : int 
{
	large = 0,
	normal = 1, 
	small = 2,
	square = 3, 
}


//--------------------------------------
//  GOOGLE+ ENUMS:
//--------------------------------------


public enum GoogleGenger : int 
{
	/// <summary>
	/// Female is 0, so a zero-initialized field reads as Female, not Unknown.
	/// </summary>
	Unknown = 2,
	Male = 1,
	Female = 0
}

//--------------------------------------
//  ADMOBS ENUMS:
//--------------------------------------


public enum GADBannerSize : int 
{
	/// <summary>
	/// Numbering starts at 1, so a default value of 0 names no size.
	/// </summary>
	BANNER = 1,  					// A 320x50 banner ad.
	SMART_BANNER = 2, 				// A dynamically sized banner that is full-width and auto-height.
	FULL_BANNER = 3, 				// A 468x60 banner ad.
	LEADERBOARD = 4, 				// A 728x90 banner ad.
	MEDIUM_RECTANGLE = 5, 			// A 300x250 banner ad.
}


namespace NativeDialogModes
{
	public enum eModes : int
	{
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
