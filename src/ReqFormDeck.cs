/*
 * Creates or updates a deck. Generate sends the deck index from param[0] and the card list from
 * param[1], and keeps the index in m_dbIdx. Excute uses that index to choose between adding the
 * server's deck as a new one and updating an existing deck.
 */
using LitJson;

public class ReqFormDeck : NetBase
{
    /// <summary>
    /// Deck uidx 0 or below (a new deck is kept as -1) means a new deck; remembered so that Excute picks create or change.
    /// </summary>
    private long m_dbIdx = 0;

    public override bool IsEncrypt
    {
        get
        {
            return false;
        }
    }

    public override string Generate(params object[] param)
    {
        Repo.FormDeck_CS packet = new Repo.FormDeck_CS();

        packet.cmd = "form_deck";
        packet.deck_uidx = m_dbIdx = long.Parse(param[0].ToString());
        // param[1] must be a Card_listData array; any other type becomes null through the as cast.
        packet.card_list = param[1] as Repo.FormDeck_CS.Card_listData[];

        return packet.ToJson();
    }

	public override Repo.ReceiveBase Parse(string json)
	{
        return JsonMapper.ToObject<Repo.FormDeck_SC>(json);
	}

    public override bool Excute(string json)
    {
        bool result = base.Excute(json);

        if (result == true)
        {
            Repo.FormDeck_SC res = m_resData as Repo.FormDeck_SC;

            // A new deck also counts one step toward the NEW_DECK mission; an update does not.
            if (m_dbIdx <= 0)
            {
                SelectorData.MyData.SetNewDeck(res);
                MissionManager.UpdateMission(MISSION_TYPE.NEW_DECK, 0, 1, false);
            }
            else
            {
                SelectorData.MyData.ChangeDeckInfo(res);
            }
        }

        return result;
    }
}
