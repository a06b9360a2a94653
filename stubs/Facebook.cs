// Stand-in for the Facebook SDK types that src/'s interface files name: bare, nothing calls them.
namespace Facebook.Unity {
	/// <summary>
	/// These have no members, unlike the SDK's AccessToken.
	/// </summary>
	public class AccessToken {
	}

	public interface IFacebookCallbackHandler {
	}
}
