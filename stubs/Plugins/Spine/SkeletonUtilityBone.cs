// Stand-in for spine-unity: SkeletonUtilityBone, an object that stands for one bone of the skeleton; it holds nothing here.
using UnityEngine;

namespace Spine.Unity
{
	[ExecuteInEditMode]
	public class SkeletonUtilityBone : MonoBehaviour
	{
	}
}
