using UnityEngine;

/// <summary>
/// Empty stub for now; its behaviour comes only from Master.
/// </summary>
public class UnitCamera : Master
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
