// Stand-in for the iOS native plug-in's social sharing (plain replacement): this device has no iOS sharing, so no post result ever comes.
using System;

public class ISN_Result {

	public bool IsSucceeded;
}

public static class IOSSocialManager {

	public static event Action<ISN_Result> OnFacebookPostResult;
}
