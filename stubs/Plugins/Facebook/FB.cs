// Stand-in for the Facebook Unity SDK: FB, whose calls never reach Facebook; each is recorded and answered as a success.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public sealed class FB : ScriptableObject
{
	/// <summary>A call as it was made (its name and arguments), for a host or a test to read.</summary>
	public sealed class Call
	{
		public string Method;
		public Dictionary<string, object> Args = new Dictionary<string, object>();

		public override string ToString () { return Method; }
	}

	public static InitDelegate OnInitComplete;

	static IFacebook facebook;
	static bool isInitCalled = false;
	static readonly List<Call> s_calls = new List<Call>();

	/// <summary>Every call made (Init, Feed), oldest first.</summary>
	public static IList<Call> Calls { get { return s_calls.AsReadOnly(); } }

	public static bool IsInitialized { get { return facebook != null && facebook.IsInitialized; } }

	static Call Record (string method, params object[] nameValues)
	{
		Call c = new Call();
		c.Method = method;
		for (int i = 0; i + 1 < nameValues.Length; i += 2) c.Args[(string)nameValues[i]] = nameValues[i + 1];
		s_calls.Add(c);
		return c;
	}

	/// <summary>Sets up the stand-in implementation and calls onInitComplete at once.</summary>
	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Record("Init", "appId", "");
		FB.OnInitComplete = onInitComplete;
		if (!isInitCalled)
		{
			isInitCalled = true;
			if (facebook == null) facebook = FBComponentFactory.GetComponent<IOSFacebook>();
			facebook.Init(OnDllLoaded, "", true, true, true, false, true, onHideUnity);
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

	/// <summary>Recorded with everything it was given; the callback gets the answer of a post made: no Error, and Text with the post's id (the number of the call).</summary>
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
		if (callback != null) callback(new FBResult("{\"id\":\"" + s_calls.Count + "\"}"));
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
