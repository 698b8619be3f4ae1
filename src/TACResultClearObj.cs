using UnityEngine;

/// <summary>
/// Clear panel: shows the EXP, point and currency sub-panels one after another, each waiting until
/// the previous one reports its end.
/// </summary>
public class TACResultClearObj : Master
{
	public TACResultEXP _ExpObj;
	public TACResultPoint _PointObj;
	public TACResultEna _EnaObj;
	
	public TACTitle _Title;
	
	enum eState
	{
		_INIT,
		_EXP,
		_POINT,
		_ENA,
		_CARD,
		_ITEM,
		_END,
	}
	
	private int _nState;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( _nState )
		{
		case (int)eState._INIT:
				Init();
				_nState = (int)eState._EXP;
			break;
		case (int)eState._EXP:
				_ExpObj.gameObject.SetActive(true);
				if( _ExpObj.getEndEXP() == true )
					_nState = (int)eState._POINT;
			break;
		case (int)eState._POINT:
				_PointObj.gameObject.SetActive(true);
				if( _PointObj.getEndPoint() == true )
					_nState = (int)eState._ENA;
			break;
		case (int)eState._ENA:
				_EnaObj.gameObject.SetActive(true);
				if( _EnaObj.getEndEna() == true )
                    _nState = (int)eState._END;
			break;
		case (int)eState._END:
			break;
		}
	}
	
	public bool getEndClearObj()
	{
		if( _nState == (int)eState._END )
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Activating each sub-panel before calling its setEnd is required: the EXP, point and currency
	/// panels reset to _INIT in OnEnable, which would undo the final values if they were activated
	/// afterwards.
	/// </summary>
	public void setEndClearObj()
	{
		_nState = (int)eState._END;
		
		_ExpObj.gameObject.SetActive(true);
		_PointObj.gameObject.SetActive(true);
		_EnaObj.gameObject.SetActive(true);
		
		_ExpObj.setEndEXP();
		_PointObj.setEndPoint();
		_EnaObj.setEndEna();
	}
	
	private void Init()
	{
		_Title.setTitle( SelectorData.InGameData._TimeAttackResultData._nRound );
		_ExpObj.gameObject.SetActive(false);
		_PointObj.gameObject.SetActive(false);
		_EnaObj.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The state is reset each time the panel is shown, so the sequence plays again on every
	/// activation.
	/// </summary>
	private void OnEnable()
	{
		Init();
		_nState = (int)eState._INIT;
	}
}
