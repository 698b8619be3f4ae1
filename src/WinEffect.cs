/*
 * Plays the one-shot "000_win" animation and reports when it is done. ShowStart activates the
 * animation and starts the timer. After three seconds Update hides it and sets the flag returned
 * by IsEndStart.
 */
using UnityEngine;

public class WinEffect : MonoBehaviour 
{
    public SkeletonAnimation _Ani;
    bool  _IsEndStart;

    bool _IsStart;  // Score Effect Start
    float _fStartTime;

    void Start()
    {

    }

    void Awake()
    {
        _IsEndStart = false;
        _IsStart = false;
        _Ani.gameObject.SetActive( false );
    }

    public void ShowStart()
    {
        _IsEndStart = false;
        _IsStart = true;
        _Ani.gameObject.SetActive( true );
        _Ani.loop = false;
        _Ani.AnimationName = "000_win";
    }

    public bool IsEndStart()
    {
        return _IsEndStart;
    }

    //================================
    // Function
    //================================
    void Update()
    {
        if( _IsStart )
        {
            _fStartTime += Time.deltaTime;

            if ( _fStartTime > 3.0f )
            {
                // The timer is reset only here, not in ShowStart, so each run starts from zero
                // after the previous one finished.
                _fStartTime = 0.0f;
                _IsEndStart = true;
                _IsStart = false;
                _Ani.loop = false;
                _Ani.AnimationName = string.Empty;
                _Ani.gameObject.SetActive( false );
            }
        }
    }

}
