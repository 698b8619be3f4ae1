/*
 * Time-attack continue buttons: return to the lobby, or request the next battle. Once the server
 * returns 0, the game state switches to _READYBATTLE.
 */
using UnityEngine;
public class TACResultContinue : MonoBehaviour {

	public void goLobbyScene()
	{
		UIUtil.GoLobbyScene(SelectorData.InGameData._bIsGameWin);
	}
	
	public void SendRestart()
	{
		NetManager.Instance.Send(eReq.StartInfiniteBattle, _FnBattleStart, 2, (int)SelectorData.InGameData._Diff);
	}
	
	void _FnBattleStart(int result)
	{
		if (result != 0)
			return;
		
		SelectorData.InGameData._GameState = eGameState._READYBATTLE;
	}
}
