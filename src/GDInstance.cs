/*
 * Holds runtime settings and a list of servers, with SelectedServer choosing one entry. Server
 * returns that entry, or null when the index falls outside the list. Each ServerInfo builds its
 * info file path from its download server.
 */
using System.Collections.Generic;

public class GDInstance
{
	public float toolTipChangeTime = 2f;	///< 툴팁 체인지 시간
	public string contractUSEMail = string.Empty;
	public string csMailFormat = string.Empty;
	public string contractUSSubject = "Selector";
	public string contractUSBody = "Selector";
	public bool showNetLog = true;
	public string encryptKey = string.Empty;
	public int timeOut = 30;
	public bool packetEncrypt;
	public bool showIngameLog;

	public List<ServerInfo> ServerList = new List<ServerInfo> ();
	public int SelectedServer;

	public ServerInfo Server {
		get {
			if (SelectedServer < 0 || SelectedServer >= ServerList.Count)
				return null;

			return ServerList [SelectedServer];
		}
	}

	public class ServerInfo
	{
		public string Name = "Server"; // 접속서버 이름
		public string GameServerIP = string.Empty; // 게임서버 소켓 통신 IP
		public int GameServerPort; // 게임서버 소켓 통신 Port
		public string DownLoadServer = string.Empty; // 어셋 다운로드 서버

		/// <summary>
		/// Appends "/Info.json" directly, so a DownLoadServer of "root" gives "root/Info.json", and
		/// a trailing slash would produce a double slash.
		/// </summary>
		public string ServerInfoPath {
			get {
				return DownLoadServer + "/Info.json";
			}
		}
	}

}
