// Stand-in for the Facebook Unity SDK: FBResult and the callback delegates (FacebookDelegate, InitDelegate, HideUnityDelegate).

public delegate void FacebookDelegate (FBResult result);

public delegate void InitDelegate ();

public delegate void HideUnityDelegate (bool isUnityShown);

/// <summary>The answer to a Facebook call: Text on success, Error (not null) on failure.</summary>
public class FBResult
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
}
