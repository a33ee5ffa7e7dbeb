namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// The colour and intensity of an entity's light.
	/// </summary>
	public class LightData
	{
		/// <summary>
		/// The entity that holds the light.
		/// </summary>
		public int EntityId { get; set; }

		/// <summary>
		/// The red part of the colour.
		/// </summary>
		public float ColorR { get; set; }

		/// <summary>
		/// The green part of the colour.
		/// </summary>
		public float ColorG { get; set; }

		/// <summary>
		/// The blue part of the colour.
		/// </summary>
		public float ColorB { get; set; }

		/// <summary>
		/// The alpha of the colour.
		/// </summary>
		public float ColorA { get; set; }

		/// <summary>
		/// The light's intensity.
		/// </summary>
		public float Intensity { get; set; }
	}
}
