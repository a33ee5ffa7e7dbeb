/*
 * Two local item action kinds, with Use as 0 and View as 1.
 */
using Zallelia.Mynos.Attributes;

namespace Zallelia.Mynos
{
	public enum LocalItemActionType
	{
		Use,
		View
	}
}
