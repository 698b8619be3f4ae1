using UnityEngine;

/// <summary>
/// The WP charge zone: a hand card dropped on it is traded for mana, then the zone stays charging
/// for _fChargeTime seconds and takes no other card. The index given by InputManager is the card's
/// place in InGameData._Card.
/// </summary>
public class ChargeWP : MonoBehaviour
{
	public GameObject	_OverObj;
	public UILabel		_lbCharge;
	public float		_fChargeTime = 3.0f;

	bool	_bCharging = false;
	float	_fTime = 0.0f;
	int		_nChargeOverIdx = -1;
	int		_nWpOverIdx = -1;

	void Update()
	{
		if( !_bCharging || SelectorData.InGameData._bGamePause )
			return;

		_fTime += Time.deltaTime;
		if( _fTime >= _fChargeTime )
		{
			_bCharging = false;
			_lbCharge.gameObject.SetActive(false);
		}
	}

	public bool IsCharging()
	{
		return _bCharging;
	}

	/// <summary>
	/// A card over the zone while it can charge shows its charge value. Only a change is passed on
	/// to the card, since the hand calls this every frame.
	/// </summary>
	public void setChargeOvered(int nIdx, bool bOver)
	{
		if( bOver )
		{
			if( _nChargeOverIdx == nIdx )
				return;
			setChargeOvered(_nChargeOverIdx, false);
			_nChargeOverIdx = nIdx;
		}
		else
		{
			if( _nChargeOverIdx != nIdx )
				return;
			_nChargeOverIdx = -1;
		}

		_OverObj.SetActive(bOver);
		CardObj card = getCard(nIdx);
		if( card != null )
			card.setChargedEff(bOver);
	}

	/// <summary>
	/// The same for a card over the zone while a charge is still running.
	/// </summary>
	public void setWpOvered(int nIdx, bool bOver)
	{
		if( bOver )
		{
			if( _nWpOverIdx == nIdx )
				return;
			setWpOvered(_nWpOverIdx, false);
			_nWpOverIdx = nIdx;
		}
		else
		{
			if( _nWpOverIdx != nIdx )
				return;
			_nWpOverIdx = -1;
		}

		CardObj card = getCard(nIdx);
		if( card != null )
			card.setWpOvered(bOver);
	}

	/// <summary>
	/// Shows the WP gained and starts the charge time.
	/// </summary>
	public void WPCharge(string strWP)
	{
		_bCharging = true;
		_fTime = 0.0f;
		// The traded card is gone, so the hover marks are dropped without touching the hand.
		_nChargeOverIdx = -1;
		_nWpOverIdx = -1;
		_OverObj.SetActive(false);

		_lbCharge.text = "+" + strWP;
		_lbCharge.gameObject.SetActive(true);
	}

	CardObj getCard(int nIdx)
	{
		if( nIdx < 0 || nIdx >= SelectorData.InGameData._Card.Count )
			return null;
		return SelectorData.InGameData._Card[nIdx];
	}
}
