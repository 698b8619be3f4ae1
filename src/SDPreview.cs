/*
 * Previews a unit's animated SD character. Set reads the unit row, loads a background for its
 * element and asks the inherited Load for the unit prefab. When the object arrives, SetObject puts
 * it under pivot, picks a skin, collects the non-idle animations and plays "summon" once before
 * looping "idle". Disabling or destroying the component clears the cached card, row and unit and
 * releases the loaded object.
 */
using System.Collections;
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class SDPreview : IAssetLoader {
    public Transform pivot;
    public GameObject goLoading;
	public ImageLoader backLoader;
	/// <summary>
	/// Every skeleton animation except "idle", refilled by each SetObject; _OnChangeAction picks
	/// from it at random.
	/// </summary>
	List<Spine.Animation> m_ani = new List<Spine.Animation>();	
	private UnitObj m_unit;
	private Units_Data_Param m_param;
	private CardBase m_cardBase;
		
	public void Set (int idx) {
        m_param = SelectorDB.Instance.GetParam<Units_Data_Param>(idx);
        if(null == m_param)
        {
            return;
        }
		
		// ToUpper().ToLower() leaves the elemental name in lower case after the "characbox_"
		// prefix.
		backLoader.LoadTexture("texture_etc", "characbox_" + m_param.elemental.ToUpper().ToLower());

        Load<UnitObj>("prefab_unit", m_param.unit_img_id);
	}
	/// <summary>
	/// Unlike Set(int) this has no null check on the row; it keeps cardBase so SetObject can choose
	/// the awakened skin.
	/// </summary>
	public void Set (CardBase cardBase)
	{
		m_cardBase = cardBase;
		m_param = SelectorDB.Instance.GetParam<Units_Data_Param>(m_cardBase._idx);
		backLoader.LoadTexture("texture_etc","characbox_" + m_param.elemental.ToUpper().ToLower());
		Load<UnitObj>("prefab_unit", m_param.unit_img_id);
	}

	/// <summary>
	/// Needs at least one entry in m_ani. StopAllCoroutines cancels a pending switch back to idle
	/// so it cannot cut the new action short.
	/// </summary>
	private void _OnChangeAction()
	{
		if(m_unit == null) return;
		StopAllCoroutines();
		Spine.Animation ani = m_ani[Random.Range(0, m_ani.Count)];
		m_unit.StartAni(ani.Name, false);
		StartCoroutine(CT_AniPlay(ani.Duration, "idle", true));
	} 

	/// <summary>
	/// Waits the given seconds, then starts aniName with looping on.
	/// </summary>
	IEnumerator CT_AniPlay(float delay, string aniName, bool isLoop)
	{
		yield return new WaitForSeconds(delay);
		m_unit.StartAni(aniName, true);
	}

	void OnDisable()
	{
		ReleaseSDUnit();
	}

	void OnDestroy()
	{
		ReleaseSDUnit();
	}

	void ReleaseSDUnit()
	{
		m_cardBase = null;
		m_param = null;
		m_unit = null;
		// ReleaseObject is inherited from IAssetLoader.
		ReleaseObject();
	}

	public override void SetObject(Component component)
	{
		// The loading indicator is hidden only once the loaded object has arrived.
		m_unit = component as UnitObj;
		NGUITools.SetActive(m_unit.gameObject, true);
		NGUITools.SetActive(goLoading, false);
		
		NGUITools.SetLayer(m_unit.gameObject, SelectorData.Instance.UNIT_LAYER);
		m_unit.transform.parent = pivot;
		m_unit.transform.localPosition = Vector3.zero;
		m_unit.transform.localScale = Vector3.one;
		m_ani.Clear();        
		if(null == m_unit._UnitSkeletonAni || null == m_unit._UnitSkeletonAni.skeleton)		
		{		    
			Debug.LogError(string.Format("SD Character Spine Link Failed!! ({0})", m_unit.name));
		}
		else
		{
			// Only "sign" units change skin: 2 for an awakened card, otherwise 1, and 1 when no
			// card was given.
			if (m_param.unit_type == "sign")
			{
			    if (null != m_cardBase)
			    {
			        m_unit.setSkin(m_cardBase.IsWakeUped ? 2 : 1);
			    }
			    else
			    {
			        m_unit.setSkin(1);
			    }
			}
			
			foreach(Spine.Animation rhs in m_unit._UnitSkeletonAni.skeleton.Data.Animations)
			{
			    if (!rhs.Name.Equals("idle"))
			    {
			        m_ani.Add(rhs);
			    }
			}
		}
		// If the skeleton link failed, m_ani is empty, so the unit goes straight to a looping
		// idle.
		Spine.Animation anim = m_ani.Find(rhs => {return (rhs.Name == "summon");});
        if(null != anim)
        {
            m_unit.StartAni("summon", false);
            StartCoroutine(CT_AniPlay(anim.Duration, "idle", true));
        }
        else
        {
            m_unit.StartAni("idle", true);
        }
		// Invoke finds the method by its name string, so renaming _ReloadShader silently stops the
		// delayed shader reload.
		Invoke("_ReloadShader", 0.1f);
	}
	
	void _ReloadShader()
	{
        UIUtil.ReloadShader(m_unit.gameObject);
	}
}
