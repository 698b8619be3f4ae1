/*
 * Sends the setnick command with the requested nickname. Once the base Excute reports success, it
 * stores the nickname from the server's reply in the player data.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 닉네임 변경
/// </summary>
public class ReqSetnick : NetBase
{
    public override bool IsEncrypt {
        get {
            return false;
        }
    }

    public ReqSetnick()
    {

    }

	public override string Generate( params object[] param )
	{
		Repo.Setnick_CS cs = new Repo.Setnick_CS();
		cs.cmd = "setnick";
		cs.nickname = param[0].ToString();
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.Setnick_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			// The stored name comes from the reply's nick, not from the sent param, so the
			// server's version wins.
			Repo.Setnick_SC SC = m_resData as Repo.Setnick_SC;			
			// 닉네임
			SelectorData.MyData.NickName = SC.nick;
		}
		
		return bFlag;
	}
}
