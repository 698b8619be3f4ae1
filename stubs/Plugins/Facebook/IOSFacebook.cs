// Stand-in for the Facebook Unity SDK: IOSFacebook (the platform implementation) and FBComponentFactory; nothing reaches Facebook.
using UnityEngine;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		bool isInitialized;

		public bool IsInitialized { get { return isInitialized; } }

		public void Init (InitDelegate onInitComplete, string appId, bool cookie = false, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false, HideUnityDelegate hideUnityDelegate = null)
		{
			isInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}
	}

	public class FBComponentFactory
	{
		public const string gameObjectName = "UnityFacebookSDKPlugin";

		static GameObject facebookGameObject;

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
		public static T GetComponent<T> () where T : MonoBehaviour
		{
			GameObject go = FacebookGameObject;
			T component = go.GetComponent<T>();
			if (component == null) component = go.AddComponent<T>();
			return component;
		}
	}
}
