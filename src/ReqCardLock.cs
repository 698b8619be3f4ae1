/*
 * Sends lists of card uidx entries to lock (param[0]) and unlock (param[1]). An argument that is
 * null or of another type is sent as an empty array rather than null. A successful reply changes
 * no local state here.
 */
using UnityEngine;

public class ReqCardLock : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.CardLock_CS CS = new Repo.CardLock_CS();
		CS.cmd = "card_lock";
		CS.lock_uidx = param[0] as Repo.CardLock_CS.Lock_uidxData[];
		CS.unlock_uidx = param[1] as Repo.CardLock_CS.Unlock_uidxData[];

		// Replacing null with an empty array makes the serialized JSON carry an empty list for
		// that side.
		if(CS.lock_uidx == null)
			CS.lock_uidx = new Repo.CardLock_CS.Lock_uidxData[0];
		if(CS.unlock_uidx == null)
			CS.unlock_uidx = new Repo.CardLock_CS.Unlock_uidxData[0];

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.CardLock_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.CardLock_SC SC = m_resData as Repo.CardLock_SC;
		}

		return bResult;
	}
}
