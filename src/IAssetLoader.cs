/*
 * Base component that loads one asset through ResourceMng and hands the result to the subclass's
 * SetObject as a Component. It releases that asset again on reload or destroy, and a nonzero
 * m_instanceIdx marks that a load is held.
 */
using UnityEngine;

public abstract class IAssetLoader : MonoBehaviour
{
	int m_instanceIdx = 0;
	Component m_instance = null;

	string m_texturePath = string.Empty;
	string m_textureName = string.Empty;

	public void Load<T>(string _path, string _name) where T : UnityEngine.Object
	{
		// Releases any previous asset first so its index is not lost.
		ReleaseObject();

		m_texturePath = _path;
		m_textureName = _name;
		m_instanceIdx = ResourceMng.Load<T>(_path, _name, LoadEnd);
	}

	public void LoadEnd(Object obj)
	{
		m_instance = obj as Component;
		SetObject(m_instance);
	}

	public void ReleaseObject()
	{
		if (m_instanceIdx != 0)
			ResourceMng.SafeRelease(m_texturePath, m_textureName, m_instanceIdx, m_instance);

		m_texturePath = string.Empty;
		m_textureName = string.Empty;
		m_instance = null;
		m_instanceIdx = 0;
	}


	public abstract void SetObject(Component go);

	protected virtual void OnDestroy()
	{
		if (m_instanceIdx != 0)
			ReleaseObject();
	}
}
