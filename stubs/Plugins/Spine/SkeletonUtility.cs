// Stand-in for spine-unity: SkeletonUtility, links bone objects to the skeleton of the SkeletonAnimation on the object.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(SkeletonAnimation))]
	[ExecuteInEditMode]
	public class SkeletonUtility : MonoBehaviour
	{
		public Transform boneRoot;

		[System.NonSerialized] public SkeletonRenderer skeletonRenderer;
		[System.NonSerialized] public SkeletonAnimation skeletonAnimation;
		[System.NonSerialized] public List<SkeletonUtilityBone> utilityBones = new List<SkeletonUtilityBone>();

		void Awake ()
		{
			skeletonRenderer = GetComponent<SkeletonRenderer>();
			skeletonAnimation = skeletonRenderer as SkeletonAnimation;
		}

		void OnEnable ()
		{
			if (skeletonRenderer == null) Awake();
			CollectBones();
		}

		/// <summary>Finds the SkeletonUtilityBone objects under the bone root.</summary>
		public void CollectBones ()
		{
			utilityBones.Clear();
			Transform root = boneRoot != null ? boneRoot : transform;
			foreach (SkeletonUtilityBone b in root.GetComponentsInChildren<SkeletonUtilityBone>(true))
			{
				b.skeletonUtility = this;
				utilityBones.Add(b);
			}
		}

		public void RegisterBone (SkeletonUtilityBone bone)
		{
			if (!utilityBones.Contains(bone)) utilityBones.Add(bone);
		}

		public void UnregisterBone (SkeletonUtilityBone bone) { utilityBones.Remove(bone); }
	}
}
