/*
 * Confirmation popup for entering a final battle. It shows the ticket count before and after using
 * one, and on click calls the stored delegate with OK and closes.
 */
using UnityEngine;

public class UIPopUpFinalEnter : UIPopUp {

	public UILabel labelTicketUsing;
	fnMessageBoxReturn m_result;

	public override void UpdateUI()
	{
		base.UpdateUI();

		// Shows the current tickets and the count after spending one, for example 3 and 2.
		labelTicketUsing.text = string.Format( UIUtil.GetText(SYSTEM_STRING.FINAL_BATTLE_ENTER_TICKET), 
		                             		      SelectorData.MyData.GetCurrency(CURRENCY.TICKET),
		                             		      SelectorData.MyData.GetCurrency(CURRENCY.TICKET) - 1);
	}

	public void SetReturnDelegate(fnMessageBoxReturn del)
	{
		m_result = del;
	}

	public void OnBtnClick()
	{
		if(m_result != null)
			m_result(MSG_BOX_RETURN.OK);
		CloseUI();
	}

	/// <summary>
	/// The delegate is cleared on close, so a later open that never called SetReturnDelegate
	/// invokes nothing.
	/// </summary>
	public override void DisableUI()
	{
		m_result = null;
	}
}
