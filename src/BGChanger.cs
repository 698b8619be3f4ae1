/*
 * Owns this renderer's material and runs at most one background effect of each type on it. The
 * Change methods fetch or create the effect component, configure it and start it. LateUpdate
 * advances every active effect by the frame time and, once an effect reports it is done, exits it
 * and destroys its component.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Renderer))]
public class BGChanger:MonoBehaviour
{
	Material m_material;

	Dictionary<System.Type, BgEffectBase> m_effects = new Dictionary<System.Type, BgEffectBase>();
	List<System.Type> m_removed = new List<System.Type>();
	List<BgEffectBase> m_finished = new List<BgEffectBase>();

	void Awake()
	{
		m_material = renderer.material;	
	}

	void LateUpdate()
	{
		foreach( var effect in m_effects )
		{
			if( false == effect.Value.DoUpdate( Time.deltaTime ) )
			{
				m_removed.Add( effect.Key );
			}
		}
		// Finished effects are removed after the loop because the dictionary can't change while it
		// is being enumerated. Exit and destroy happen only after removal.
		m_finished.Clear();
		foreach( var remove in m_removed )
		{
			m_finished.Add( m_effects[remove] );
			m_effects.Remove( remove );
		}
		m_removed.Clear();
		foreach( var finished in m_finished )
		{
			finished.DoExit();
			Destroy( finished );
		}
		m_finished.Clear();
	}

	public void ChangeBGTexture( Texture2D targetTex, float fadeTime = 0f, System.Action action = null )
	{
		BETextureBlend targetEffect = GetEffector<BETextureBlend>();
		targetEffect.Set( m_material, targetTex, fadeTime, action );
		targetEffect.DoEnter();
	}

	public void ChangeBGColor( Color to, float fadeTime, System.Action action = null )
	{
		BEColorChange targetEffect = GetEffector<BEColorChange>();
		targetEffect.Set( m_material, to, fadeTime, action );
		targetEffect.DoEnter();
	}

	public void ChangeSaturation( float to, float fadeTime, System.Action action = null )
	{
		BESaturation targetEffect = GetEffector<BESaturation>();
		targetEffect.Set( m_material, to, fadeTime, action );
		targetEffect.DoEnter();
	}

	public T GetEffector<T>() where T : BgEffectBase
	{
		BgEffectBase result = null;

		// Restarting a running type ends it first, so its pending callback fires before the new
		// settings replace it.
		if( m_effects.TryGetValue( typeof( T ), out result ) )
		{
			result.DoExit();
		}
		else
		{
			result = gameObject.AddComponent<T>();
			m_effects.Add( typeof(T), result );
		}

		return result as T;
	}

	void OnDestroy()
	{
		m_material = null;
	}
}
