// Stand-in for the BrainCloud client library's wrapper (plain back end stand-in, not the real service):
// authentication, anonymous or universal, answered on a later frame.
using System;
using System.Text.Json.Nodes;
using BrainCloud;

public class BrainCloudWrapper {
	public const string AUTHENTICATION_ANONYMOUS = "Anonymous";
	public const string AUTHENTICATION_UNIVERSAL = "Universal";

	static BrainCloudWrapper instance;
	readonly BrainCloudClient client = new BrainCloudClient();
	string anonymousId = "", authenticationType = "";

	// A fresh client that reads its state from BACKEND_FILE.
	public static void Initialize() {
		instance = new BrainCloudWrapper();
	}

	public static BrainCloudWrapper GetInstance() {
		return instance;
	}

	public static BrainCloudClient GetBC() {
		return instance.client;
	}

	public void ResetStoredAnonymousId() {
		anonymousId = "";
	}

	public void ResetStoredProfileId() {
		client.ProfileId = "";
	}

	public string GetStoredAuthenticationType() {
		return authenticationType;
	}

	public void AuthenticateAnonymous(SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
		if (anonymousId == "") anonymousId = Guid.NewGuid().ToString();
		Authenticate(AUTHENTICATION_ANONYMOUS, anonymousId, success, failure, cbObject);
	}

	public void AuthenticateUniversal(string userId, string password, bool forceCreate, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null) {
		// The password and forceCreate are ignored, so any userId signs in, whereas the real
		// service rejects a wrong password and, without forceCreate, an unknown user.
		Authenticate(AUTHENTICATION_UNIVERSAL, userId, success, failure, cbObject);
	}

	void Authenticate(string type, string profileId, SuccessCallback success, FailureCallback failure, object cbObject) {
		client.Send(() => {
			client.ProfileId = profileId;
			client.Authenticated = true;
			authenticationType = type;
			return new JsonObject { ["profileId"] = profileId };
		}, success, failure, cbObject);
	}
}
