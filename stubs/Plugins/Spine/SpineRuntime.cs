// Stand-in for the Spine runtime (spine-csharp): skeleton data, skeleton, animations, events and the animation state that fires them.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class EventData
	{
		public string Name { get; private set; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }

		public EventData (string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
		}

		public override string ToString () { return Name; }
	}

	/// <summary>An event fired by an animation; ToString gives the event's name.</summary>
	public class Event
	{
		public EventData Data { get; private set; }
		public float Time { get; private set; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }

		public Event (EventData data) : this(0f, data) { }

		public Event (float time, EventData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Time = time;
			Data = data;
			Int = data.Int;
			Float = data.Float;
			String = data.String;
		}

		public override string ToString () { return Data.Name; }
	}

	/// <summary>A keyed event of an animation: the event and when it fires.</summary>
	public class EventTimelineKey
	{
		public float Time;
		public Event Event;
	}

	public class Animation
	{
		internal List<EventTimelineKey> events = new List<EventTimelineKey>();

		public string Name { get; private set; }
		public float Duration { get; set; }

		public Animation (string name, float duration)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
			Duration = duration;
		}

		/// <summary>The events keyed in this animation, by time.</summary>
		public List<EventTimelineKey> Events { get { return events; } }

		/// <summary>Adds the events keyed after lastTime up to and including time.</summary>
		public void Apply (Skeleton skeleton, float lastTime, float time, bool loop, List<Event> firedEvents)
		{
			if (firedEvents == null) return;
			if (loop && Duration > 0f)
			{
				time %= Duration;
				if (lastTime > 0f) lastTime %= Duration;
			}
			if (lastTime > time)
			{
				// Wrapped round: the rest of the last loop, then the start of this one.
				AddEvents(lastTime, float.MaxValue, firedEvents);
				lastTime = -1f;
			}
			AddEvents(lastTime, time, firedEvents);
		}

		void AddEvents (float after, float upTo, List<Event> fired)
		{
			foreach (EventTimelineKey k in events)
				if (k.Time > after && k.Time <= upTo) fired.Add(k.Event);
		}
	}

	public class Skin
	{
		public string Name { get; private set; }

		public Skin (string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
		}

		public override string ToString () { return Name; }
	}

	public class BoneData
	{
		public string Name { get; private set; }
		public BoneData Parent { get; private set; }
		public float X, Y, Rotation, ScaleX = 1f, ScaleY = 1f, Length;

		public BoneData (string name, BoneData parent)
		{
			Name = name;
			Parent = parent;
		}

		public override string ToString () { return Name; }
	}

	public class Bone
	{
		public BoneData Data { get; private set; }
		public Skeleton Skeleton { get; private set; }
		public Bone Parent { get; private set; }
		public float X, Y, Rotation, ScaleX = 1f, ScaleY = 1f;
		public float WorldX, WorldY, WorldRotation, WorldScaleX = 1f, WorldScaleY = 1f;

		public Bone (BoneData data, Skeleton skeleton, Bone parent)
		{
			Data = data;
			Skeleton = skeleton;
			Parent = parent;
			SetToSetupPose();
		}

		public void SetToSetupPose ()
		{
			X = Data.X;
			Y = Data.Y;
			Rotation = Data.Rotation;
			ScaleX = Data.ScaleX;
			ScaleY = Data.ScaleY;
		}

		public void UpdateWorldTransform ()
		{
			if (Parent != null)
			{
				WorldX = Parent.WorldX + X;
				WorldY = Parent.WorldY + Y;
				WorldRotation = Parent.WorldRotation + Rotation;
			}
			else
			{
				WorldX = X;
				WorldY = Y;
				WorldRotation = Rotation;
			}
		}

		public override string ToString () { return Data.Name; }
	}

	public class SkeletonData
	{
		public string Name { get; set; }
		public List<BoneData> Bones { get; private set; }
		public List<Skin> Skins { get; private set; }
		public Skin DefaultSkin { get; set; }
		public List<EventData> Events { get; private set; }
		public List<Animation> Animations { get; private set; }
		public float Width { get; set; }
		public float Height { get; set; }

		public SkeletonData ()
		{
			Bones = new List<BoneData>();
			Skins = new List<Skin>();
			Events = new List<EventData>();
			Animations = new List<Animation>();
		}

		public BoneData FindBone (string boneName)
		{
			foreach (BoneData b in Bones) if (b.Name == boneName) return b;
			return null;
		}

		public int FindBoneIndex (string boneName)
		{
			for (int i = 0; i < Bones.Count; ++i) if (Bones[i].Name == boneName) return i;
			return -1;
		}

		public Skin FindSkin (string skinName)
		{
			foreach (Skin s in Skins) if (s.Name == skinName) return s;
			return null;
		}

		public EventData FindEvent (string eventDataName)
		{
			foreach (EventData e in Events) if (e.Name == eventDataName) return e;
			return null;
		}

		public Animation FindAnimation (string animationName)
		{
			foreach (Animation a in Animations) if (a.Name == animationName) return a;
			return null;
		}

		public override string ToString () { return Name ?? base.ToString(); }
	}

	public class Skeleton
	{
		public SkeletonData Data { get; private set; }
		public List<Bone> Bones { get; private set; }
		public Skin Skin { get; set; }
		public float R = 1f, G = 1f, B = 1f, A = 1f;
		public float Time { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public bool FlipX { get; set; }
		public bool FlipY { get; set; }

		public Bone RootBone { get { return Bones.Count == 0 ? null : Bones[0]; } }

		public Skeleton (SkeletonData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Data = data;
			Bones = new List<Bone>();
			foreach (BoneData boneData in data.Bones)
			{
				Bone parent = null;
				if (boneData.Parent != null)
				{
					int pi = data.Bones.IndexOf(boneData.Parent);
					if (pi >= 0 && pi < Bones.Count) parent = Bones[pi];
				}
				Bones.Add(new Bone(boneData, this, parent));
			}
		}

		public void UpdateWorldTransform ()
		{
			foreach (Bone b in Bones) b.UpdateWorldTransform();
		}

		public void SetToSetupPose () { SetBonesToSetupPose(); SetSlotsToSetupPose(); }

		public void SetBonesToSetupPose () { foreach (Bone b in Bones) b.SetToSetupPose(); }

		public void SetSlotsToSetupPose () { }

		public Bone FindBone (string boneName)
		{
			foreach (Bone b in Bones) if (b.Data.Name == boneName) return b;
			return null;
		}

		public int FindBoneIndex (string boneName) { return Data.FindBoneIndex(boneName); }

		/// <summary>Uses the skin of that name; a name the data does not list is kept as a new skin.</summary>
		public void SetSkin (string skinName)
		{
			Skin skin = Data.FindSkin(skinName);
			if (skin == null)
			{
				if (Data.Skins.Count > 0) throw new ArgumentException("Skin not found: " + skinName);
				skin = new Skin(skinName);
			}
			SetSkin(skin);
		}

		public void SetSkin (Skin newSkin) { Skin = newSkin; }

		public void Update (float delta) { Time += delta; }
	}

	public class AnimationStateData
	{
		readonly Dictionary<KeyValuePair<Animation, Animation>, float> animationToMixTime = new Dictionary<KeyValuePair<Animation, Animation>, float>();

		public SkeletonData SkeletonData { get; private set; }
		public float DefaultMix { get; set; }

		public AnimationStateData (SkeletonData skeletonData) { SkeletonData = skeletonData; }

		public void SetMix (string fromName, string toName, float duration)
		{
			Animation from = SkeletonData.FindAnimation(fromName);
			Animation to = SkeletonData.FindAnimation(toName);
			if (from != null && to != null) SetMix(from, to, duration);
		}

		public void SetMix (Animation from, Animation to, float duration)
		{
			animationToMixTime[new KeyValuePair<Animation, Animation>(from, to)] = duration;
		}

		public float GetMix (Animation from, Animation to)
		{
			float duration;
			if (animationToMixTime.TryGetValue(new KeyValuePair<Animation, Animation>(from, to), out duration)) return duration;
			return DefaultMix;
		}
	}

	public class TrackEntry
	{
		internal TrackEntry next, previous;
		internal Animation animation;
		internal bool loop;
		internal float delay, time, lastTime = -1f, endTime, timeScale = 1f;
		internal float mixTime, mixDuration;
		internal int lastLoopCount;

		public Animation Animation { get { return animation; } }
		public float Delay { get { return delay; } set { delay = value; } }
		public float Time { get { return time; } set { time = value; } }
		public float LastTime { get { return lastTime; } set { lastTime = value; } }
		public float EndTime { get { return endTime; } set { endTime = value; } }
		public float TimeScale { get { return timeScale; } set { timeScale = value; } }
		public bool Loop { get { return loop; } set { loop = value; } }
		public TrackEntry Next { get { return next; } }

		public event AnimationState.StartEndDelegate Start;
		public event AnimationState.StartEndDelegate End;
		public event AnimationState.EventDelegate Event;
		public event AnimationState.CompleteDelegate Complete;

		internal void OnStart (AnimationState state, int index) { if (Start != null) Start(state, index); }
		internal void OnEnd (AnimationState state, int index) { if (End != null) End(state, index); }
		internal void OnEvent (AnimationState state, int index, Event e) { if (Event != null) Event(state, index, e); }
		internal void OnComplete (AnimationState state, int index, int loopCount) { if (Complete != null) Complete(state, index, loopCount); }

		public override string ToString () { return animation == null ? "<none>" : animation.Name; }
	}

	/// <summary>Plays animations on tracks by time and fires their keyed events, start, end and complete.</summary>
	public class AnimationState
	{
		public delegate void StartEndDelegate (AnimationState state, int trackIndex);
		public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<Event> events = new List<Event>();

		public AnimationStateData Data { get; private set; }
		public float TimeScale { get; set; }

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		public AnimationState (AnimationStateData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Data = data;
			TimeScale = 1f;
		}

		public List<TrackEntry> Tracks { get { return tracks; } }

		/// <summary>Advances every track; events, completions and queued animations come due here.</summary>
		public void Update (float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;

				float trackDelta = delta * current.timeScale;
				float time = current.time + trackDelta;
				float endTime = current.endTime;

				current.time = time;
				if (current.previous != null)
				{
					current.previous.time += trackDelta;
					current.mixTime += trackDelta;
				}

				// Check if completed the animation or a loop iteration.
				if (current.loop ? (current.lastTime % endTime > time % endTime) : (current.lastTime < endTime && time >= endTime))
				{
					int count = endTime > 0f ? (int)(time / endTime) : 1;
					current.OnComplete(this, i, count);
					if (Complete != null) Complete(this, i, count);
				}

				TrackEntry next = current.next;
				if (next != null)
				{
					next.time = current.lastTime - next.delay;
					if (next.time >= 0) SetCurrent(i, next);
				}
				else
				{
					// End non-looping animation when it reaches its end time and there is no next entry.
					if (!current.loop && current.lastTime >= current.endTime) ClearTrack(i);
				}
			}
		}

		/// <summary>Fires the events keyed between the last applied time and now.</summary>
		public void Apply (Skeleton skeleton)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;

				events.Clear();

				float time = current.time;
				bool loop = current.loop;
				if (!loop && time > current.endTime) time = current.endTime;

				if (current.animation != null) current.animation.Apply(skeleton, current.lastTime, time, loop, events);

				foreach (Event e in events)
				{
					current.OnEvent(this, i, e);
					if (Event != null) Event(this, i, e);
				}

				current.lastTime = current.time;
			}
		}

		public void ClearTracks ()
		{
			for (int i = 0, n = tracks.Count; i < n; i++) ClearTrack(i);
			tracks.Clear();
		}

		public void ClearTrack (int trackIndex)
		{
			if (trackIndex >= tracks.Count) return;
			TrackEntry current = tracks[trackIndex];
			if (current == null) return;

			current.OnEnd(this, trackIndex);
			if (End != null) End(this, trackIndex);

			tracks[trackIndex] = null;
		}

		TrackEntry ExpandToIndex (int index)
		{
			if (index < tracks.Count) return tracks[index];
			while (index >= tracks.Count) tracks.Add(null);
			return null;
		}

		void SetCurrent (int index, TrackEntry entry)
		{
			TrackEntry current = ExpandToIndex(index);
			if (current != null)
			{
				TrackEntry previous = current.previous;
				current.previous = null;

				current.OnEnd(this, index);
				if (End != null) End(this, index);

				entry.mixDuration = Data.GetMix(current.animation, entry.animation);
				if (entry.mixDuration > 0)
				{
					entry.mixTime = 0;
					entry.previous = (previous != null && current.mixTime / current.mixDuration < 0.5f) ? previous : current;
				}
			}

			tracks[index] = entry;

			entry.OnStart(this, index);
			if (Start != null) Start(this, index);
		}

		/// <summary>Plays the animation of that name now on the track; a name the data lacks clears the track with a warning.</summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop)
		{
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			if (animation == null)
			{
				UnityEngine.Debug.LogWarning("Spine: animation not found: " + animationName);
				ClearTrack(trackIndex);
				return null;
			}
			return SetAnimation(trackIndex, animation, loop);
		}

		public TrackEntry SetAnimation (int trackIndex, Animation animation, bool loop)
		{
			TrackEntry current = ExpandToIndex(trackIndex);
			if (current != null) current.next = null;

			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.time = 0;
			entry.endTime = animation.Duration;
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay)
		{
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			if (animation == null)
			{
				UnityEngine.Debug.LogWarning("Spine: animation not found: " + animationName);
				return null;
			}
			return AddAnimation(trackIndex, animation, loop, delay);
		}

		public TrackEntry AddAnimation (int trackIndex, Animation animation, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.time = 0;
			entry.endTime = animation.Duration;

			TrackEntry last = ExpandToIndex(trackIndex);
			if (last != null)
			{
				while (last.next != null) last = last.next;
				last.next = entry;
			}
			else tracks[trackIndex] = entry;

			if (delay <= 0)
			{
				if (last != null) delay += last.endTime - Data.GetMix(last.animation, animation);
				else delay = 0;
			}
			entry.delay = delay;

			return entry;
		}

		public TrackEntry GetCurrent (int trackIndex)
		{
			if (trackIndex >= tracks.Count) return null;
			return tracks[trackIndex];
		}

		public override string ToString ()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			for (int i = 0, n = tracks.Count; i < n; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				if (buffer.Length > 0) buffer.Append(", ");
				buffer.Append(entry.ToString());
			}
			return buffer.Length == 0 ? "<none>" : buffer.ToString();
		}
	}

	/// <summary>Reads the parts of a Spine skeleton JSON that matter here: bones, skins, events and each animation's length and keyed events.</summary>
	public class SkeletonJson
	{
		public float Scale { get; set; }

		public SkeletonJson () { Scale = 1f; }

		public SkeletonData ReadSkeletonData (string json)
		{
			SkeletonData data = new SkeletonData();
			if (string.IsNullOrEmpty(json) || json.Trim().Length == 0) return data;

			using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(json, new System.Text.Json.JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = System.Text.Json.JsonCommentHandling.Skip }))
			{
				System.Text.Json.JsonElement root = doc.RootElement;
				System.Text.Json.JsonElement el;

				if (root.TryGetProperty("skeleton", out el) && el.ValueKind == System.Text.Json.JsonValueKind.Object)
				{
					data.Width = GetFloat(el, "width", 0f);
					data.Height = GetFloat(el, "height", 0f);
				}

				if (root.TryGetProperty("bones", out el) && el.ValueKind == System.Text.Json.JsonValueKind.Array)
				{
					foreach (System.Text.Json.JsonElement b in el.EnumerateArray())
					{
						string name = GetString(b, "name", null);
						if (name == null) continue;
						BoneData parent = null;
						string parentName = GetString(b, "parent", null);
						if (parentName != null) parent = data.FindBone(parentName);
						BoneData bd = new BoneData(name, parent);
						bd.X = GetFloat(b, "x", 0f) * Scale;
						bd.Y = GetFloat(b, "y", 0f) * Scale;
						bd.Rotation = GetFloat(b, "rotation", 0f);
						bd.ScaleX = GetFloat(b, "scaleX", 1f);
						bd.ScaleY = GetFloat(b, "scaleY", 1f);
						bd.Length = GetFloat(b, "length", 0f) * Scale;
						data.Bones.Add(bd);
					}
				}

				if (root.TryGetProperty("skins", out el))
				{
					if (el.ValueKind == System.Text.Json.JsonValueKind.Object)
					{
						foreach (System.Text.Json.JsonProperty p in el.EnumerateObject()) AddSkin(data, p.Name);
					}
					else if (el.ValueKind == System.Text.Json.JsonValueKind.Array)
					{
						foreach (System.Text.Json.JsonElement s in el.EnumerateArray()) AddSkin(data, GetString(s, "name", null));
					}
				}

				if (root.TryGetProperty("events", out el) && el.ValueKind == System.Text.Json.JsonValueKind.Object)
				{
					foreach (System.Text.Json.JsonProperty p in el.EnumerateObject())
					{
						EventData ed = new EventData(p.Name);
						ed.Int = (int)GetFloat(p.Value, "int", 0f);
						ed.Float = GetFloat(p.Value, "float", 0f);
						ed.String = GetString(p.Value, "string", null);
						data.Events.Add(ed);
					}
				}

				if (root.TryGetProperty("animations", out el) && el.ValueKind == System.Text.Json.JsonValueKind.Object)
				{
					foreach (System.Text.Json.JsonProperty p in el.EnumerateObject())
					{
						float duration = MaxTime(p.Value);
						if (p.Value.ValueKind == System.Text.Json.JsonValueKind.Object && p.Value.TryGetProperty("duration", out System.Text.Json.JsonElement d) && d.ValueKind == System.Text.Json.JsonValueKind.Number)
							duration = (float)d.GetDouble();
						Animation anim = new Animation(p.Name, duration);

						if (p.Value.ValueKind == System.Text.Json.JsonValueKind.Object && p.Value.TryGetProperty("events", out System.Text.Json.JsonElement evs) && evs.ValueKind == System.Text.Json.JsonValueKind.Array)
						{
							foreach (System.Text.Json.JsonElement ev in evs.EnumerateArray())
							{
								string evName = GetString(ev, "name", null);
								if (evName == null) continue;
								EventData ed = data.FindEvent(evName);
								if (ed == null)
								{
									ed = new EventData(evName);
									data.Events.Add(ed);
								}
								Event e = new Event(GetFloat(ev, "time", 0f), ed);
								e.Int = (int)GetFloat(ev, "int", ed.Int);
								e.Float = GetFloat(ev, "float", ed.Float);
								e.String = GetString(ev, "string", ed.String);
								anim.events.Add(new EventTimelineKey { Time = e.Time, Event = e });
							}
							anim.events.Sort((a, b) => a.Time.CompareTo(b.Time));
						}
						data.Animations.Add(anim);
					}
				}
			}

			if (data.DefaultSkin == null) data.DefaultSkin = data.FindSkin("default");
			return data;
		}

		static void AddSkin (SkeletonData data, string name)
		{
			if (name == null || data.FindSkin(name) != null) return;
			Skin skin = new Skin(name);
			data.Skins.Add(skin);
			if (name == "default") data.DefaultSkin = skin;
		}

		static float MaxTime (System.Text.Json.JsonElement el)
		{
			float max = 0f;
			if (el.ValueKind == System.Text.Json.JsonValueKind.Object)
			{
				foreach (System.Text.Json.JsonProperty p in el.EnumerateObject())
				{
					if (p.Name == "time" && p.Value.ValueKind == System.Text.Json.JsonValueKind.Number)
						max = Math.Max(max, (float)p.Value.GetDouble());
					else max = Math.Max(max, MaxTime(p.Value));
				}
			}
			else if (el.ValueKind == System.Text.Json.JsonValueKind.Array)
			{
				foreach (System.Text.Json.JsonElement e in el.EnumerateArray()) max = Math.Max(max, MaxTime(e));
			}
			return max;
		}

		static float GetFloat (System.Text.Json.JsonElement el, string name, float defaultValue)
		{
			if (el.ValueKind == System.Text.Json.JsonValueKind.Object && el.TryGetProperty(name, out System.Text.Json.JsonElement v) && v.ValueKind == System.Text.Json.JsonValueKind.Number)
				return (float)v.GetDouble();
			return defaultValue;
		}

		static string GetString (System.Text.Json.JsonElement el, string name, string defaultValue)
		{
			if (el.ValueKind == System.Text.Json.JsonValueKind.Object && el.TryGetProperty(name, out System.Text.Json.JsonElement v) && v.ValueKind == System.Text.Json.JsonValueKind.String)
				return v.GetString();
			return defaultValue;
		}
	}
}
