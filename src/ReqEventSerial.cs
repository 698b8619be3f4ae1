/*
 * Submits a serial code and tells the player the outcome. Generate sends param[0] as serial_title
 * and param[1] as serial_code. After a successful base.Excute, a reward popup shows res.item_idx
 * when res.result is 1, and an invalid-code message shows otherwise.
 */
using UnityEngine;
using LitJson;

public class ReqEventSerial : NetBase
{
    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param) {
        Repo.EventSerial_CS packet = new Repo.EventSerial_CS();

        packet.cmd = "event_serial";
        packet.serial_title = param[0].ToString();
        packet.serial_code = param[1].ToString();

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
		return JsonMapper.ToObject<Repo.EventSerial_SC>(json);
	}

    public override bool Excute(string json) {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.EventSerial_SC res = m_resData as Repo.EventSerial_SC;
            // A reply that passed base.Excute can still carry a rejected code. Any result other
            // than 1 lands in the invalid-code branch, and the method still returns the base
            // result.
            if(res.result == 1)
            {
                UIPopupMSReward pop = UIManager.Instance.GetPopupUI<UIPopupMSReward>();
                pop.SetItem(UIUtil.GetText(SYSTEM_STRING.EVENT), UIUtil.GetText(SYSTEM_STRING.SERIAL_REWARD_DESC), res.item_idx, null);
            }
            else
            {
                UIManager.Instance.Message(SYSTEM_STRING.NOTICE, SYSTEM_STRING.SERIAL_INVALID_CODE, MSG_BOX_TYPE.OK);
            }
        }

        return result;
    }
}
