/*
 * Keeps an NGUI UIRoot's manualHeight, and a centred rectangle at the reference aspect ratio, in
 * step with the screen size. Awake caches the UIRoot on the same GameObject and computes once.
 * Update computes again only when the pixel size differs from the size stored by the last
 * computation.
 */
using UnityEngine;

public class ResloutionFix : MonoBehaviour
{
    /// <summary>
    /// The reference design size. Its width-to-height ratio decides which screen axis limits the
    /// fitted rectangle.
    /// </summary>
    public static   Vector2 defaultResolution   =   new Vector2( 1706, 960 );

    private         Rect    m_screenRect        =   new Rect();
    private         Vector2 m_oldScreenSize     =   Vector2.zero;

    private         UIRoot  m_root              =   null;

    public          Rect ScreenRect
    {
        get { return m_screenRect; }
    }

    void Awake()
    {
        m_root =  GetComponent< UIRoot >();
        _CalcManualHeight();
    }

    void Update()
    {
        if( !Mathf.Approximately( m_oldScreenSize.x, Screen.width) ||
            !Mathf.Approximately( m_oldScreenSize.y, Screen.height ) )
        {
            _CalcManualHeight();
        }
    }

    private void _CalcManualHeight()
    {
        float ratio     = defaultResolution.x / defaultResolution.y;
        float newRatio  = (float)Screen.width / Screen.height;

        // Screen wider than the reference, e.g. 2560x1080: manualHeight is 1706/ratio, rounded to
        // 960. The rect is 1080 high and about 1919 wide, with x about 320.
        if( ratio < newRatio )
        {
            m_root.manualHeight = (int)((Screen.height * defaultResolution.x / (Screen.height * ratio)) + 0.5f);

            m_screenRect.height = Screen.height;
            m_screenRect.width  = Screen.height * ratio;
            m_screenRect.x      = ( Screen.width - m_screenRect.width ) * 0.5f;
            m_screenRect.y      = 0;
        }
        else
        {
            // Screen narrower or equal, e.g. 1024x768: manualHeight is 768*1706/1024 = 1279.5,
            // which rounds to 1280. The rect is 1024 wide and about 576 high, with y about 96.
            m_root.manualHeight = (int)((Screen.height * defaultResolution.x / Screen.width) + 0.5f);

            m_screenRect.height = Screen.width / ratio;
            m_screenRect.width  = Screen.width;
            m_screenRect.x      = 0;
            m_screenRect.y      = ( Screen.height - m_screenRect.height ) * 0.5f;
        }

        // Stored last, so Update skips further work until the screen size changes again.
        m_oldScreenSize = new Vector2( Screen.width, Screen.height );
    }
}
