// Stand-in for the Spine runtime (spine-csharp): skeleton data, skeleton, animations, events and the animation state that fires them.
using System;
using System.Collections.Generic;

namespace Spine
{
	/// <summary>
	/// Keeps only names, durations and keyed events, with no bones, slots or attachments, so
	/// nothing is posed as in the Spine runtime. SetAnimation puts an entry on a track, Update adds
	/// to its time, and Apply raises Event for each key after the last applied time up to now.
	/// Since lastTime moves only in Apply, a non-looping track is cleared by the Update that
	/// follows the Apply that reached its end.
	/// </summary>
	public class EventData
	{
		public string Name { get; private set; }

		public EventData (string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
		}
	}

	/// <summary>An event fired by an animation; ToString gives the event's name.</summary>
	public class Event
	{
		public EventData Data { get; private set; }
		public float Time { get; private set; }

		public Event (float time, EventData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Time = time;
			Data = data;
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
	}

	public class SkeletonData
	{
		public List<Skin> Skins { get; private set; }
		public List<EventData> Events { get; private set; }
		public List<Animation> Animations { get; private set; }

		public SkeletonData ()
		{
			Skins = new List<Skin>();
			Events = new List<EventData>();
			Animations = new List<Animation>();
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
	}

	public class Skeleton
	{
		public SkeletonData Data { get; private set; }
		public Skin Skin { get; set; }
		public float R = 1f, G = 1f, B = 1f, A = 1f;

		public Skeleton (SkeletonData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Data = data;
		}

		/// <summary>Uses the skin of that name; a name the data does not list is kept as a new skin.</summary>
		public void SetSkin (string skinName)
		{
			Skin skin = Data.FindSkin(skinName);
			if (skin == null)
			{
				// The Spine runtime throws for any unknown name; only here does a skeleton whose
				// data lists no skins take any name as a new empty skin.
				if (Data.Skins.Count > 0) throw new ArgumentException("Skin not found: " + skinName);
				skin = new Skin(skinName);
			}
			Skin = skin;
		}
	}

	public class AnimationStateData
	{
		public SkeletonData SkeletonData { get; private set; }

		public AnimationStateData (SkeletonData skeletonData) { SkeletonData = skeletonData; }
	}

	public class TrackEntry
	{
		internal Animation animation;
		internal bool loop;
		internal float time, lastTime = -1f, endTime;

		public Animation Animation { get { return animation; } }
	}

	/// <summary>Plays animations on tracks by time and fires their keyed events.</summary>
	public class AnimationState
	{
		public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<Event> events = new List<Event>();

		public AnimationStateData Data { get; private set; }

		/// <summary>
		/// Only keyed events are raised; the runtime's AnimationState also raises Start, End and
		/// Complete.
		/// </summary>
		public event EventDelegate Event;

		public AnimationState (AnimationStateData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			Data = data;
		}

		/// <summary>Advances every track; a non-looping animation past its end clears its track.</summary>
		public void Update (float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;

				current.time += delta;

				// End non-looping animation when it reaches its end time.
				if (!current.loop && current.lastTime >= current.endTime) ClearTrack(i);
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
					if (Event != null) Event(this, i, e);
				}

				current.lastTime = current.time;
			}
		}

		public void ClearTrack (int trackIndex)
		{
			if (trackIndex >= tracks.Count) return;
			tracks[trackIndex] = null;
		}

		void ExpandToIndex (int index)
		{
			while (index >= tracks.Count) tracks.Add(null);
		}

		/// <summary>Plays the animation of that name now on the track; a name the data lacks clears the track with a warning.</summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop)
		{
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			// The Spine runtime throws ArgumentException here rather than warning and clearing the
			// track.
			if (animation == null)
			{
				UnityEngine.Debug.LogWarning("Spine: animation not found: " + animationName);
				ClearTrack(trackIndex);
				return null;
			}
			TrackEntry entry = new TrackEntry();
			entry.animation = animation;
			entry.loop = loop;
			entry.time = 0;
			entry.endTime = animation.Duration;
			ExpandToIndex(trackIndex);
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent (int trackIndex)
		{
			if (trackIndex >= tracks.Count) return null;
			return tracks[trackIndex];
		}
	}

	/// <summary>Reads the parts of a Spine skeleton JSON that matter here: skins, events and each animation's length and keyed events.</summary>
	public class SkeletonJson
	{
		/// <summary>
		/// The string is the JSON text itself, where the runtime's string overload takes a file
		/// path; blank input gives empty data instead of failing.
		/// </summary>
		public SkeletonData ReadSkeletonData (string json)
		{
			SkeletonData data = new SkeletonData();
			if (string.IsNullOrEmpty(json) || json.Trim().Length == 0) return data;

			using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(json, new System.Text.Json.JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = System.Text.Json.JsonCommentHandling.Skip }))
			{
				System.Text.Json.JsonElement root = doc.RootElement;
				System.Text.Json.JsonElement el;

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
						data.Events.Add(new EventData(p.Name));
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
								// The runtime rejects an animation event not declared under
								// events; here it is declared on the fly.
								if (ed == null)
								{
									ed = new EventData(evName);
									data.Events.Add(ed);
								}
								Event e = new Event(GetFloat(ev, "time", 0f), ed);
								anim.events.Add(new EventTimelineKey { Time = e.Time, Event = e });
							}
							anim.events.Sort((a, b) => a.Time.CompareTo(b.Time));
						}
						data.Animations.Add(anim);
					}
				}
			}

			return data;
		}

		static void AddSkin (SkeletonData data, string name)
		{
			if (name == null || data.FindSkin(name) != null) return;
			Skin skin = new Skin(name);
			data.Skins.Add(skin);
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
