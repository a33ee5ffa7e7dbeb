using System.Collections.Generic;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The game's movement system, the one SceneSystem asks which entities moved in a scene.
	/// </summary>
	public interface IMovementSystem
	{
		/// <summary>
		/// The ids of the entities moved since the scene began.
		/// </summary>
		List<int> MovedEntities();
	}
}
