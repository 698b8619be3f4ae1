/*
 * Sends an encrypted store request carrying a purchase receipt and its encoded form. On success it
 * adds the WM amount granted in the reply, then reports the purchase to Tapjoy using the SKU
 * details of the item currently being bought.
 */
using UnityEngine;
using LitJson;
using OnePF;
using TapjoyUnity;

/// <summary>
/// 웜스톤 결재 처리
/// </summary>
public class ReqStore : NetBase
{
    public override bool IsEncrypt {
        get {
            return true;
        }
    }

    public ReqStore()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.Store_CS cs = new Repo.Store_CS();
		cs.cmd = "store";
		cs.receipt_data = param[0].ToString();
		cs.receipt_encode_data = param[1].ToString();
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.Store_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			// The SKU comes from OpenIABBilling's current SKU, so that must still name this
			// purchase when the reply arrives.
			SkuDetails details = OpenIABBilling.Instance._inventory.GetSkuDetails(OpenIABBilling.Instance._CurSKU);
			Repo.Store_SC SC = m_resData as Repo.Store_SC;			
			SelectorData.MyData.IncreaseCurrency(CURRENCY.WM, SC.done);
			// PriceValue goes through double.Parse, so "1.99" becomes 1.99 under the current
			// culture.
			Tapjoy.TrackPurchase(details.Sku, details.CurrencyCode, double.Parse(details.PriceValue), null);
		}
		
		return bFlag;
	}
}
