namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A playing sound to fade out.
	/// </summary>
	public class FadeOutSoundData
	{
		/// <summary>
		/// The name of the clip.
		/// </summary>
		public string ClipName { get; set; }

		/// <summary>
		/// The time the sound fades out over.
		/// </summary>
		public float FadeOutTime { get; set; }
	}
}
