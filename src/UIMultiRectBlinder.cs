/*
 * Darkens the area except several focus rectangles. Every distinct rectangle edge, plus the fixed
 * bounds, is collected on each axis and sorted, which splits the area into a grid of cells. Each
 * cell not lying wholly inside some rectangle gets a pooled blind sprite, and each rectangle gets
 * a pooled focus sprite. Set first returns the previous sprites to their pools, so it can be
 * called repeatedly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMultiRectBlinder : MonoBehaviour
{
    public ObjectPool blindSpritePool;
    public ObjectPool focusSpritePool;

    List<UISprite> m_listBlindSprites = new List<UISprite>();
    List<UISprite> m_listFocusSprites = new List<UISprite>();

    /// <summary>
    /// The grid spans -1000..1000 horizontally and -500..500 vertically.
    /// </summary>
    readonly int MAX_HALF_HEIGHT = 500;
    readonly int MAX_HALF_WIDTH = 1000;

    public void Set( RectOffset[] rects )
    {
        _Restore();
        _GenerateSprites( rects );
    }

    void _GenerateSprites( RectOffset[] rects )
    {
        // Duplicate coordinates are skipped, so no cell has zero width or height.
        m_xPos.Clear();
        m_yPos.Clear();
        foreach( var rt in rects )
        {
            _AddX( rt.left );
            _AddX( rt.right );
            _AddY( rt.top );
            _AddY( rt.bottom );
        }
        _AddX( -MAX_HALF_WIDTH );
        _AddX( MAX_HALF_WIDTH );
        _AddY( MAX_HALF_HEIGHT );
        _AddY( -MAX_HALF_HEIGHT );

        m_xPos.Sort();
        m_yPos.Sort();
        // For one rectangle with left -100, right 100, top 50 and bottom -50, the x values are
        // -1000, -100, 100, 1000 and the y values are -500, -50, 50, 500. That gives 9 cells: the
        // centre cell is skipped and 8 blind sprites are placed.
        for( int i = 0; i < m_xPos.Count - 1; ++i )
        {
            // Each sprite sits at the cell midpoint and is sized to the cell's span.
            float x = ( m_xPos[ i + 1 ] + m_xPos[ i ] ) * 0.5f;
            int width = m_xPos[ i + 1 ] - m_xPos[ i ];

            for( int j = 0; j < m_yPos.Count - 1; ++j )
            {
                float y = ( m_yPos[ j + 1 ] + m_yPos[ j ] ) * 0.5f;
                int height = m_yPos[ j + 1 ] - m_yPos[ j ];

                bool focused = false;
                foreach( var rt in rects )
                {
                    // A cell counts as focused when all four of its bounds lie inclusively within
                    // one rectangle. This expects left <= right and bottom <= top.
                    if( m_xPos[ i ] >= rt.left && m_xPos[ i ] <= rt.right &&
                        m_xPos[ i + 1 ] >= rt.left && m_xPos[ i + 1 ] <= rt.right &&
                        m_yPos[ j ] >= rt.bottom && m_yPos[ j ] <= rt.top &&
                        m_yPos[ j + 1 ] >= rt.bottom && m_yPos[ j + 1 ] <= rt.top )
                    {
                        focused = true;
                        break;
                    }
                }

                if( focused )
                    continue;

                var go = blindSpritePool.GetObject();
                var sp = go.GetComponent<UISprite>();
                sp.cachedTransform.localPosition = new Vector3( x, y, 0 );
                sp.cachedTransform.localScale = Vector3.one;
                sp.width = width;
                sp.height = height;
                NGUITools.SetActive( sp.gameObject, true );
                m_listBlindSprites.Add( sp );
            }
        }

        // Each focus sprite covers its whole rectangle. For the rectangle above, it is centred at
        // 0,0 with size 200 x 100.
        foreach( var rt in rects )
        {
            float x = ( rt.left + rt.right ) * 0.5f;
            float y = ( rt.top + rt.bottom ) * 0.5f;
            int width = rt.right - rt.left;
            int height = rt.top - rt.bottom;

            var go = focusSpritePool.GetObject();
            var sp = go.GetComponent<UISprite>();
            sp.cachedTransform.localPosition = new Vector3( x, y, 0 );
            sp.cachedTransform.localScale = Vector3.one;
            sp.width = width;
            sp.height = height;
            NGUITools.SetActive( sp.gameObject, true );
            m_listFocusSprites.Add( sp );
        }
    }

    void _Restore()
    {
        foreach( var sp in m_listBlindSprites )
        {
            blindSpritePool.Restore( sp.gameObject );
        }
        foreach( var sp in m_listFocusSprites )
        {
            focusSpritePool.Restore( sp.gameObject );
        }
        m_listBlindSprites.Clear();
        m_listFocusSprites.Clear();
    }

    List<int> m_xPos = new List<int>();
    List<int> m_yPos = new List<int>();

    /// <summary>
    /// Contains is a linear search, which keeps each coordinate once.
    /// </summary>
    void _AddX( int x )
    {
        if( m_xPos.Contains( x ) )
            return;
        m_xPos.Add( x );
    }
    void _AddY( int y )
    {
        if( m_yPos.Contains( y ) )
            return;
        m_yPos.Add( y );
    }
}
