using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// resource가 필요한 경우 한번만 로딩하는 방식을 유도하는 데이터 관리 클래스.
/// </summary>
public class ResLoadData
{
	public System.Type _resType;
	public string _name = string.Empty;
	public string _path = string.Empty;
	/// <summary>
	/// Keyed by an int, so one load can answer several requesters.
	/// </summary>
	public Dictionary<int, System.Action<Object>> _callBacks = new Dictionary<int, System.Action<Object>>();
}
