// Stand-in for spine-unity: SkeletonUtilityBone, an object that stands for one bone of the skeleton.
using UnityEngine;

namespace Spine.Unity
{
	[ExecuteInEditMode]
	public class SkeletonUtilityBone : MonoBehaviour
	{
		public enum Mode
		{
			Follow,
			Override,
		}

		public string boneName;
		public Transform parentReference;
		public Mode mode;
		public bool position, rotation, scale, zPosition = true;
		public float overrideAlpha = 1;

		[System.NonSerialized] public SkeletonUtility skeletonUtility;
		[System.NonSerialized] public Bone bone;
		[System.NonSerialized] public bool valid;

		/// <summary>Looks the bone up by name in the skeleton again.</summary>
		public void Reset ()
		{
			bone = null;
			valid = skeletonUtility != null && skeletonUtility.skeletonRenderer != null && skeletonUtility.skeletonRenderer.valid;
			if (!valid) return;
			Skeleton skel = skeletonUtility.skeletonRenderer.skeleton;
			if (skel != null && !string.IsNullOrEmpty(boneName)) bone = skel.FindBone(boneName);
		}

		void OnEnable ()
		{
			if (skeletonUtility == null) skeletonUtility = NGUITools.FindInParents<SkeletonUtility>(gameObject);
			if (skeletonUtility != null) skeletonUtility.RegisterBone(this);
			Reset();
		}

		void OnDisable ()
		{
			if (skeletonUtility != null) skeletonUtility.UnregisterBone(this);
		}
	}
}
