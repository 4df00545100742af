// Stands in for the Unity engine: UnityEngine.Animation and AnimationState. No clip data exists, so
// states are made by name as they are asked for or as a view names the model's clips (clips); Play
// marks one playing (the dump shows it) and nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;

		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;
		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		/// <summary>The names of the clips the model comes with, comma-separated (a view sets them).</summary>
		public string clips { get; set; } = string.Empty;

		private AnimationState State(string name)
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				var c = new AnimationClip();
				c.name = name;
				s = new AnimationState(c, name);
				states[name] = s;
			}
			return s;
		}

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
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
			return playing;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s;
			if (states.TryGetValue(name, out s))
				return s.clip;
			return System.Array.IndexOf(clips.Split(','), name) >= 0 ? State(name).clip : null;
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
