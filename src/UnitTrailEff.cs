using UnityEngine;

/// <summary>
/// Empty component with only stub Unity callbacks.
/// </summary>
public class UnitTrailEff : Master {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
