// Stand-in for spine-unity: SkeletonUtility, the component that would link bone objects to the skeleton; it holds nothing here.
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(SkeletonAnimation))]
	[ExecuteInEditMode]
	public class SkeletonUtility : MonoBehaviour
	{
	}
}
