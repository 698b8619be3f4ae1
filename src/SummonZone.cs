/*
 * Pulses the zone sprite's alpha while SetFade(true) is in effect, and holds it fully opaque
 * otherwise.
 */
using UnityEngine;



public class SummonZone : MonoBehaviour {

	public UISprite _sprZone;
	float	_fFadeSpeed = 0.0f;
	bool	_bFade;
	bool	_IsFade;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (_IsFade)
		{

			
			if (!_bFade)
				_fFadeSpeed += 2.0f * Time.deltaTime;
			else
				_fFadeSpeed -= 2.0f * Time.deltaTime;
			
			float SmoothAlpha = Mathf.SmoothStep(0.0f , 1.0f , _fFadeSpeed);
			_sprZone.color = new Color(1.0f,1.0f,1.0f,SmoothAlpha);
			
			// The value moves 2 per second, so each half pulse takes about half a second. It
			// passes 1 or 0 for one frame before turning, and SmoothStep clamps the alpha.
			if (_fFadeSpeed > 1.0f)
			{	_bFade = true;	}
			else if (_fFadeSpeed < 0.0f)
			{	_bFade = false;	}
			
		}
		else
		{
			_sprZone.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}

	public void SetFade(bool bFade)
	{
		_IsFade = bFade;
	}
}
