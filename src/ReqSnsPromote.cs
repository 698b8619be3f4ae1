/*
 * Requests the one-time SNS promotion reward for the given sns_kind. On success it copies the
 * rewarded item id and count from the reply into the player data.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// SNS연결 및 보상 (1회)
/// </summary>
public class ReqSnsPromote : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqSnsPromote()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.SnsPromote_CS cs = new Repo.SnsPromote_CS();
		cs.cmd = "sns_promote";
		// param[0] is passed through ToString and then int.Parse, so 2 and "2" both serialize as
		// 2.
		cs.sns_kind = int.Parse( param[0].ToString() );
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.SnsPromote_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.SnsPromote_SC SC = m_resData as Repo.SnsPromote_SC;			
			// 보상 아이템
			SelectorData.MyData.RewardItemId = SC.reward_item;
			SelectorData.MyData.RewardItemCount = (SC.reward_cnt);
		}
		
		return bFlag;
	}
}
