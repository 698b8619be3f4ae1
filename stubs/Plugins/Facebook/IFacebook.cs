// Stand-in for the Facebook Unity SDK: IFacebook and HttpMethod, the interface of a platform's implementation.
using System.Collections.Generic;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public interface IFacebook
	{
		string UserId { get; set; }
		string AccessToken { get; set; }
		bool IsInitialized { get; }
		bool IsLoggedIn { get; }
		bool LimitEventUsage { get; set; }

		void Init (InitDelegate onInitComplete, string appId, bool cookie = false, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false, HideUnityDelegate hideUnityDelegate = null);
		void Login (string scope = "", FacebookDelegate callback = null);
		void Logout ();
		void Feed (string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null);
		void API (string query, HttpMethod method, Dictionary<string, string> formData = null, FacebookDelegate callback = null);
	}
}
