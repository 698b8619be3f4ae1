/*
 * Builds the set_lrig request from an item uidx and an attribute, and parses the reply as
 * SetLrig_SC. A successful reply changes no local state here.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Rulinggu 세팅
/// </summary>
public class ReqSetLrig : NetBase
{
    /// <summary>
    /// Numbering starts at 11, so SHIGUNI is 12, ARTS 13 and SPELL 14.
    /// </summary>
    public  enum	CARD_KIND
    {
        RULIGU				= 11,
        SHIGUNI,
        ARTS,
        SPELL,
    }

    public override bool IsEncrypt {
        get {
            return false;
        }
    }
    
    public ReqSetLrig()
    {

    }


    public override string Generate( params object[] param )
	{
		Repo.SetLrig_CS cs = new Repo.SetLrig_CS();
		cs.cmd = "set_lrig";
		// Both params go through ToString before parsing, so a number or a numeric string works; a
		// non-numeric value throws FormatException.
		cs.item_uidx = long.Parse( param[0].ToString() );
		cs.attribute = int.Parse( param[1].ToString() );
		
		return cs.ToJson();
	}

	public override Repo.ReceiveBase Parse( string json )
	{
		return JsonMapper.ToObject<Repo.SetLrig_SC>( json );
	}

	public override bool Excute( string json )
	{
		bool bFlag = base.Excute(json);
		
		if ( bFlag )
        {
			Repo.SetLrig_SC SC = m_resData as Repo.SetLrig_SC;
		}
		
		return bFlag;
	}
}
