// Stand-in for the RippleEffect image effect (water ripples on the camera image); nothing is drawn, only its settings are kept.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RippleEffect : MonoBehaviour
{
	public float refractionStrength = 0.5f;
	public Color reflectionColor = Color.gray;
	public float reflectionStrength = 0.7f;
	public float waveSpeed = 1.25f;
	public float dropInterval = 0.5f;
	public Shader shader;

	/// <summary>Starts a ripple at the position (0..1 of the screen); nothing is drawn.</summary>
	public void Emit (Vector2 position) { }
}
