namespace Zallelia.Mynos
{
	/// <summary>
	/// Makes an entity a point the player walks to for a hotspot or a scene item.
	/// </summary>
	public class WalkToPointComponent : EntityComponent
	{
	}
}
