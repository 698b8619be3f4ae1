// The engine scenes that the editor would hold: each registers the root objects the code finds in it.
using UnityEngine;

static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Title", 0, BuildTitle);
		EngineHost.RegisterScene("LobbyScene", 2, BuildLobby);
		EngineHost.RegisterScene("InGameScene", 3, BuildInGame);
	}

	// Title: the Title master with its AudioSource and ABLoadAudio.
	static void BuildTitle()
	{
		GameObject go = new GameObject("Title");
		go.AddComponent<AudioSource>();
		go.AddComponent("ABLoadAudio");
		go.AddComponent("Title");
	}

	// LobbyScene: the LobbyManager master with ABLoadAudio.
	static void BuildLobby()
	{
		GameObject go = new GameObject("LobbyManager");
		go.AddComponent("ABLoadAudio");
		go.AddComponent("LobbyManager");
	}
}
