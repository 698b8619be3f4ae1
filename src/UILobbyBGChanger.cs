/*
 * Picks the lobby backdrop for the local hour and cross-fades to it from the one before. hours
 * holds the start hours of morning, afternoon and night in order, and textures is indexed by
 * LOBBY_BG, so it needs at least three entries of each. OnEnable decides whether a fade is needed
 * by comparing the current period with m_lastBG; Change shows the previous backdrop, waits, then
 * fades alpha from it to the new one.
 */
using System;
using System.Collections;
using UnityEngine;

public class UILobbyBGChanger : MonoBehaviour
{
    public enum LOBBY_BG
    {
        MORNING,
        AFTERNOON,
        NIGHT,
    }

    public UITexture[]  textures;
    public int[]        hours;

    /// <summary>
    /// Starts as MORNING, and the first enable always fades because m_needFade begins true.
    /// </summary>
    LOBBY_BG            m_lastBG;
    DateTime            m_lastTime;

    public float        m_fadeTime  = 2f;
    public float        m_fadeDelay = 3f;

    bool                m_needFade  = true;

    void OnEnable()
    {
        // A period change while the lobby was hidden forces a fade the next time it is shown.
        if (m_lastBG != GetCurrent())
        {
            m_needFade = true;
        }


        if (m_needFade)
        {
            int hour = DateTime.Now.Hour;

            // 낮.

            if (hour >= hours[1] && hour < hours[2])
            {
                StartCoroutine(Change(LOBBY_BG.MORNING, LOBBY_BG.AFTERNOON));
            }
            // 아침.
            else if (hour >= hours[0] && hour < hours[1])
            {
                StartCoroutine(Change(LOBBY_BG.NIGHT    , LOBBY_BG.MORNING));
            }
            // 밤
            else
            {
                StartCoroutine(Change(LOBBY_BG.AFTERNOON, LOBBY_BG.NIGHT));
            }

            m_needFade = false;
        }
        else
        {
            // No fade needed: only the last backdrop is shown, at full alpha.
            foreach (UITexture tex in textures)
            {
                NGUITools.SetActive(tex.gameObject, false);
            }
            NGUITools.SetActive(textures[(int)m_lastBG].gameObject, true);
            textures[(int)m_lastBG].alpha = 1f;
        }
    }

    LOBBY_BG GetCurrent()
    {
        int hour = DateTime.Now.Hour;

        // 낮.
        if (hour >= hours[1] && hour < hours[2])
        {
            return LOBBY_BG.AFTERNOON;
        }
        else if (hour >= hours[0] && hour < hours[1])
        {
            return LOBBY_BG.MORNING;
        }
        return LOBBY_BG.NIGHT;

    }

    IEnumerator Change(LOBBY_BG cur, LOBBY_BG target)
    {
        // disable 
        foreach(UITexture tex in textures)
        {
            NGUITools.SetActive(tex.gameObject, false);
        }

        NGUITools.SetActive(textures[(int)cur].gameObject, true);
        // The target is recorded before the delay, so if the object is disabled mid-fade, the next
        // enable with no period change shows the target directly.
        m_lastBG = target;
        textures[(int)cur].alpha = 1f;
        yield return new WaitForSeconds(m_fadeDelay);
        NGUITools.SetActive(textures[(int)target].gameObject, true);
        float elapedTime    = 0f;
        float invertTime    = 1f / m_fadeTime;
        while (elapedTime < m_fadeTime)
        {
            elapedTime += Time.deltaTime;
            // Both alphas are linear in elapsed time; with m_fadeTime 2, after 1 second each
            // texture is at 0.5.
            textures[(int)cur].alpha    = (m_fadeTime - elapedTime) * invertTime;
            textures[(int)target].alpha = elapedTime * invertTime;
            yield return null;

        }
        NGUITools.SetActive(textures[(int)cur].gameObject, false);
        textures[(int)target].alpha = 1f;
    }

}
