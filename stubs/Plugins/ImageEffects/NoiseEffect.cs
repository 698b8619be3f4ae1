// Stand-in for the Standard Assets image effect NoiseEffect (film grain and scratches); nothing is drawn, only its settings are kept.
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class NoiseEffect : MonoBehaviour
{
	public bool monochrome = true;
	public float grainIntensityMin = 0.1f;
	public float grainIntensityMax = 0.2f;
	public float grainSize = 2.0f;
	public float scratchIntensityMin = 0.05f;
	public float scratchIntensityMax = 0.25f;
	public float scratchFPS = 10.0f;
	public float scratchJitter = 0.01f;
	public Texture grainTexture;
	public Texture scratchTexture;
	public Shader shaderRGB;
	public Shader shaderYUV;
}
