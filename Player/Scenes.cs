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

	// Title: the Title master with its AudioSource and ABLoadAudio, and the UINotificationContainer
	// that routes LOGIN to Title._OnLogin and the terms answer (ON_TOGGLE "True"/"False") to
	// Title._TermsAgree. The objects and their values are the view Resources/Scenes/Title.
	static void BuildTitle()
	{
		PlaceView("Scenes/Title");
	}

	// LobbyScene: the LobbyManager master with ABLoadAudio (view Resources/Scenes/LobbyScene).
	static void BuildLobby()
	{
		PlaceView("Scenes/LobbyScene");
	}

	// A scene's root object made from a view, named as in the view (as the editor's scene holds it).
	static GameObject PlaceView(string view)
	{
		GameObject template = Resources.Load(view) as GameObject;
		if (template == null) {
			Debug.LogError("Scenes: no view at Resources/" + view);
			return null;
		}
		GameObject go = Object.Instantiate(template) as GameObject;
		go.name = template.name;
		return go;
	}
}
