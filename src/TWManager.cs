using System;
using UnityEngine;

/// <summary>
/// Posts status updates through the Twitter plug-in (TwitterCombo).
/// </summary>
public sealed class TWManager : MonoBehaviour
{
	static TWManager s_instance = null;

	/// <summary>
	/// Looks for an instance in the scene first and creates a persistent one only if none is found.
	/// </summary>
	public static TWManager Instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = FindObjectOfType( typeof( TWManager ) ) as TWManager;
			}
			if( null == s_instance )
			{
				GameObject go = new GameObject( "[TW Manager]" );
				s_instance = go.AddComponent<TWManager>();
				DontDestroyOnLoad( go );
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Hands msg to the plug-in, then calls cb with the error text, empty meaning posted. The
	/// plug-in's postStatusUpdate reports no failure, so a handed-over update counts as posted.
	/// </summary>
	public void PostStatusUpdate( string msg, Action<string> cb )
	{
		TwitterCombo.postStatusUpdate( msg );

		if( cb != null )
			cb( string.Empty );
	}

	void OnDestroy()
	{
		if( s_instance == this )
			s_instance = null;
	}
}
