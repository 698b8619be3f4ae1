// Stand-in for the Facebook Unity SDK: IOSFacebook (the platform implementation) and FBComponentFactory; nothing reaches Facebook.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		bool isInitialized;

		public string UserId { get; set; }
		public string AccessToken { get; set; }
		public bool IsInitialized { get { return isInitialized; } }

		/// <summary>Always false: no login succeeds here.</summary>
		public bool IsLoggedIn { get { return false; } }

		public bool LimitEventUsage { get; set; }

		public IOSFacebook ()
		{
			UserId = "";
			AccessToken = "";
		}

		public void Init (InitDelegate onInitComplete, string appId, bool cookie = false, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false, HideUnityDelegate hideUnityDelegate = null)
		{
			isInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public void Login (string scope = "", FacebookDelegate callback = null)
		{
			if (callback != null) callback(new FBResult("", FB.StandInError));
		}

		public void Logout () { }

		public void Feed (string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
		{
			if (callback != null) callback(new FBResult("", FB.StandInError));
		}

		public void API (string query, HttpMethod method, Dictionary<string, string> formData = null, FacebookDelegate callback = null)
		{
			if (callback != null) callback(new FBResult("", FB.StandInError));
		}
	}

	public class FBComponentFactory
	{
		public const string gameObjectName = "UnityFacebookSDKPlugin";

		static GameObject facebookGameObject;

		public enum IfNotExist
		{
			AddComponent,
			ReturnNull,
		}

		static GameObject FacebookGameObject
		{
			get
			{
				if (facebookGameObject == null)
				{
					facebookGameObject = new GameObject(gameObjectName);
					Object.DontDestroyOnLoad(facebookGameObject);
				}
				return facebookGameObject;
			}
		}

		/// <summary>The component on the SDK's own object, added when missing.</summary>
		public static T GetComponent<T> (IfNotExist ifNotExist = IfNotExist.AddComponent) where T : MonoBehaviour
		{
			GameObject go = FacebookGameObject;
			T component = go.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddComponent) component = go.AddComponent<T>();
			return component;
		}

		public static T AddComponent<T> () where T : MonoBehaviour
		{
			return FacebookGameObject.AddComponent<T>();
		}
	}
}
