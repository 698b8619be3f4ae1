// Stand-in for spine-unity: AtlasAsset, the texture atlas of a skeleton; no texture is read.
using UnityEngine;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		/// <summary>Drops what was read from the atlas file (nothing is kept here).</summary>
		public virtual void Reset () { }
	}
}
