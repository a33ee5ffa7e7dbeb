// Stand-in for the Unity engine: a source of sound (nothing is heard).
namespace UnityEngine
{
	/// <summary>
	/// A source of sound: its clip, volume and play state; the play time advances with the frames.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private bool playing;

		private bool paused;

		private float time;

		private float sourceVolume = 1f;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		/// <summary>
		/// The volume, kept between 0 and 1.
		/// </summary>
		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get { return playing && !paused; }
		}

		/// <summary>
		/// Plays the clip from its start, or resumes it where it was paused.
		/// </summary>
		public void Play()
		{
			if (!paused)
			{
				time = 0f;
			}
			playing = clip != null;
			paused = false;
		}

		public void Pause()
		{
			paused = playing;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			time = 0f;
		}

		/// <summary>
		/// The host's part: advances the play time; a source that does not loop stops at the
		/// clip's end.
		/// </summary>
		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
			{
				return;
			}
			time += deltaTime;
			if (time >= clip.length)
			{
				if (loop && clip.length > 0f)
				{
					time %= clip.length;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
