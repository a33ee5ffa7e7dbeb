namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A screen resolution.
	/// </summary>
	public class ResolutionData
	{
		/// <summary>
		/// The width in pixels.
		/// </summary>
		public int Width { get; set; }

		/// <summary>
		/// The height in pixels.
		/// </summary>
		public int Height { get; set; }

		/// <summary>
		/// The refresh rate in hertz.
		/// </summary>
		public int RefreshRate { get; set; }
	}
}
