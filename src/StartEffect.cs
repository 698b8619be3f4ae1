/*
 * Shows either the opening animation or the start animation for about two seconds. ShowOpen and
 * ShowStart activate their animation, reset the timer and record in _IsOpen which one is playing.
 * Update hides that one once the timer passes two seconds and sets _IsEndOpen.
 */
using UnityEngine;

public class StartEffect : Master 
{
    public SkeletonAnimation _OpenAni;
    public SkeletonAnimation _StartAni;
    bool  _IsEndOpen;

    bool _IsOpen;   // Start Type - false, Open - true
    float _fStartTime;

    void Start()
    {

    }

    void Awake()
    {
        // Both animations start hidden until one of the Show methods runs.
        _OpenAni.gameObject.SetActive( false );
        _StartAni.gameObject.SetActive( false );
    }

    public void ShowOpen()
    {
        _IsEndOpen = false;
        _IsOpen = true;
        _fStartTime = 0.0f;

        _OpenAni.gameObject.SetActive( true );
        _OpenAni.loop = false;
        _OpenAni.AnimationName = "animation";
    }

    public void ShowStart()
    {
        _IsEndOpen = false;
        _IsOpen = false;
        _fStartTime = 0.0f;
        _StartAni.gameObject.SetActive( true );
        _StartAni.loop = false;
        _StartAni.AnimationName = "start";        
    }

    //================================
    // Function
    //================================
    void Update()
    {
        // The timer runs even when nothing is showing; ShowOpen and ShowStart reset it,
        // so the hide comes 2 seconds after the last Show call.
        _fStartTime += Time.deltaTime;

        if( _fStartTime > 2.0f )
        {
            _fStartTime = 0.0f;
            _IsEndOpen = true;

            // Only the animation chosen by the last Show call is hidden; if both were shown, the
            // other stays active.
            if( _IsOpen )
            {
                _OpenAni.loop = false;
                _OpenAni.gameObject.SetActive( false );
            }
            else
            {
                _StartAni.loop = false;
                _StartAni.gameObject.SetActive( false );                
            }
        }
    }
}
