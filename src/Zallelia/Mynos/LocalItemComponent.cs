namespace Zallelia.Mynos
{
	/// <summary>
	/// Makes an entity an item lying in the scene, which the player can pick up.
	/// </summary>
	public class LocalItemComponent : EntityComponent
	{
		/// <summary>
		/// Whether the item can be reached, so that hovering and clicking it count.
		/// </summary>
		public bool ReachAbleLocalItem = true;

		/// <summary>
		/// The point the player walks to for the item; null for none.
		/// </summary>
		public WalkToPointComponent WalkToPoint { get; set; }
	}
}
