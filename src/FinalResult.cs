/*
 * Plain data record of four public integers, with no logic or validation of its own.
 */
using UnityEngine;

public class FinalResult 
{
	public int _nWinCnt;
	public int _nRanking;
	public int _nNowItemIdx;
	public int _nNowItemCnt;
}
