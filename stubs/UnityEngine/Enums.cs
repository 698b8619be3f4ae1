// Stand-in for the Unity engine: the plain enums (SystemLanguage, HideFlags, FontStyle, texture and render enums, movie modes ...).
using System;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans = 0,
		English = 10,
		Hugarian = 18,
		Unknown = 42,
		Hungarian = 18
	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	/// <summary>
	/// FontStyle here has only Normal; Unity also defines Bold, Italic and BoldAndItalic.
	/// </summary>
	public enum FontStyle
	{
		Normal = 0
	}

	public enum TextAnchor
	{
		UpperLeft = 0
	}

	public enum FullScreenMovieControlMode
	{
		Full = 0,
		CancelOnInput = 2
	}

	public enum FullScreenMovieScalingMode
	{
		None = 0,
		AspectFit = 1
	}

	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Default = 7
	}

	public enum WrapMode
	{
		Once = 1,
		Default = 0,
		Clamp = 1
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum ParticleSystemRenderMode
	{
		Billboard = 0,
		Mesh = 4
	}

	public enum SpriteMeshType
	{
		FullRect = 0
	}
}
