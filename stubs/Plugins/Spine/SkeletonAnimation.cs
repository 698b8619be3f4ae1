// Stand-in for spine-unity: SkeletonAnimation (both the Spine.Unity and the older global one), plays the named animation over time and fires its events through state.
using UnityEngine;

namespace Spine.Unity
{
	[ExecuteInEditMode]
	public class SkeletonAnimation : SkeletonRenderer
	{
		public float timeScale = 1;
		public bool loop;

		[System.NonSerialized] public AnimationState state;

		[SerializeField] private string _animationName;

		/// <summary>The animation on track 0. Setting a name starts it (with the current loop flag); empty clears the track.</summary>
		public string AnimationName
		{
			get
			{
				if (state == null) return _animationName;
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				if (_animationName == value) return;
				_animationName = value;
				if (state == null) Reset();
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		/// <summary>Builds the skeleton and a new animation state, then starts the named animation.</summary>
		public override void Reset ()
		{
			base.Reset();
			if (!valid) return;

			AnimationStateData stateData = skeletonDataAsset != null ? skeletonDataAsset.GetAnimationStateData() : null;
			if (stateData == null) stateData = new AnimationStateData(skeleton.Data);
			state = new AnimationState(stateData);
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
				Update(0);
			}
		}

		public virtual void Update ()
		{
			Update(Time.deltaTime);
		}

		/// <summary>Advances the animation by the time (times timeScale) and fires the events that came due.</summary>
		public virtual void Update (float deltaTime)
		{
			if (!valid || state == null) return;

			deltaTime *= timeScale;
			state.Update(deltaTime);
			state.Apply(skeleton);
		}
	}
}

/// <summary>The older (spine-unity 2.x) SkeletonAnimation outside the Spine.Unity namespace; the same component.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonAnimation
{
}
