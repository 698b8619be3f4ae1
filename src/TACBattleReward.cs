/*
 * Shows a time-attack record as mm:ss and fills up to three reward slots, each made visible before
 * it is filled.
 */
using System;
using UnityEngine;

public class TACBattleReward : MonoBehaviour
{
	public UILabel _Record;
	public TACItemIcon[] _Item = new TACItemIcon[3];

	public void setRecord(int nTime)
	{
		_Record.text = getRecordToString(nTime);
	}
	
	/// <summary>
	/// nIdx must be within the _Item array. The slot is activated first; TACItemIcon can still hide
	/// its parts for a zero count.
	/// </summary>
	public void setItem(int nIdx, int nItemIdx, int nItemCnt)
	{
		_Item[nIdx].gameObject.SetActive(true);
		_Item[nIdx].setItem(nItemIdx, nItemCnt);
	}

	/// <summary>
	/// Reads only the Minutes and Seconds components, each zero-padded to two digits: 125 seconds
	/// gives 2 and 5, shown as 02:05.
	/// </summary>
	private string getRecordToString(int nTime)
	{
		string recordString = string.Empty;

		TimeSpan ts = TimeSpan.FromSeconds(nTime);

		int nMinute = ts.Minutes;
		int nSecond = ts.Seconds;

		string strMinute = string.Empty;
		string strSecond = string.Empty;

		if(nMinute < 10)
			strMinute = "0" + nMinute.ToString();
		else
			strMinute = nMinute.ToString();

		if(nSecond < 10)
		{
			strSecond = "0" + nSecond.ToString();
		}
		else
		{
			strSecond = nSecond.ToString();
		}
		
		recordString = strMinute + ":" + strSecond;

		return recordString;
	}
}
