/*
 * Shakes chosen scene objects with iTween. ReBuild pairs each SHAKE_TARGET flag with the inspector
 * array slot at the same position. DoShake runs a position or rotation shake on every object whose
 * flag is set in the mask, reusing one option table. iTween reports completion to _OnEndShake,
 * which fires and clears the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shaker : MonoBehaviour {


	public enum SHAKE_TARGET
	{
		BACKGROUND		= 1 << 0,
		DESCRIPTION		= 1 << 1,
		TITLE			= 1 << 2,
		CHARACTER_L		= 1 << 4,
		CHARACTER_C		= 1 << 5,
		CHARACTER_R		= 1 << 6,
	}
	public enum SHAKE_TYPE
	{
		POSITION = 0,
		ROTATION,
	}
	public GameObject[]	shakeTargets = new GameObject[System.Enum.GetValues( typeof( SHAKE_TARGET ) ).Length];
	Dictionary<SHAKE_TARGET, GameObject>	m_shakeTargetLists = new Dictionary<SHAKE_TARGET, GameObject>();

	Hashtable m_opt = new Hashtable();
	bool m_isAwaked = false;
	System.Action m_action;
	void Awake()
	{
		m_opt.Add( "amount", new Vector3( 0f, 0f, 0f ) );
		m_opt.Add( "time", 0.3f);
		m_opt.Add( "oncompletetarget", gameObject );
		m_opt.Add( "oncomplete", "_OnEndShake" );

		ReBuild();

		m_isAwaked = true;
	}

	public void DoShake( int targetMask, SHAKE_TYPE _shakeType, Vector3 _power, float _duration, System.Action action = null)
	{
		if( !m_isAwaked )
		{
			Awake();
		}
		ShakeFunc mFunc = null;
		if( _shakeType == SHAKE_TYPE.POSITION )
		{
			mFunc = iTween.ShakePosition;
		}
		else
		{
			mFunc = iTween.ShakeRotation;
		}
		m_opt[ "amount" ] = _power;
		m_opt[ "time" ] = _duration;

		foreach( var shaker in m_shakeTargetLists )
		{
			// A target is kept when its bit is set in the mask, e.g. mask 17 (1 | 16) shakes
			// BACKGROUND and CHARACTER_L.
			if( ( (int)shaker.Key & targetMask ) == (int)shaker.Key )
			{
				mFunc( shaker.Value, m_opt );
			}
		}

		m_action = action;
	}

	void _OnEndShake()
	{
		// Each shaken object completes separately, so with several targets the callback runs on
		// the first completion only.
		if( m_action != null )
		{
			m_action();
		}
		m_action = null;
	}

	public void ReBuild()
	{
		// GetValues lists the flags in ascending value order, which fixes the slot order.
		SHAKE_TARGET[] values = System.Enum.GetValues( typeof( SHAKE_TARGET ) ) as SHAKE_TARGET[];
		if( values.Length != shakeTargets.Length )
		{
			Debug.LogError( "Target type list size miss matched!!!" );
			return;
		}

		m_shakeTargetLists.Clear();

		for( int i = 0 ; i < shakeTargets.Length ; ++i )
		{
			m_shakeTargetLists.Add( values[i], shakeTargets[i] );
		}
	}
}
