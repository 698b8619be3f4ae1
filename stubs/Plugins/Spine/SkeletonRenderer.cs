// Stand-in for spine-unity: SkeletonRenderer, builds the skeleton from its data asset and initial skin; nothing draws.
using UnityEngine;

namespace Spine.Unity
{
	[ExecuteInEditMode]
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;

		[System.NonSerialized] public bool valid;
		[System.NonSerialized] public Skeleton skeleton;

		/// <summary>
		/// Builds the skeleton again from the data asset and sets the initial skin. Without a data
		/// asset the skeleton is made from empty data, so colour and skin can still be set.
		/// </summary>
		public virtual void Reset ()
		{
			valid = false;
			skeleton = null;

			SkeletonData skeletonData = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
			if (skeletonData == null) skeletonData = new SkeletonData();
			valid = true;

			skeleton = new Skeleton(skeletonData);
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default")
			{
				try { skeleton.SetSkin(initialSkinName); }
				catch (System.ArgumentException ex) { Debug.LogWarning(ex.Message); }
			}
		}

		public void Initialize (bool overwrite)
		{
			if (valid && !overwrite && skeleton != null) return;
			Reset();
		}

		public virtual void Awake ()
		{
			Initialize(false);
		}
	}
}
