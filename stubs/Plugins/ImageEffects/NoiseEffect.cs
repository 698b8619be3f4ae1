// Stand-in for the Standard Assets image effect NoiseEffect (film grain and scratches); nothing is drawn.
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class NoiseEffect : MonoBehaviour
{
}
