/*
 * Checks with the server whether the player may make a purchase at the given price, sending the
 * stored age as well. The billing purchase starts only when the reply's state is 1; any other
 * state shows a purchase-limit notice.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 웜스톤 결재 사용자 검증
/// </summary>
public class ReqStoreChk : NetBase
{
    public override bool IsEncrypt {
        get {
            return true;
        }
    }

    public ReqStoreChk()
    {

    }

    /// <summary>
    /// Set by Generate from param[0] and read in Excute, so one instance must handle both its own
    /// request and its reply.
    /// </summary>
    public int m_selectItemID = -1;
	public override string Generate( params object[] param )
	{
		Repo.StoreChk_CS cs = new Repo.StoreChk_CS();
		cs.cmd = "store_chk";
		// param[1] is the price; it is also stored as the player's Sales value.
		cs.price = (SelectorData.MyData.Sales = int.Parse(param[1].ToString()));
		// 18세 정보 검사.
		cs.age = PlayerPrefs.GetInt("User_Age");
        m_selectItemID = int.Parse(param[0].ToString());

		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.StoreChk_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.StoreChk_SC SC = m_resData as Repo.StoreChk_SC;			
			if(SC.state == 1)
			{
				OpenIABBilling.Instance.BuyItem(m_selectItemID);
			}
			else
			{				
				UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.LIMIT_PURCHASE, MSG_BOX_TYPE.OK);
			}
		}
		
		return bFlag;
	}
}
