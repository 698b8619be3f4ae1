/*
 * Drives one Spine skeleton unit: it plays named animations, tints and reskins the skeleton, and
 * places the unit under a side-specific parent. It also spawns hit, trail, summon and death
 * effects at bone positions through UnitLoader. Update freezes the skeleton's time scale while the
 * shared in-game pause flag is set. A damage shake runs as two chained iTween moves whose
 * callbacks guard re-entry with _bDamageAni. Effect methods read the skeleton's parent object, so
 * _UnitSkeletonAni must be assigned before they run.
 */
using UnityEngine;

public class UnitObj : Master
{
	public Spine.Unity.SkeletonAnimation	_UnitSkeletonAni = null;
	private Spine.Unity.SkeletonUtility		_UnitSkeletonUtil = null;
	private BoxCollider2D					_Collider2D = null;
	public Spine.Unity.SkeletonUtilityBone	_TrailBone1 = null;
	public Spine.Unity.SkeletonUtilityBone	_TrailBone2 = null;
	public Spine.Unity.SkeletonUtilityBone	_HitBone = null;
	public TrailRenderer					_TrailEff1 = null;
	public TrailRenderer					_TrailEff2 = null;
	public string							_strUnitCode = "";
	/// <summary>
	/// True while the back-and-forth damage shake runs; a new shake is refused until
	/// MoveAniComplete clears it.
	/// </summary>
	private bool 							_bDamageAni = false;

	public Spine.Unity.SkeletonAnimation getSkeletonAni()
	{
		return 	_UnitSkeletonAni;
	}

	public BoxCollider2D getCollider2D()
	{
		// Looks up the collider on the skeleton's object at each call and returns null when no
		// skeleton is set.
		if(_UnitSkeletonAni != null)
		{
			return _UnitSkeletonAni.GetComponent<BoxCollider2D>();
		}

		return null;
	}

	public void	AttackEff(eSummonType SummonType, int nEffect)
	{
		// Transforming the origin by a bone's local-to-world matrix yields that bone's world
		// position.
		Vector3		VecFlatPoint	= new Vector3(0, 0, 0);

		// An effect id of 0 skips all spawning.
		if( nEffect != 0 )
		{
			if(_TrailBone1 != null)
			{
				GameObject objRoutine 		= _UnitSkeletonAni.transform.parent.gameObject;
				Vector3		VecBonePosition 	= _TrailBone1.transform.localToWorldMatrix.MultiplyPoint3x4(VecFlatPoint);

				// Left summons pass false and every other type passes true as the fourth argument.
				// The 3 sits in the slot that SpellTargetEff fills with fDuration.
				if(SummonType == eSummonType._SUMMON_L)
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , false , 3 , 1);
				else
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , true , 3 , 1);
			}
			// Each trail bone that is set gets its own copy of the effect, so two bones spawn two
			// effects.
			if(_TrailBone2 != null)
			{
				GameObject objRoutine 		= _UnitSkeletonAni.transform.parent.gameObject;
				Vector3		VecBonePosition 	= _TrailBone2.transform.localToWorldMatrix.MultiplyPoint3x4(VecFlatPoint);

				if(SummonType == eSummonType._SUMMON_L)
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , false , 3 , 1);
				else
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , true , 3 , 1);
			}
		}
	}

	public void	DamageEff(eSummonType SummonType, int nEffect)
	{
		Vector3		VecFlatPoint	= new Vector3(0, 0, 0);

		if( nEffect != 0 )
		{
			// Hit effects anchor on _HitBone; with no hit bone nothing is shown.
			if( _HitBone != null )
			{
				GameObject objRoutine 		= _UnitSkeletonAni.transform.parent.gameObject;
				Vector3		VecBonePosition 	= _HitBone.transform.localToWorldMatrix.MultiplyPoint3x4(VecFlatPoint);

				if(SummonType == eSummonType._SUMMON_L)
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , false , 3 , 1);
				else
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , true , 3 , 1);
			}
		}
	}


	public void	SpellTargetEff(eSummonType SummonType, int nEffect, float fDuration)
	{
		Vector3		VecFlatPoint	= new Vector3(0, 0, 0);

		if( nEffect != 0 )
		{
			if( _HitBone != null )
			{
				GameObject objRoutine 		= _UnitSkeletonAni.transform.parent.gameObject;
				Vector3		VecBonePosition 	= _HitBone.transform.localToWorldMatrix.MultiplyPoint3x4(VecFlatPoint);

				// Same placement as DamageEff, but the caller chooses the duration instead of the
				// fixed 3.
				if(SummonType == eSummonType._SUMMON_L)
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , false , fDuration , 1);
				else
					UnitLoader.Instance.ShowEffect(nEffect, objRoutine , VecBonePosition , true , fDuration , 1);
			}
		}
	}

	public void DieEff(ELEMENTAL elemental)
	{
		// Each of BLUE, RED and NONE maps to its own effect id; any other element spawns nothing.
		GameObject objRoutine		= _UnitSkeletonAni.transform.parent.gameObject;

		// localRotation is a quaternion, so z here is a quaternion component, not an angle in
		// degrees.
		if( elemental == ELEMENTAL.BLUE ) { UnitLoader.Instance.SummonEffect(50004 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
		else if(elemental == ELEMENTAL.RED){ UnitLoader.Instance.SummonEffect(50003 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
		else if(elemental == ELEMENTAL.NONE){ UnitLoader.Instance.SummonEffect(50005 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
	}

	public void SummonEff(ELEMENTAL elemental)
	{
		GameObject objRoutine		= _UnitSkeletonAni.transform.parent.gameObject;

		if( elemental == ELEMENTAL.BLUE ) { UnitLoader.Instance.SummonEffect(50007 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
		else if(elemental == ELEMENTAL.RED){ UnitLoader.Instance.SummonEffect(50006 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
		else if(elemental == ELEMENTAL.NONE){ UnitLoader.Instance.SummonEffect(50008 , objRoutine , new Vector3(0, 0, gameObject.transform.localRotation.z)); }
	}

	public void TrailEff( bool bActive )
	{
		if( bActive == true )
		{
			if(_TrailEff1 != null)
				_TrailEff1.gameObject.SetActive(true);

			if(_TrailEff2 != null)
				_TrailEff2.gameObject.SetActive(true);
		}
		else
		{
			if(_TrailEff1 != null)
				_TrailEff1.gameObject.SetActive(false);

			if(_TrailEff2 != null)
				_TrailEff2.gameObject.SetActive(false);
		}
	}
	
	public void StartAni(string strName, bool bLoop)
	{
		// loop is assigned first because setting AnimationName starts the animation using the
		// current loop value.
		_UnitSkeletonAni.loop 		= bLoop;
		_UnitSkeletonAni.AnimationName 	= strName;
	}

	/// <summary>
	/// Channels run from 0 to 1; calling with no arguments restores an untinted, fully opaque
	/// skeleton.
	/// </summary>
	public void	setColor(float r = 1, float g = 1, float b = 1, float a = 1)
	{
		_UnitSkeletonAni.skeleton.R = r;
		_UnitSkeletonAni.skeleton.G = g;
		_UnitSkeletonAni.skeleton.B = b;
		_UnitSkeletonAni.skeleton.A = a;
	}



	// Use this for initialization
	void Start ()
	{
		// Caches helpers from the skeleton object, then hides both trails until TrailEff(true) is
		// called.
		_UnitSkeletonUtil 	= _UnitSkeletonAni.GetComponent<Spine.Unity.SkeletonUtility>();
		_Collider2D			= _UnitSkeletonAni.GetComponent<BoxCollider2D>();

		TrailEff(false);
	}

	void Update () 
	{
		// Polled every frame, so pause and resume apply within one frame. Any other time scale set
		// on the skeleton is overwritten with 0 or 1 here.
		if(SelectorData.InGameData._bGamePause == true)
		{
			_UnitSkeletonAni.timeScale = 0.0f;
		}
		else
		{
			_UnitSkeletonAni.timeScale = 1.0f;
		}
	}

	public void SetParent(eSummonType SummonType)
	{
		// Left types keep scale 1.2 and right types mirror with x at -1.2. Any type not listed
		// leaves parent and scale unchanged.
		if(SummonType == eSummonType._SUMMON_L)
		{
			GameObject objSet = GameObject.Find("SummonObj");
			this.transform.parent 		= objSet.transform;
			this.transform.localScale 	= new Vector3(1.2f, 1.2f, 1);
		}
		else if(SummonType == eSummonType._SUMMON_R)
		{
			GameObject objSet = @var.FindMaster("EnemyObj").gameObject;
			this.transform.parent = objSet.transform;
			this.transform.localScale 	= new Vector3(-1.2f, 1.2f, 1);
		}
		else if(SummonType == eSummonType._MAIN_L)
		{
			GameObject objSet = @var.FindMaster("MainObj").gameObject;
			this.transform.parent 		= objSet.transform;
			this.transform.localScale 	= new Vector3(1.2f, 1.2f, 1.0f);
		}
		else if(SummonType == eSummonType._MAIN_R)
		{
			GameObject objSet = @var.FindMaster("MainObj").gameObject;
			this.transform.parent 		= objSet.transform;
			this.transform.localScale 	= new Vector3(-1.2f, 1.2f, 1.0f);
		}
	}

	public void DestroyObject(float t = 0.0f)
	{
		// Schedules destruction of this whole GameObject after t seconds; 0 destroys it at the end
		// of the frame.
		DestroyObject(this.gameObject , t);
	}

	public void	DamageAni()
	{
		// Ignored while a shake is running, so rapid repeated hits do not stack offsets.
		if(_bDamageAni == false)
		{
			MoveBack();
		}
	}


	void MoveBack()
	{
		_bDamageAni = true;
		// Moves the skeleton 0.1 left, then iTween calls MoveForward on this object, which moves
		// it 0.1 right and calls MoveAniComplete. The net displacement is zero.
		iTween.MoveBy(_UnitSkeletonAni.gameObject, iTween.Hash("x", -0.1, "easeType", "linear", "time", 1, "speed", 2,
		                                                  "oncomplete", "MoveForward", "oncompletetarget", base.gameObject));
	}
	
	void MoveForward()
	{
		iTween.MoveBy(_UnitSkeletonAni.gameObject, iTween.Hash("x", 0.1, "easeType", "linear", "time", 1, "speed", 2,
		                                                  "oncomplete", "MoveAniComplete", "oncompletetarget", base.gameObject));
	}

	void MoveAniComplete()
	{
		_bDamageAni = false;
	}

	public void	setSkin(int nSkin)
	{
		// The skin name is the number as text, e.g. 3 becomes "3". The assets are reset and the
		// animation rebuilt so the new initial skin takes effect.
		_UnitSkeletonAni.initialSkinName = nSkin.ToString();
		_UnitSkeletonAni.skeleton.SetSkin(nSkin.ToString());
		if(_UnitSkeletonAni.skeletonDataAsset != null)
		{
			if(_UnitSkeletonAni.skeletonDataAsset.atlasAsset != null)
				_UnitSkeletonAni.skeletonDataAsset.atlasAsset.Reset();
			_UnitSkeletonAni.skeletonDataAsset.Reset();
		}
		_UnitSkeletonAni.Reset();
	}

	void OnDestroy()
	{
		_UnitSkeletonUtil	= null;
		_Collider2D			= null;
		// The skeleton's GameObject is destroyed along with this unit when one is assigned.
		if(_UnitSkeletonAni != null)
			Destroy(_UnitSkeletonAni.gameObject);
		_UnitSkeletonAni	= null;
	}
	
}
