/*
 * Spins the loading sprite 5 degrees about z per frame.
 */
using UnityEngine;

public class Loading : MonoBehaviour 
{
	public UISprite						_loading;

	void Start () 
	{
	
	}
	
	void Update () 
	{
        _loading.transform.Rotate( 0.0f, 0.0f, 5.0f ); 
	}
}
