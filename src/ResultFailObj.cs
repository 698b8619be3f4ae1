using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only the component is present.
/// </summary>
public class ResultFailObj : Master {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
