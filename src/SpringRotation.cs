using UnityEngine;

public class SpringRotation : MonoBehaviour {
	static public SpringRotation current;
	public delegate void OnFinished();
	public OnFinished onFinished;

	Transform mTrans;

	public Quaternion target = Quaternion.identity; ///< 타겟 좌표
	public float strength = 10.0f; ///< 힘

    void Start()
    {
        mTrans = transform;
    }

    void Update()
    {
        AdvanceTowardsPosition();
    }

	/// <summary>
	/// 회전을 업데이트 합니다.
	/// </summary>
	protected virtual void AdvanceTowardsPosition () {
		float deltaTime = RealTime.deltaTime;

		bool trigger = false;
		Quaternion before = mTrans.localRotation;
		Quaternion after = NGUIMath.SpringLerp(mTrans.localRotation, target, strength, deltaTime);

		// Once within a small margin of the target, it snaps to it and disables itself, so the
		// callback fires once.
		if (Quaternion.Angle(after, target) < 0.1f) {
			after = target;
			enabled = false;
			trigger = true;
		}
		mTrans.localRotation = after;

		if (trigger && onFinished != null) {
			// current is set only during the callback, letting the handler tell which instance
			// finished.
			current = this;
			onFinished();
			current = null;
		}
	}

	/// <summary>
	/// 이동을 시작합니다.
	/// </summary>
	///< param name='go'> 이 컴포넌트가 해당된 GameObject,/param>
	///< param name='eulers'> 타겟 바라보는 각도,/param>
	///< param name='strength'> 이동에 있어 포스 설정,/param>
	static public SpringRotation Begin (GameObject go, Vector3 eulers, float strength) {
		// Reuses an existing component, so a new Begin replaces the target and drops the earlier
		// callback.
		SpringRotation comp = go.GetComponent<SpringRotation>();
		if (comp == null) comp = go.AddComponent<SpringRotation>();
		comp.target = Quaternion.Euler(eulers);
		comp.strength = strength;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// 이동을 시작합니다.(callback을 입력받는 경우)
	/// </summary>
	///< param name='go'> 이 컴포넌트가 해당된 GameObject,/param>
	///< param name='eulers'> 타겟 바라보는 각도,/param>
	///< param name='strength'> 이동에 있어 포스 설정,/param>
	///< param name='finish'> 콜백,/param>
	static public SpringRotation Begin (GameObject go, Vector3 eulers, float strength, OnFinished finish) {
		// Same as the other overload but keeps the given callback, which runs when the target is
		// reached.
		SpringRotation comp = go.GetComponent<SpringRotation>();
		if (comp == null) comp = go.AddComponent<SpringRotation>();
		comp.target = Quaternion.Euler(eulers);
		comp.strength = strength;
		comp.onFinished = finish;
		comp.enabled = true;
		return comp;
	}
}
