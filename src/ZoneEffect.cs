/*
 * Shows a zone marker at a given position: either a range-scaled global zone or a single-target
 * zone, textured by element. Each Show method returns early if the object is already active. Each
 * Hide method resets the back sprite's scale to one before deactivating, so the next
 * ShowGlobalZone scales from one again.
 */
using UnityEngine;

public class ZoneEffect : MonoBehaviour 
{
    public SpriteRenderer _Back;

    float _Time;

    void Start()
    {

    }

    void Update()
    {

    }

    public void MoveTo( Vector2 v2Pos )
    {
        this.transform.position = new Vector3( v2Pos.x, v2Pos.y, 0 );
    }

    public void ShowGlobalZone( string strElemental, float fRange )
    {
        if ( this.gameObject.activeInHierarchy )
        {
            return;
        }
        this.gameObject.SetActive( true );

        setTexture( strElemental, false );
        Vector3 v3 = new Vector3( fRange / 100.0f, fRange / 100.0f );
        // Multiplies the current x scale by fRange / 100 on both axes, so range 250 on a unit
        // scale gives 2.5 by 2.5. z becomes 0.
        _Back.transform.localScale = new Vector3( _Back.transform.localScale.x * v3.x, _Back.transform.localScale.x * v3.x );
    }

    public void HideGlobalZone()
    {
        if ( !this.gameObject.activeInHierarchy )
        {
            return;
        }
        _Back.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        this.gameObject.SetActive( false );
    }

    public void ShowTargetZone( string strElemental )
    {
        if ( this.gameObject.activeInHierarchy )
        {
            return;
        }
        this.gameObject.SetActive( true );
        setTexture( strElemental, true );
    }

    public void HideTargetZone()
    {
        if ( !this.gameObject.activeInHierarchy )
        {
            return;
        }
        _Back.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        this.gameObject.SetActive( false );
    }

    void setTexture( string Elemental, bool bTarget )
    {
        Sprite texBack = new Sprite();
        string strBack = string.Empty;
        string strTarget = string.Empty;

        // Unknown elements add no suffix, and target zones append "_single", so a red target loads
        // "spellarts_callingzone_red_single".
        switch( Elemental )
        {
            case "blue":    strBack = "_blue"; break;
            case "red":     strBack = "_red"; break;
            case "white":   strBack = "_white"; break;
            default: break;
        }

        if ( bTarget )
        {
            strTarget = "_single";
        }

        texBack = Resources.Load<Sprite>( "Textures/03_SummonZone/spellarts_callingzone" + strBack + strTarget );

        // If the sprite is missing, the previous one stays in place.
        if ( texBack != null )
        {
            _Back.sprite = texBack;
        }
    }
}
