/*
 * Declares a readable and writable name for objects that carry one.
 */
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos
{
	public interface INameable
	{
		string Name { get; set; }
	}
}
