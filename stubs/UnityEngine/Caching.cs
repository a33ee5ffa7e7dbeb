// Stand-in for the Unity engine: the cache of downloads, ready at once (nothing is cached).
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}
}
