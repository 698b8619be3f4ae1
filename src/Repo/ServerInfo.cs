/*
 * Plain data record describing one selectable server entry and its endpoint.
 */
namespace Repo
{
	public class ServerInfo
	{
		public int use;
		public string text;
		public string domain;
		public int port;
		public int limitVersion;
		public bool show;
	}
}
