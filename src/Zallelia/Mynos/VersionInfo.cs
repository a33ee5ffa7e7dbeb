namespace Zallelia.Mynos
{
	/// <summary>
	/// A version number of the framework; stored with settings, so it serializes.
	/// </summary>
	public class VersionInfo
	{
		/// <summary>
		/// An empty version, for the XML serializer.
		/// </summary>
		public VersionInfo()
		{
		}

		/// <summary>
		/// A version of the given parts.
		/// </summary>
		public VersionInfo(int major, int minor, int build)
		{
			Major = major;
			Minor = minor;
			Build = build;
		}

		/// <summary>
		/// The version of the running framework.
		/// </summary>
		public static VersionInfo FrameworkVersion
		{
			get { return new VersionInfo(1, 0, 0); }
		}

		public int Major { get; set; }

		public int Minor { get; set; }

		public int Build { get; set; }

		/// <summary>
		/// The version as "major.minor.build".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}.{1}.{2}", Major, Minor, Build);
		}
	}
}
