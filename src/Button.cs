using UnityEngine;
using System.Collections;

/// <summary>
/// Plays effects being called if the button is pressed
/// </summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// Link your effects here!
    /// </summary>
    public Transform effectToPlay;
    public Vector3 effectPos;
    public float effectAngle;

    private void OnMouseDown()
    {
        StartCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
        // The effect spawns 0.4 seconds after the click, and each click starts its own delayed
        // spawn.
        yield return new WaitForSeconds(0.4f);
        Instantiate(effectToPlay, effectPos, Quaternion.Euler(effectAngle, 0, 0));
    }
}
