/*
 * Exposes the event and system managers that ISystem.InitSystem receives.
 */
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos
{
	public interface IGame
	{
		EventManager EventManager { get; }
		SystemManager SystemManager { get; }
	}
}
