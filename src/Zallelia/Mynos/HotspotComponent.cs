namespace Zallelia.Mynos
{
	/// <summary>
	/// Makes an entity a hotspot: a place the player hovers and clicks, and walks to.
	/// </summary>
	public class HotspotComponent : EntityComponent
	{
		/// <summary>
		/// Whether the hotspot can be reached, so that hovering and clicking it count.
		/// </summary>
		public bool ReachAbleHotspot = true;

		/// <summary>
		/// The point the player walks to for the hotspot; null for none.
		/// </summary>
		public WalkToPointComponent WalkToPoint { get; set; }
	}
}
