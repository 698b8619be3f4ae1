/*
 * Spell or arts card backed by a spell table row. The constructor passes identity to SetInfo,
 * which calls LoadTable to fetch the row, parse the element and the element limit, and set the
 * card type from the row's type string. When no row was found, most properties fall back to
 * defaults, while MaxLevel still asks the max-level table with rarity 0.
 */
using System;
using UnityEngine;

public class SpellCard : CardBase
{
    public ELEMENTAL _limitElemental;
    public CardSpell_Data_Param _param; 

    public SpellCard() { }
    public SpellCard( long uidx, int idx, int lv, int lockState = 0 ) 
    {
        SetInfo( uidx, idx, lv, lockState == 1 );
    }

    public override void Copy(CardBase card)
    {
        base.Copy(card);

        SpellCard temp = card as SpellCard;

        _param = temp._param;
    }

    public override int Cost { get { return _param != null ? (int)_param.cost : 0; } }

    public override void LoadTable()
    {        
        _param = SelectorDB.Instance.GetParam<CardSpell_Data_Param>(_idx);        
        // Without a table row only the card type is set. Rarity, Cost, ResPath, Price, Name and
        // DeckCardLimit then fall back to defaults.
        if (_param == null)
        {
            _cardType = UIUtil.GetCardType(_idx);
            Debug.LogError(string.Format("Can't found Spell&Arts Table (Idx : {0})", _idx));
            return;
        }
        
        _elemental = (ELEMENTAL)Enum.Parse(typeof(ELEMENTAL), _param.elemetal.ToUpper());
        // An element limit that names no ELEMENTAL value becomes NONE instead of throwing.
        if(Enum.IsDefined(typeof(ELEMENTAL), _param.colorlimit.ToUpper()))
             _limitElemental = (ELEMENTAL)Enum.Parse(typeof(ELEMENTAL), _param.colorlimit.ToUpper());
        else
            _limitElemental = ELEMENTAL.NONE;

        // When a row exists, its type string decides the type, not the index lookup used in the
        // fallback above.
        SetCardType(_param.card_type);
    }


    public override RARITY Rarity { get { return (RARITY)(_param != null ? _param.rarity : 0); } }
    public override int MaxLevel
    {
        get
        {
            // Spell and arts cards share one cap per rarity, taken from the ArtSpellMaxLv row.
            MaxLevel_Data_Param param = SelectorDB.Instance.GetParam<MaxLevel_Data_Param>((int)Rarity, "ArtSpellMaxLv");
            return param.maxLv;
        }
    }

    public override string ResPath { get { return _param != null ? _param.cardimg_id : string.Empty; } }
    public override string Name { get { return _param != null ? _param.name_jp : string.Empty; } }

    public override int Price { get { return _param != null ? (int)_param.sell : 0; } }
    public override ELEMENTAL LimitElement { get { return _limitElemental; } }

    public override int DeckCardLimit { get { return _param != null ? _param.deck_card_limit : 0; } }
}
