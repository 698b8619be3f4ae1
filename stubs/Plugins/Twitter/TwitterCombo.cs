// Stand-in for Prime31's Twitter plug-in: TwitterCombo records the status updates it is given; nothing is posted.
using System.Collections.Generic;

public class TwitterCombo
{
	static readonly List<string> s_posts = new List<string>();
	static string s_consumerKey;
	static string s_consumerSecret;

	/// <summary>The status updates posted, oldest first.</summary>
	public static IList<string> PostedStatusUpdates { get { return s_posts.AsReadOnly(); } }

	public static void init (string consumerKey, string consumerSecret)
	{
		s_consumerKey = consumerKey;
		s_consumerSecret = consumerSecret;
	}

	/// <summary>Records the status update.</summary>
	public static void postStatusUpdate (string status)
	{
		s_posts.Add(status);
	}

	public static void postStatusUpdate (string status, string pathToImage)
	{
		s_posts.Add(status);
	}
}
