using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A sound to play in 2D, at an entity or at a position.
	/// </summary>
	public class SoundActionData
	{
		/// <summary>
		/// The name of the clip.
		/// </summary>
		public string ClipName { get; set; }

		/// <summary>
		/// The kind of sound, which decides its volume setting.
		/// </summary>
		public MynosSoundType SoundType { get; set; }

		/// <summary>
		/// The scripted volume.
		/// </summary>
		public float Volume { get; set; }

		/// <summary>
		/// Whether the sound loops.
		/// </summary>
		public bool Loop { get; set; }

		/// <summary>
		/// The entity the sound plays at.
		/// </summary>
		public int EntityId { get; set; }

		/// <summary>
		/// The position the sound plays at.
		/// </summary>
		public Vector3F Position { get; set; }

		/// <summary>
		/// Whether the sound survives a scene change.
		/// </summary>
		public bool Alive { get; set; }

		/// <summary>
		/// The time the sound fades in over.
		/// </summary>
		public float FadeTime { get; set; }
	}
}
