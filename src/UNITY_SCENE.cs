/// <summary>
/// Explicitly numbered enum, with Unknown as -1 and the rest from 0 to 3.
/// </summary>
public enum UNITY_SCENE
{
	Unknown = -1,
	Title = 0,
	Loading = 1,
	LobbyScene = 2,
	InGameScene = 3,

}
