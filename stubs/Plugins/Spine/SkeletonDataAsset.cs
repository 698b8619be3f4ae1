// Stand-in for spine-unity: SkeletonDataAsset, the skeleton's data read from its Spine JSON (bones, skins, events, animations).
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset atlasAsset;
		public TextAsset skeletonJSON;
		public float scale = 0.01f;
		public string[] fromAnimation = new string[0];
		public string[] toAnimation = new string[0];
		public float[] duration = new float[0];
		public float defaultMix;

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
			json.Scale = scale;
			try
			{
				skeletonData = json.ReadSkeletonData(skeletonJSON != null ? skeletonJSON.text : null);
			}
			catch (System.Exception ex)
			{
				if (!quiet) Debug.LogError("Error reading skeleton JSON file for SkeletonData asset: " + name + "\n" + ex.Message);
				skeletonData = new SkeletonData();
			}
			skeletonData.Name = name;

			stateData = new AnimationStateData(skeletonData);
			FillStateData();
			return skeletonData;
		}

		public void FillStateData ()
		{
			if (stateData == null) return;
			stateData.DefaultMix = defaultMix;
			for (int i = 0, n = fromAnimation.Length; i < n; i++)
			{
				if (fromAnimation[i].Length == 0 || toAnimation[i].Length == 0) continue;
				stateData.SetMix(fromAnimation[i], toAnimation[i], duration[i]);
			}
		}

		public AnimationStateData GetAnimationStateData ()
		{
			if (stateData != null) return stateData;
			GetSkeletonData(false);
			return stateData;
		}
	}
}
