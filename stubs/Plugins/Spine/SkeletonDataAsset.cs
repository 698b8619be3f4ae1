// Stand-in for spine-unity: SkeletonDataAsset, the skeleton's data read from its Spine JSON (skins, events, animations).
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset atlasAsset;
		public TextAsset skeletonJSON;

		[System.NonSerialized] SkeletonData skeletonData;
		[System.NonSerialized] AnimationStateData stateData;

		/// <summary>Forgets the data read, so the next GetSkeletonData reads the JSON again.</summary>
		public virtual void Reset ()
		{
			skeletonData = null;
			stateData = null;
		}

		/// <summary>The data read from skeletonJSON; without a JSON, empty data (no animations).</summary>
		public SkeletonData GetSkeletonData (bool quiet)
		{
			if (skeletonData != null) return skeletonData;

			SkeletonJson json = new SkeletonJson();
			try
			{
				skeletonData = json.ReadSkeletonData(skeletonJSON != null ? skeletonJSON.text : null);
			}
			catch (System.Exception ex)
			{
				if (!quiet) Debug.LogError("Error reading skeleton JSON file for SkeletonData asset: " + name + "\n" + ex.Message);
				skeletonData = new SkeletonData();
			}

			stateData = new AnimationStateData(skeletonData);
			return skeletonData;
		}

		public AnimationStateData GetAnimationStateData ()
		{
			if (stateData != null) return stateData;
			GetSkeletonData(false);
			return stateData;
		}
	}
}
