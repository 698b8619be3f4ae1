/*
 * Pairs a bundle name with a loaded flag, once for effects and once for skills.
 */
using UnityEngine;

public class EffectFileInfo
{
	public string bundleName { get; set; }
	public bool	bLoaded { get; set; }
}

public class SkillFileInfo
{
	public string bundleName { get; set; }
	public bool	bLoaded { get; set; }
}
