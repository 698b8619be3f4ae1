// Stand-in for the Facebook Unity SDK: FB, whose calls never reach Facebook; each is recorded and answered with an error saying so.
using System;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public sealed class FB : ScriptableObject
{
	/// <summary>The Error text of every answer: no call reaches Facebook here.</summary>
	public const string StandInError = "Facebook stand-in: nothing is sent to Facebook";

	/// <summary>A call as it was made (its name and arguments), for a host or a test to read.</summary>
	public sealed class Call
	{
		public string Method;
		public Dictionary<string, object> Args = new Dictionary<string, object>();

		public override string ToString () { return Method; }
	}

	public static InitDelegate OnInitComplete;
	public static HideUnityDelegate OnHideUnity;

	static IFacebook facebook;
	static bool isInitCalled = false;
	static string appId;
	static readonly List<Call> s_calls = new List<Call>();

	/// <summary>Every call made (Init, Login, Feed, ...), oldest first.</summary>
	public static IList<Call> Calls { get { return s_calls.AsReadOnly(); } }

	public static IFacebook FacebookImpl
	{
		get
		{
			if (facebook == null) throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
			return facebook;
		}
		set { facebook = value; }
	}

	public static string AppId { get { return appId; } }

	public static string UserId { get { return facebook != null ? facebook.UserId : ""; } }

	public static string AccessToken { get { return facebook != null ? facebook.AccessToken : ""; } }

	public static DateTime AccessTokenExpiresAt { get { return DateTime.MinValue; } }

	/// <summary>Always false: no login succeeds here.</summary>
	public static bool IsLoggedIn { get { return facebook != null && facebook.IsLoggedIn; } }

	public static bool IsInitialized { get { return facebook != null && facebook.IsInitialized; } }

	static Call Record (string method, params object[] nameValues)
	{
		Call c = new Call();
		c.Method = method;
		for (int i = 0; i + 1 < nameValues.Length; i += 2) c.Args[(string)nameValues[i]] = nameValues[i + 1];
		s_calls.Add(c);
		return c;
	}

	static void Answer (FacebookDelegate callback)
	{
		if (callback != null) callback(new FBResult("", StandInError));
	}

	/// <summary>Sets up the stand-in implementation and calls onInitComplete at once.</summary>
	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Init(onInitComplete, "", true, true, true, false, true, onHideUnity, authResponse);
	}

	public static void Init (InitDelegate onInitComplete, string appId, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = true, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Record("Init", "appId", appId);
		FB.appId = appId;
		FB.OnInitComplete = onInitComplete;
		FB.OnHideUnity = onHideUnity;
		if (!isInitCalled)
		{
			isInitCalled = true;
			if (facebook == null) facebook = FBComponentFactory.GetComponent<IOSFacebook>();
			facebook.Init(OnDllLoaded, appId, cookie, logging, status, xfbml, frictionlessRequests, onHideUnity);
		}
		else
		{
			Debug.LogWarning("FB.Init() has already been called.  You only need to call this once and only once.");
			if (OnInitComplete != null) OnInitComplete();
		}
	}

	static void OnDllLoaded ()
	{
		if (OnInitComplete != null) OnInitComplete();
	}

	/// <summary>Recorded; the callback gets an FBResult whose Error is StandInError, and no one is logged in.</summary>
	public static void Login (string scope = "", FacebookDelegate callback = null)
	{
		Record("Login", "scope", scope);
		Answer(callback);
	}

	public static void Logout ()
	{
		Record("Logout");
	}

	/// <summary>Recorded with everything it was given; the callback gets an FBResult whose Error is StandInError.</summary>
	public static void Feed (
		string toId = "",
		string link = "",
		string linkName = "",
		string linkCaption = "",
		string linkDescription = "",
		string picture = "",
		string mediaSource = "",
		string actionName = "",
		string actionLink = "",
		string reference = "",
		Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		Record("Feed", "toId", toId, "link", link, "linkName", linkName, "linkCaption", linkCaption,
			"linkDescription", linkDescription, "picture", picture, "mediaSource", mediaSource,
			"actionName", actionName, "actionLink", actionLink, "reference", reference, "properties", properties);
		Answer(callback);
	}

	public static void AppRequest (string message, string[] to = null, string filters = "", string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Record("AppRequest", "message", message, "to", to, "data", data, "title", title);
		Answer(callback);
	}

	public static void API (string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Record("API", "query", query, "method", method, "formData", formData);
		Answer(callback);
	}

	public static void ActivateApp ()
	{
		Record("ActivateApp");
	}

	public static void GetDeepLink (FacebookDelegate callback)
	{
		Record("GetDeepLink");
		Answer(callback);
	}

	/// <summary>The loader the SDK compiles for each platform: on Start it installs its implementation.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start ()
		{
			FB.facebook = fb;
			FB.OnDllLoaded();
			Destroy(this);
		}
	}
}
