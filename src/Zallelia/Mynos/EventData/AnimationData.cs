namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// An animation to play on an entity.
	/// </summary>
	public class AnimationData
	{
		/// <summary>
		/// The entity to animate.
		/// </summary>
		public int EntityId { get; set; }

		/// <summary>
		/// The animation's name.
		/// </summary>
		public string AnimationName { get; set; }

		/// <summary>
		/// Whether the animation loops.
		/// </summary>
		public bool Loop { get; set; }
	}
}
