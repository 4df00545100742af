// Stands in for the Unity engine: UnityEngine.AudioSource and AudioListener (nothing sounds).
namespace UnityEngine
{
	/// <summary>
	/// Nothing sounds here. After Play with a clip, isPlaying stays true until Stop or Pause,
	/// however short the clip, unlike Unity. PlayOneShot does nothing.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		private bool isPlayingNow;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float spread { get; set; }

		public bool isPlaying
		{
			get { return isPlayingNow; }
		}

		public void Play()
		{
			isPlayingNow = clip != null;
		}

		public void Stop()
		{
			isPlayingNow = false;
		}

		public void Pause()
		{
			isPlayingNow = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}
}
