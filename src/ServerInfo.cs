/// <summary>
/// The download server's Info.json (SelectorData.ServerInfo): the version gate, the store page
/// and the announcement page.
/// </summary>
public class ServerInfo
{
	public string announcementURL = string.Empty;
	/// <summary>
	/// Lowest client version (e.g. "1.1.0") that may go on; older ones are sent to andriodAppPath.
	/// </summary>
	public string minClientVersionAnd = string.Empty;
	public string updateTitle = string.Empty;
	public string updateMessage = string.Empty;
	public string andriodAppPath = string.Empty;
}
