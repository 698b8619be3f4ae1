// Stand-in for spine-unity: AtlasAsset, the texture atlas of a skeleton; no texture is read.
using UnityEngine;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;
		public Material[] materials;

		/// <summary>Drops what was read from the atlas file (nothing is kept here).</summary>
		public virtual void Reset () { }

		/// <summary>The atlas file's text, or null when there is none.</summary>
		public string GetAtlas ()
		{
			return atlasFile != null ? atlasFile.text : null;
		}
	}
}
