/*
 * Asks the server to recharge stamina with a stamina command that takes no parameters. It then
 * overwrites the local maximum, current value and recharge timer from the reply, and posts
 * UPDATE_PROPERTY so listeners refresh.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 스테미너 충전
/// </summary>
public class ReqStamina : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqStamina()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.Stamina_CS cs = new Repo.Stamina_CS();
		cs.cmd = "stamina";
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.Stamina_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.Stamina_SC SC = m_resData as Repo.Stamina_SC;
			// 스테미너
			SelectorData.MyData.StaminaMax = SC.stamina_max;
			SelectorData.MyData.StaminaCur = SC.stamina;
			SelectorData.MyData.StpCargeRemainTime = SC.stamina_time;
			// Posted only after all three values are set, so listeners read the new maximum,
			// current value and timer together.
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.UPDATE_PROPERTY);
		}
		
		return bFlag;
	}
}
