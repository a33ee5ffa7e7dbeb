namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A line that an entity speaks: its voice clip, its subtitle entity and how it is played.
	/// </summary>
	public class SpeechActionData
	{
		/// <summary>
		/// The name of the voice clip.
		/// </summary>
		public string SoundName { get; set; }

		/// <summary>
		/// The entity that speaks.
		/// </summary>
		public int EntityId { get; set; }

		/// <summary>
		/// The entity that holds the line's text.
		/// </summary>
		public int TextEntityId { get; set; }

		/// <summary>
		/// The talk animation.
		/// </summary>
		public string AnimationName { get; set; }

		/// <summary>
		/// Whether the talk animation loops.
		/// </summary>
		public bool LoopAnimation { get; set; }

		/// <summary>
		/// Whether the next action waits for the line to end.
		/// </summary>
		public bool WaitBeforeNextAction { get; set; }

		/// <summary>
		/// The time before the line starts.
		/// </summary>
		public float Delay { get; set; }

		/// <summary>
		/// The length of the line; zero when not known.
		/// </summary>
		public float Duration { get; set; }

		/// <summary>
		/// The scripted volume.
		/// </summary>
		public float Volume { get; set; }

		/// <summary>
		/// Whether the speaker goes idle after the line.
		/// </summary>
		public bool IdleAfterSpeech { get; set; }
	}
}
