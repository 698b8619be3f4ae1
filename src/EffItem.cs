/*
 * Serializable pairing of a prefab with a render queue, defaulting to 3000.
 */
using UnityEngine;
using System;

[Serializable]
public class EffItem
{
	public GameObject	prefab;
	public int		renderQueue		= 3000;
}
