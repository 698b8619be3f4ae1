// Stand-in for the RippleEffect image effect (water ripples on the camera image); nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RippleEffect : MonoBehaviour
{
}
