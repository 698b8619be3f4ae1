using UnityEngine;

/// <summary>
/// Plain field holder; nothing here keeps fTime within fDuration.
/// </summary>
public class BuffData {
	public int nBuffID;					//버프 ID
	public float fTime;					//버프 진행 시간
	public float fDuration;				//버프 지속 시간
	public float fValue1;				//보너스 비율1
	public float fValue2;				//보너스 비율2
	public float fValue3;				//보너스 비율3
	public int nIconIdx;
};
