/*
 * Fades a full-screen sprite with its required TweenAlpha and runs one callback when the tween
 * ends. StartAlphaFade tints the sprite, sets up the tween and stores the callback; the tween's
 * finish event, registered in Awake, first frees memory and then hands that callback back exactly
 * once.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TweenAlpha))]
[RequireComponent(typeof(UISprite))]
public class UIFadeSprite : MonoBehaviour
{
    UISprite    m_sprFade    = null;
    TweenAlpha  m_tweenAlpha = null;
    
    System.Action m_callBack = null;
    
    void Awake()
    {
        m_sprFade    = gameObject.GetComponent<UISprite>();
        m_tweenAlpha = gameObject.GetComponent<TweenAlpha>();

        // Registered once here, so every tween finish goes through _OnFinish, including tweens
        // started by other code.
        m_tweenAlpha.AddOnFinished(new EventDelegate.Callback(_OnFinish));
    }

    void _OnFinish()
    {
        // The callback is cleared as it runs, so a second tween finish without a new
        // StartAlphaFade does nothing.
        if (m_callBack != null)
        {
            Die();
            // The callback is copied and cleared before the call, so if it starts another fade,
            // the new callback it stores is not wiped.
            System.Action callBack = m_callBack;
            m_callBack = null;
            callBack();
        }
    }

    public void StartAlphaFade(Color fadeColor, bool isFadeIn, float duration, float delay, System.Action OnFadeFinish)
    {
        m_callBack = null;

        if (m_callBack != null)
        {
            Debug.LogError("callBack is not null !!!");
            m_callBack();
            m_callBack = null;
        }

        m_callBack = OnFadeFinish;
        
        m_sprFade.color = fadeColor;

        m_tweenAlpha.delay = delay;
        m_tweenAlpha.duration = duration;

        // Fading in lowers the tint from its own alpha to zero, revealing the scene; fading out
        // raises it from zero to the tint's alpha.
        if (isFadeIn)
        {
            m_tweenAlpha.from = fadeColor.a;
            m_tweenAlpha.to = 0f;
        }
        else
        {
            m_tweenAlpha.from = 0f;
            m_tweenAlpha.to = fadeColor.a;
        }
        // Resetting first makes a fade restart from its start value even if a previous fade is
        // still running.
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.PlayForward();
    }

    void Die()
    {
        // Runs only when a fade finishes with a callback waiting, forcing a garbage collection and
        // unloading assets no longer referenced.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
