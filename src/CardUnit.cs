/*
 * Drives one card's on-screen view: a card sprite with cost, name and level labels, a glow, a WP
 * charge overlay, and a separately instanced illustration that replaces the sprite while the card
 * is selected. setLevel stores the card type string ("sign", "arts" or other), which Start,
 * CreateIllust, setSelected, setSpellSelected and setVisible read later, so it should run first.
 * CreateIllust must run before any method that touches the illustration, because _IllustObj stays
 * null until then. _IsWPOvered, set by the two WP methods, stops setSpellSelected from moving the
 * illustration.
 */
using UnityEngine;

public class CardUnit : MonoBehaviour {

    CardIllust                      _IllustObj;
    public UISprite                 _WpCharge;
    public SpriteRenderer           _sprCard;
    /// <summary>
    /// Five level pips. setLevel, setDepth and setColor all index 0 to 4, so the array needs at
    /// least five entries.
    /// </summary>
    public SpriteRenderer[]         _sprLevel = new SpriteRenderer[5];
    public SpriteRenderer           _sprGlow;
    public TextMesh                 _lbCost;
    public TextMesh                 _lbLevel;
    public TextMesh                 _lbName;
    public GameObject               _LevelObj;
    public SpriteRenderer           _sprWP;
    public SkeletonAnimation        _EffectAni;

    GUIOutlinedText                 _Text;
    string                          _strType;

    /// <summary>
    /// True while the WP layout owns the illustration's position and scale; setSpellSelected does
    /// nothing then.
    /// </summary>
    bool                            _IsWPOvered;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () 
    {
        // Arts cards never show a name label. This only takes effect if setLevel ran before Start.
        if( _strType == "arts" )
        {
            _lbName.gameObject.SetActive( false );
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    //########################
    // Logic Method
    //########################

    public void CreateIllust( CardBase pCardBase )
    {
        // Instantiates the illustration prefab as a child at the card's origin. Sign cards use
        // 0.75 scale and others use 0.5.
        _IllustObj = Instantiate( Resources.Load( "Prefabs/Card/CardIllust", typeof( CardIllust ) ) ) as CardIllust;
        _IllustObj.transform.parent = this.transform;
        _IllustObj.transform.localPosition = new Vector3( 0, 0, 0 );
        if( _strType != "sign" )
        {
            _IllustObj.transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f );
        }
        else
        {
            _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
        }

        // Level and skill level are passed minus the player's increase values, so a card at level
        // 7 with IncreasedLevel 2 asks for the level 5 illustration.
        _IllustObj.SetInfo( pCardBase._cardType, pCardBase._idx, pCardBase._level - SelectorData.MyData.IncreasedLevel, 
            pCardBase.SkillIdx, pCardBase.SkillLevel - SelectorData.MyData.IncreasedSkillLevel, pCardBase.IsWakeUped, pCardBase.Rebirth );
        
        // The illustration and the WP charge sprite both start hidden; setSelected and
        // setChargedEff reveal them.
        _IllustObj.gameObject.SetActive( false );
        _WpCharge.gameObject.SetActive( false );

        SelectorLog.Instance.DebugLog( "CardIllust Load Success!!" );
    }

    //========================
    // Card
    //========================
    public void setCardName( string strName )
    {
        string strTemp = string.Empty;

        // Names longer than six characters keep the first five plus "...", so "Crimson" (7
        // characters) becomes "Crims...". A six-character name is shown whole, and a null name
        // throws.
        if ( strName.Length > 6 )
        {
            strTemp = strName.Substring( 0, 5 ) + "...";
        }
        else
        {
            strTemp = strName;
        }

        _lbName.text = strTemp;
    }

    public void setTexture( string strName )
    {
        Sprite tex = UnitLoader.Instance.LoadCardImage( strName );

        // If the load fails, the current sprite is kept.
        if ( tex != null )
        {
            _sprCard.sprite = tex;
        }
    }

    public void setSelected( bool bSelect )
    {
        // Selecting swaps the card sprite for the illustration. Sign cards also lift it to y 320
        // at 0.75 scale, and deselecting returns them to the origin.
        if( bSelect )
        {
            _sprCard.gameObject.SetActive( false );
            _IllustObj.gameObject.SetActive( true );
            if( _strType == "sign" )
            {
                _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
                _IllustObj.transform.localPosition = new Vector3( 0.0f, 320.0f, 0 );
            }
        }
        else
        {
            if( _strType == "sign" )
            {
                _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
                _IllustObj.transform.localPosition = new Vector3( 0.0f, 0.0f, 0 );
            }
            _sprCard.gameObject.SetActive( true );
            _IllustObj.gameObject.SetActive( false );
        
        }
    }

    public void setSpellSelected( bool bSelect )
    {
        // For non-sign cards, selection raises the illustration to y 320 at 0.75 scale and
        // deselection puts it at y 150 at 0.5 scale. Sign cards stay where setSelected placed
        // them.
        if( !_IsWPOvered )
        {
            if( bSelect )
            {
                if( _strType != "sign" )
                {
                    _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
                    _IllustObj.transform.localPosition = new Vector3( 0.0f, 320.0f, 0 );
                }
            }
            else
            {
                if( _strType != "sign" )
                {
                    _IllustObj.transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f );
                    _IllustObj.transform.localPosition = new Vector3( 0, 150.0f, 0 );
                }
            }
        }
    }

    public void setSpellAlpha( float fColor )
    {
        // Expects a UIPanel on the illustration prefab; its alpha fades the whole illustration.
        UIPanel pPanel = _IllustObj.gameObject.GetComponent<UIPanel>();
        pPanel.alpha = fColor;
    }

    //=== Level Manage ===
    public void setLevel( string strType, int nLevel )
    {
        _lbLevel.text = nLevel.ToString();
        // The stored type drives the visibility and layout choices made later in this class.
        _strType = strType;

        if( strType == "sign" )
        {
            _lbLevel.gameObject.SetActive( false );
            _LevelObj.gameObject.SetActive( true );

            // Sign cards light one pip per level from the left, so level 3 turns on pips 0 to 2;
            // any level above 5 lights all five.
            for( int i = 0; i < 5; ++i )
            {
                if( i < nLevel )
                {
                    _sprLevel[i].gameObject.SetActive( true );
                }
                else
                {
                    _sprLevel[i].gameObject.SetActive( false );
                }
            }
        }
        else if( strType == "arts" )
        {
            _lbLevel.gameObject.SetActive( true );
            _LevelObj.gameObject.SetActive( false );
        }
        else
        {
            _lbLevel.gameObject.SetActive( false );
            _LevelObj.gameObject.SetActive( false );
        }
    }

    //=== Image Manage ===
    public void setGlow( bool bActive )
    {
        _sprGlow.gameObject.SetActive( bActive );
    }

    public void setFortune( bool bActive )
    {

    }

    public void setCost( int nCost )
    {
        _lbCost.text = nCost.ToString() ;
    }

    public void setDepth( int nDepth )
    {
        // Depth maps to negative z: nDepth 10 puts the card at z -10 and the glow and pips at z
        // -9.
        _sprCard.transform.localPosition = new Vector3( 0, 0, -nDepth );
        _sprGlow.transform.localPosition = new Vector3( 0, 0, -nDepth + 1 );

      

        for (int i = 0; i < 5; ++i )
        {
            _sprLevel[i].transform.localPosition = new Vector3( 0, 0, -nDepth + 1 );
        }
 
    }

    public void setColor( Color color )
    {
        // The glow, WP sprites and illustration keep their own colors.
        _sprCard.color = color;
        _lbLevel.color = color;
        _lbName.color = color;
        _lbCost.color = color;
        for( int i = 0; i < 5; ++i )
        {
            _sprLevel[i].color = color;
        }    
    }

    //============================
    // WP Effect
    //============================
    public void setChargedEff( bool bCharge )
    {
        // Charging shows the WP sprites and shrinks the illustration to 0.5 at the origin. Ending
        // the charge restores the 0.75 layout at y 320. In both cases _IsWPOvered follows bCharge.
        _sprWP.gameObject.SetActive( bCharge );
        _WpCharge.gameObject.SetActive( bCharge );

        if( bCharge )
        {
            _IllustObj.transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f );
            _IllustObj.transform.localPosition = new Vector3( 0, 0, 0 );
            _IsWPOvered = true;
        }
        else
        {
            _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
            _IllustObj.transform.localPosition = new Vector3( 0, 320.0f, 0 );
            _IsWPOvered = false;
        }
    }

    public void setWpOvered( bool bOver )
    {
        // Uses the same layout switch as setChargedEff, but always hides both WP sprites.
        _sprWP.gameObject.SetActive( false );
        _WpCharge.gameObject.SetActive( false );

        if( bOver )
        {
            _IllustObj.transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f );
            _IllustObj.transform.localPosition = new Vector3( 0, 0, 0 );
            _IsWPOvered = true;
        }
        else
        {
            _IllustObj.transform.localScale = new Vector3( 0.75f, 0.75f, 1.0f );
            _IllustObj.transform.localPosition = new Vector3( 0, 320.0f, 0 );
            _IsWPOvered = false;
        }
    }

    //===============================
    // Effect Manage
    //===============================
    public void ShowEffect()
    {
        _EffectAni.gameObject.SetActive( true );
        // Plays the "animation" clip once; nothing here hides the effect object afterwards.
        _EffectAni.loop = false;
        _EffectAni.AnimationName = "animation";
    }

    public void setVisible( bool bShow )
    {
        if( bShow )
        {
            // A shown card displays its cost, level pips and, for sign cards only, its name. A
            // hidden card turns all four off.
            _lbLevel.gameObject.SetActive( false );
            _lbCost.gameObject.SetActive( true );
            if ( _strType == "sign" )
            {
                _lbName.gameObject.SetActive( true );
            }
            else
            {
                _lbName.gameObject.SetActive( false );                
            }
            _LevelObj.gameObject.SetActive( true );
        }
        else
        {
            _lbLevel.gameObject.SetActive( false );
            _lbCost.gameObject.SetActive( false );
            _lbName.gameObject.SetActive( false );
            _LevelObj.gameObject.SetActive( false );
        }

        // This block runs whatever bShow is, so the level display follows the card type even when
        // hiding: arts cards show the numeric label and sign cards show the pips.
        if ( _strType == "sign" )
        {
            _lbLevel.gameObject.SetActive( false );
            _LevelObj.gameObject.SetActive( true );
        }
        else if( _strType == "arts" )
        {
            _lbLevel.gameObject.SetActive( true );
            _LevelObj.gameObject.SetActive( false );
        }
        else
        {
            _lbLevel.gameObject.SetActive( false );
            _LevelObj.gameObject.SetActive( false );
        }
    }
}
