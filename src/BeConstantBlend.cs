/*
 * An effect that changes no material: it only runs the base timer and fires its callback when it
 * ends.
 */
using UnityEngine;

public class BEConstantBlend : BgEffectBase {


	public override void DoEnter()
	{
	}

	public override bool DoUpdate( float elapsedTime )
	{
		bool result = base.DoUpdate( elapsedTime );

		return result;
	}

	public override void DoExit()
	{
		base.DoExit();
	}

	void OnDestroy()
	{
		m_material = null;
	}
}
