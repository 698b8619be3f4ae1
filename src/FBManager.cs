using UnityEngine;

/// <summary>
/// Posts the feed story set in FeedLink, FeedLinkName, FeedLinkCaption and FeedLinkDescription
/// through the Facebook SDK. The SDK is initialised on the first call.
/// </summary>
public sealed class FBManager : MonoBehaviour
{
	static FBManager s_instance = null;

	/// <summary>
	/// Looks for an instance in the scene first and creates a persistent one only if none is found.
	/// </summary>
	public static FBManager Instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = FindObjectOfType( typeof( FBManager ) ) as FBManager;
			}
			if( null == s_instance )
			{
				GameObject go = new GameObject( "[FB Manager]" );
				s_instance = go.AddComponent<FBManager>();
				DontDestroyOnLoad( go );
			}
			return s_instance;
		}
	}

	public string FeedLink = string.Empty;
	public string FeedLinkName = string.Empty;
	public string FeedLinkCaption = string.Empty;
	public string FeedLinkDescription = string.Empty;

	/// <summary>
	/// cb gets the SDK's FBResult: Error is set when the story was not posted, otherwise Text holds
	/// the JSON answer ({"cancelled":..., "id":...}).
	/// </summary>
	public void CallFBFeed( FacebookDelegate cb )
	{
		if( FB.IsInitialized )
		{
			_Feed( cb );
			return;
		}

		FB.Init( () => _Feed( cb ) );
	}

	void _Feed( FacebookDelegate cb )
	{
		FB.Feed( link: FeedLink,
		         linkName: FeedLinkName,
		         linkCaption: FeedLinkCaption,
		         linkDescription: FeedLinkDescription,
		         callback: cb );
	}

	void OnDestroy()
	{
		if( s_instance == this )
			s_instance = null;
	}
}
