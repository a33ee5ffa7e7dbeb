/*
 * Five sound categories, with implicit values from Effect as 0 to Video as 4.
 */
using Zallelia.Mynos.Attributes;

namespace Zallelia.Mynos
{
	public enum MynosSoundType
	{
		Effect,
		Music,
		Overall,
		Speech,
		Video
	}
}
