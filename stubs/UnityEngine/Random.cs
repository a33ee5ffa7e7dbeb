// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
	/// <summary>
	/// Random numbers from one shared generator.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>
		/// A random number from 0 to 1, both included.
		/// </summary>
		public static float value
		{
			get { return (float)(generator.Next(0, 1000001) / 1000000.0); }
		}
	}
}
