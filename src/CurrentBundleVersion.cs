/// <summary>
/// Holds the bundle version string as one shared read-only value.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = "1.1.0";

}
