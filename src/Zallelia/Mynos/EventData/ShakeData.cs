namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A shaking of an entity and the sound that goes with it.
	/// </summary>
	public class ShakeData
	{
		/// <summary>
		/// The entity that shakes.
		/// </summary>
		public int EntityId { get; set; }

		/// <summary>
		/// The name of the sound's clip; empty for none.
		/// </summary>
		public string SoundFileName { get; set; }

		/// <summary>
		/// The scripted volume of the sound.
		/// </summary>
		public float SoundVolume { get; set; }
	}
}
