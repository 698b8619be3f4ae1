/*
 * Submits an invitation code with the sns_friend command and reacts to the reply. When the server
 * marks the code done, it lists the Invitation reward sheet in a reward popup; otherwise it shows
 * an invalid-code notice.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 인비테이션 코드 입력
/// </summary>
public class ReqSnsFriend : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqSnsFriend()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.SnsFriend_CS cs = new Repo.SnsFriend_CS();
		cs.cmd = "sns_friend";
		cs.cs_code = param[0].ToString();
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.SnsFriend_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.SnsFriend_SC SC = m_resData as Repo.SnsFriend_SC;
			// Available
			if ( SC.done == 1 )
			{
				Reward_Data_Sheet sheet = SelectorDB.Instance.GetSheet<Reward_Data_Sheet>("Invitation");
				UIPopupMSReward reward = UIManager.Instance.GetPopupUI<UIPopupMSReward>();
				List<int> ids = new List<int>();
				// Each sheet row adds one id, in sheet order. A row whose item id is 1500034 adds
				// its main param instead, so a row with main param 5 adds 5.
				foreach(Reward_Data_Param rewardParam in sheet.list)
				{
					// 호플러는 메인 파라미터로 출력
					if(rewardParam.item_0_id == 1500034)
					{	
						ids.Add(rewardParam.item_0_main_param);						
					}
					else
					{
						ids.Add(rewardParam.item_0_id);
					}
				}
				reward.SetItems(UIUtil.GetText(SYSTEM_STRING.EVENT), UIUtil.GetText(SYSTEM_STRING.SNS_REWARD_DESC), ids.ToArray(), null);
			}
			else
			{
				UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.SERIAL_INVALID_CODE, MSG_BOX_TYPE.OK);			
			}
        }
		
		return bFlag;
	}
}
