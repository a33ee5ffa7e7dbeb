// Stand-in for the Unity engine: the quality levels and their settings (nothing is rendered).
namespace UnityEngine
{
	/// <summary>
	/// The current quality settings; a quality level resets them to that level's values.
	/// </summary>
	public static class QualitySettings
	{
		// Unity's six default levels, Fastest to Fantastic.
		private static readonly int[] pixelLightCounts = { 0, 0, 1, 2, 3, 4 };
		private static readonly AnisotropicFiltering[] anisotropicFilterings = { AnisotropicFiltering.Disable, AnisotropicFiltering.Disable, AnisotropicFiltering.Enable, AnisotropicFiltering.Enable, AnisotropicFiltering.ForceEnable, AnisotropicFiltering.ForceEnable };
		private static readonly int[] antiAliasings = { 0, 0, 0, 0, 2, 2 };
		private static readonly int[] shadowCascadeCounts = { 1, 1, 1, 2, 2, 4 };
		private static readonly float[] shadowDistances = { 15f, 20f, 20f, 40f, 70f, 150f };
		private static readonly BlendWeights[] blendWeightsOfLevels = { BlendWeights.OneBone, BlendWeights.TwoBones, BlendWeights.TwoBones, BlendWeights.FourBones, BlendWeights.FourBones, BlendWeights.FourBones };
		private static readonly int[] vSyncCounts = { 0, 0, 0, 1, 1, 1 };
		private static readonly float[] lodBiases = { 0.3f, 0.4f, 0.7f, 1f, 1.5f, 2f };

		static QualitySettings()
		{
			// This stub always starts at the last level and takes each level's values from the
			// fixed tables above; in Unity, both the starting level and every level's values come
			// from the project's quality settings.
			SetQualityLevel(pixelLightCounts.Length - 1, true);
		}

		public static int pixelLightCount { get; set; }

		public static AnisotropicFiltering anisotropicFiltering { get; set; }

		public static int antiAliasing { get; set; }

		public static ShadowProjection shadowProjection { get; set; }

		public static int shadowCascades { get; set; }

		public static float shadowDistance { get; set; }

		public static BlendWeights blendWeights { get; set; }

		public static int vSyncCount { get; set; }

		public static float lodBias { get; set; }

		public static int maximumLODLevel { get; set; }

		/// <summary>
		/// Resets every setting to the level's value; anti-aliasing only with the expensive changes.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			int level = System.Math.Max(0, System.Math.Min(index, pixelLightCounts.Length - 1));
			pixelLightCount = pixelLightCounts[level];
			anisotropicFiltering = anisotropicFilterings[level];
			if (applyExpensiveChanges)
			{
				antiAliasing = antiAliasings[level];
			}
			shadowProjection = ShadowProjection.StableFit;
			shadowCascades = shadowCascadeCounts[level];
			shadowDistance = shadowDistances[level];
			blendWeights = blendWeightsOfLevels[level];
			vSyncCount = vSyncCounts[level];
			lodBias = lodBiases[level];
			maximumLODLevel = 0;
		}
	}

	public enum AnisotropicFiltering
	{
		Disable,
		Enable,
		ForceEnable
	}

	public enum ShadowProjection
	{
		CloseFit,
		StableFit
	}

	public enum BlendWeights
	{
		OneBone = 1,
		TwoBones = 2,
		FourBones = 4
	}
}
