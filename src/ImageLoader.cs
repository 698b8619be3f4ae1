/*
 * Loads a Texture2D through ResourceMng and applies it to whichever of a mesh renderer, a renderer
 * and a UITexture are assigned. ReleaseTexture frees the held load and blanks all three, and it
 * runs again on destroy.
 */
using UnityEngine;

/// <summary>
/// MeshRenderer에 이미지를 붙여주는 컴포넌트
/// </summary>
public class ImageLoader : MonoBehaviour
{
	public MeshRenderer meshRd;
    public Renderer rd;
	public UITexture uiTexture;
	public bool makePixelPerfect;

	string m_texturePath = string.Empty;
	string m_textureName = string.Empty;
	int m_instanceIdx = 0;

	public void LoadTexture(string _path, string _name)
	{
		// An empty name returns before any release, so the current texture stays.
		if ( string.IsNullOrEmpty(_name) )
			return;

		ReleaseTexture();

		m_texturePath = _path;
		m_textureName = _name;
		m_instanceIdx = ResourceMng.Load<Texture2D>(_path, _name, SetTexture);
	}

	public void CheckAndResetImage()
	{
		if ( m_instanceIdx > 0 )
			ReleaseTexture();
	}

	public void ReleaseTexture()
	{
		if (m_instanceIdx != 0)
			ResourceMng.SafeRelease(m_texturePath, m_textureName, m_instanceIdx);

		m_instanceIdx = 0;

		// sharedMaterial changes the material shared by every renderer using it, while rd.material
		// below works on that renderer's own material instance.
		if (meshRd != null)
			meshRd.sharedMaterial.mainTexture = null;

		if (uiTexture != null)
            uiTexture.mainTexture = null;

        if(rd != null)
            rd.material.mainTexture = null;
	}

	public void SetTexture(Object obj)
	{
		if (meshRd != null)
			meshRd.sharedMaterial.mainTexture = obj as Texture2D;

		if (uiTexture != null)
		{
            uiTexture.mainTexture = obj as Texture2D;
		
			if (makePixelPerfect)
				uiTexture.MakePixelPerfect();
		}

        if (rd != null)
	    {
	       rd.material.mainTexture = obj as Texture2D;
	    }
	}

	void OnDestroy()
	{
		ReleaseTexture();
	}
}
