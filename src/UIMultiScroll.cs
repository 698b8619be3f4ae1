/*
 * Gives several transforms a parallax vertical offset driven by the first transform's world
 * height. Awake records each starting local position, and every LateUpdate rebuilds the offsets
 * from those.
 */
using UnityEngine;

public class UIMultiScroll : MonoBehaviour
{
    public Transform[] transforms;
    Vector3[] oriLocalPos;
    public float delta = 0.1f;

    void Awake()
    {
        oriLocalPos = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; ++i)
        {
            oriLocalPos[i] = transforms[i].localPosition;
        }
    }

    void LateUpdate()
    {
        Vector3 pos = transforms[0].position;
        float start = 1.0f;
        for (int i = 0; i < transforms.Length; ++i)
        {
            // The factor grows by delta per item, so with delta 0.1 the third item moves 1.2 times
            // the reference height.
            transforms[i].localPosition = new Vector3(oriLocalPos[i].x, oriLocalPos[i].y + pos.y * start, oriLocalPos[i].z);
            start += delta;
        }
    }
}
