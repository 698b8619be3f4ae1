/*
 * Shows a level as a row of sprites: the first level bars get the filled sprite and the rest the
 * empty one. Out-of-range levels are logged, then clamped to 0 or the bar count.
 */
using UnityEngine;

public class SkillBarCtrl : MonoBehaviour {
    public UISprite[] goBars;
    public string emptySprName;
    public string filledSprName;

    public void Set(int level, string desc = "")
    {
        if (level < 0 || level > goBars.Length)
        {
            Debug.LogError(level);
        }

        if (level >= goBars.Length)
        {
            level = goBars.Length;
        }

        for (int i = 0; i < level; ++i)
        {
            goBars[i].spriteName = filledSprName;
        }

        // A negative level skips the fill loop and becomes 0, so every bar shows empty.
        if (level < 0) level = 0;
        for (int i = level; i < goBars.Length; ++i)
        {
            goBars[i].spriteName = emptySprName;
        }
    }
}
