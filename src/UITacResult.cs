/*
 * Fills up to three reward panels from the time-attack records each time the object is enabled.
 */
using UnityEngine;

public class UITACResult : MonoBehaviour 
{
	public TACBattleReward[] _BattleReward = new TACBattleReward[3];
	public UITACResult() {}
	
	void OnEnable()
	{
		// Each of the three panels first has its three item slots zeroed, so slots not overwritten
		// below stay empty.
		for( int i = 0; i < 3; i++ )
		{
			_BattleReward[i].setItem(0, 0, 0 );
			_BattleReward[i].setItem(1, 0, 0 );
			_BattleReward[i].setItem(2, 0, 0 );
		}
		// Each record takes one panel, so at most three records fit the array; each record sets
		// its panel's time and three rewards.
		for( int i = 0; i < SelectorData.InGameData._TimeAttackResultData._TimeRecord.Count; i++ )
		{
			_BattleReward[i].gameObject.SetActive( true );	
			_BattleReward[i].setRecord(SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].time_second);
			_BattleReward[i].setItem(0, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_1, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_1_cnt );
			_BattleReward[i].setItem(1, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_2, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_2_cnt );
			_BattleReward[i].setItem(2, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_3, SelectorData.InGameData._TimeAttackResultData._TimeRecord[i].reward_3_cnt );
		}
	}
}
