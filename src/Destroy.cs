/*
 * Destroys its own GameObject a set number of seconds after it wakes, two by default.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float lifetime = 2.0f;

    void Awake()
    {
        Destroy(gameObject, lifetime);
    }
}
