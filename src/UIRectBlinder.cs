/*
 * Darkens the area around a single rectangle using nine sprites in a 3x3 layout, indexed by
 * SPRITE. Show with a rectangle activates all nine and places the centre over the hole. It sizes
 * the eight outer pieces so they reach the bounds given by the half sizes, which SetMaxSize can
 * change. The parameterless Show hides all nine and uses only the top sprite as one cover of the
 * full bounds.
 */
using UnityEngine;

public class UIRectBlinder : MonoBehaviour
{
    /// <summary>
    /// The sprites array must be in this same order, because each piece is reached by casting its
    /// name to an index.
    /// </summary>
    public enum SPRITE
    {
        TL, T, TR, L, C, R, BL, B, BR,
    }

    /// <summary>
    /// These are half extents, and SetMaxSize stores its arguments directly as these half sizes.
    /// </summary>
    int m_maxHalfHeight = 500;
    int m_maxHalfWidth = 1000;

    public int m_X = 0;
    public int m_Y = 0;
    public int m_Width = 0;
    public int m_Height = 0;

    public UISprite[] sprites; // 3x3 segment

    void OnEnable()
    {
    }

    public void Show()
    {
        Hide();
        NGUITools.SetActive( sprites[( int )SPRITE.T].gameObject, true );
        sprites[( int )SPRITE.T].transform.localPosition = new Vector3( 0, -480 );
        sprites[( int )SPRITE.T].width = m_maxHalfWidth * 2;
        // Doubling the half sizes makes the single sprite span the whole 2000 x 1000 area by
        // default.
        sprites[( int )SPRITE.T].height = m_maxHalfHeight * 2;
    }
    public void Hide()
    {
        foreach( var sprite in sprites )
            NGUITools.SetActive( sprite.gameObject, false );
    }

    public void SetMaxSize( int width, int height )
    {
        m_maxHalfHeight = height;
        m_maxHalfWidth = width;
    }

    public void Show( int x, int y, int width, int height )
    {
        foreach( var sprite in sprites )
            NGUITools.SetActive( sprite.gameObject, true );
        
        // Halves are truncated, so an odd width of 101 gives 50 on each side. For x=0, y=0, width
        // 200, height 100, the edges are upY 50, downY -50, leftX -100 and rightX 100.
        int halfHeight = ( int )( height * 0.5f );
        int halfWidth = ( int )( width * 0.5f );
        int upY = y + halfHeight;
        int downY = y - halfHeight;
        int leftX = x - halfWidth;
        int rightX = x + halfWidth;

        sprites[( int )SPRITE.C].transform.localPosition = new Vector3( x, y );
        sprites[( int )SPRITE.C].height = height;
        sprites[( int )SPRITE.C].width = width;

        sprites[( int )SPRITE.T].transform.localPosition = new Vector3( x, upY );
        // Top pieces fill from the hole up to the bound: 500 - 50 = 450 in the example. A hole
        // reaching past the bound gives zero or negative sizes.
        sprites[( int )SPRITE.T].height = m_maxHalfHeight - upY;
        sprites[( int )SPRITE.T].width = width;

        sprites[( int )SPRITE.TL].transform.localPosition = new Vector3( leftX, upY );
        sprites[( int )SPRITE.TL].height = m_maxHalfHeight - upY;
        // Left pieces fill from the bound to the hole: 1000 + (-100) = 900 in the example.
        sprites[( int )SPRITE.TL].width = m_maxHalfWidth + leftX;

        sprites[( int )SPRITE.TR].transform.localPosition = new Vector3( rightX, upY );
        sprites[( int )SPRITE.TR].height = m_maxHalfHeight - upY;
        sprites[( int )SPRITE.TR].width = m_maxHalfWidth - rightX;

        sprites[( int )SPRITE.B].transform.localPosition = new Vector3( x, downY );
        // Bottom pieces use the bound plus downY: 500 + (-50) = 450 in the example.
        sprites[( int )SPRITE.B].height = m_maxHalfHeight + downY;
        sprites[( int )SPRITE.B].width = width;

        sprites[( int )SPRITE.BL].transform.localPosition = new Vector3( leftX, downY );
        sprites[( int )SPRITE.BL].height = m_maxHalfHeight + downY;
        sprites[( int )SPRITE.BL].width = m_maxHalfWidth + leftX;

        sprites[( int )SPRITE.BR].transform.localPosition = new Vector3( rightX, downY );
        sprites[( int )SPRITE.BR].height = m_maxHalfHeight + downY;
        sprites[( int )SPRITE.BR].width = m_maxHalfWidth - rightX;

        sprites[( int )SPRITE.L].transform.localPosition = new Vector3( leftX, y );
        sprites[( int )SPRITE.L].height = height;
        sprites[( int )SPRITE.L].width = m_maxHalfWidth + leftX;

        sprites[( int )SPRITE.R].transform.localPosition = new Vector3( rightX, y );
        sprites[( int )SPRITE.R].height = height;
        sprites[( int )SPRITE.R].width = m_maxHalfWidth - rightX;
    }
}
