// Stand-in for the Facebook Unity SDK: FBResult and the callback delegates (FacebookDelegate, InitDelegate, HideUnityDelegate).
using System;
using UnityEngine;

public delegate void FacebookDelegate (FBResult result);

public delegate void InitDelegate ();

public delegate void HideUnityDelegate (bool isUnityShown);

/// <summary>The answer to a Facebook call: Text on success, Error (not null) on failure.</summary>
public class FBResult : IDisposable
{
	readonly string error;
	readonly string text;

	public FBResult (string text, string error = null)
	{
		this.text = text;
		this.error = error;
	}

	public string Error { get { return error; } }

	public string Text { get { return text; } }

	public Texture2D Texture { get { return null; } }

	public void Dispose () { }
}
