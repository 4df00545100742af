// Stands in for the Unity engine: UnityEngine.Animation and AnimationState. No clip data exists, so
// states are made by name as they are asked for or as a view names the model's clips (clips, each
// with its length in seconds after a colon: tou:1.5); Play marks one playing (the dump shows it)
// and nothing moves. A clip played once (WrapMode.Once or Default) ends after its length in
// simulated time; a looping, ping-pong or clamp-forever one plays until it is stopped.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;
		// When the clip playing started, in simulated time.
		private float started;

		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;
		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		/// <summary>The clips the model comes with, comma-separated, each name:length (a view sets them).</summary>
		public string clips { get; set; } = string.Empty;

		private AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				var c = new AnimationClip();
				c.name = name;
				c.length = Mathf.Max(0f, Length(name));
				s = new AnimationState(c, name);
				states[name] = s;
			}
			return s;
		}

		// The clip's length as the view gives it; -1 when the model has no such clip.
		private float Length(string name)
		{
			foreach (string entry in clips.Split(','))
			{
				string[] part = entry.Split(':');
				if (part[0].Trim() == name)
					return part.Length > 1 ? float.Parse(part[1], CultureInfo.InvariantCulture) : 0f;
			}
			return -1f;
		}

		// The clip playing, after ending a clip played once whose length has passed.
		private string Playing()
		{
			if (playing != null)
			{
				AnimationState s = State(playing);
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip.wrapMode;
				if ((mode == WrapMode.Default || mode == WrapMode.Once) && Time.time - started >= s.length)
				{
					s.enabled = false;
					playing = null;
				}
			}
			return playing;
		}

		public bool isPlaying
		{
			get { return Playing() != null; }
		}

		public bool IsPlaying(string name)
		{
			return Playing() == name;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			if (string.IsNullOrEmpty(animation))
				return false;
			playing = animation;
			started = Time.time;
			AnimationState s = State(animation);
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation);
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string name)
		{
			if (playing == name)
				playing = null;
		}

		/// <summary>The clip playing, shown in the hierarchy dump.</summary>
		public override string DumpInfo()
		{
			return Playing();
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s;
			if (states.TryGetValue(name, out s))
				return s.clip;
			return Length(name) >= 0f ? State(name).clip : null;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states.Values).GetEnumerator();
		}
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			speed = 1f;
			weight = 1f;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}
	}
}
