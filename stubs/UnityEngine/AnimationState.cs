// Stand-in for the Unity engine: the play state of one clip of an Animation.
namespace UnityEngine
{
	/// <summary>
	/// A clip of an Animation under its name: once played it runs for the clip's length of game
	/// time (Time.time, advanced by Host.RunFrame), or until stopped when it loops.
	/// </summary>
	public class AnimationState
	{
		internal float startTime;

		public string name;

		public bool enabled;

		public WrapMode wrapMode = WrapMode.Default;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; private set; }

		public float length
		{
			get { return clip.length; }
		}

		internal bool IsPlaying()
		{
			return enabled && (wrapMode == WrapMode.Loop || Time.time - startTime < length);
		}
	}
}
