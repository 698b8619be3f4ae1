/*
 * Shows a heal number under the named master object. The object is removed once more than one
 * second of frame time has passed.
 */
using UnityEngine;

public class Heal_Eff : Master 
{
	public UILabel		  _lbHealText;

	float										_fTime;

	void Start () 
	{

	}

	void Update () 
	{
		_fTime += Time.deltaTime;

		if ( _fTime > 1.0f )
		{
			DestroyObject( this.gameObject );
		}
	}

	public void setHeal( int nHeal )
	{
		_lbHealText.text = nHeal.ToString();
	}

	public void SetParent( string strParent )
	{
		GameObject iParent = @var.FindMaster( strParent ).gameObject;

		this.transform.parent = iParent.transform;
	}

	public void DestroyObject( float t = 0.0f )
	{
		Destroy( this.gameObject, t );
	}	
}
