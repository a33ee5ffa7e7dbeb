/*
 * Queues one action per graphics setting, processes them all in one batch and checks that Screen
 * and QualitySettings take each value. It then applies a quality level and checks that the level
 * overrides those values but keeps anti-aliasing and the vsync count. Results after the quality
 * level are read partly from the GraphicsSystem on GamePrefab and partly from QualitySettings.
 */
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the GraphicsSystem that the player puts on GamePrefab.
	/// </summary>
	public class GraphicsSystemTest : PlayerGameTestCase
	{
		/// <summary>
		/// Each action sets its quality setting; a quality level resets the others to its values
		/// and keeps the anti-aliasing and vsync set before.
		/// </summary>
		[UnitTest()]
		public void TestGraphicsActions()
		{
			EventManager events = Game.EventManager;
			// All twelve actions are queued before a single ProcessEvents, so every value is
			// checked after one processing pass.
			events.QueueEvent(MynosActionType.SetFullScreenMode, false);
			events.QueueEvent(MynosActionType.SetResolution, new ResolutionData { Width = 800, Height = 600, RefreshRate = 50 });
			events.QueueEvent(MynosActionType.SetPixelLightCount, 7);
			events.QueueEvent(MynosActionType.SetAnisotropicFiltering, AnisotropicFiltering.Disable);
			events.QueueEvent(MynosActionType.SetAntiAliasing, 8);
			events.QueueEvent(MynosActionType.SetShadowProjection, ShadowProjection.CloseFit);
			events.QueueEvent(MynosActionType.SetShadowCascades, 3);
			events.QueueEvent(MynosActionType.SetShadowDistance, 33f);
			events.QueueEvent(MynosActionType.SetBlendWeights, BlendWeights.OneBone);
			events.QueueEvent(MynosActionType.SetVsyncCount, 2);
			events.QueueEvent(MynosActionType.SetLodBias, 0.5f);
			events.QueueEvent(MynosActionType.SetMaximumLodLevel, 1);
			events.ProcessEvents();
			Assert.Equal(false, Screen.fullScreen);
			// Only the width of the 800 x 600 resolution is asserted. The height and the 50 Hz
			// refresh rate go unchecked.
			Assert.Equal(800, Screen.width);
			Assert.Equal(7, QualitySettings.pixelLightCount);
			Assert.Equal(AnisotropicFiltering.Disable, QualitySettings.anisotropicFiltering);
			Assert.Equal(8, QualitySettings.antiAliasing);
			Assert.Equal(ShadowProjection.CloseFit, QualitySettings.shadowProjection);
			Assert.Equal(3, QualitySettings.shadowCascades);
			Assert.Equal(33f, QualitySettings.shadowDistance);
			Assert.Equal(BlendWeights.OneBone, QualitySettings.blendWeights);
			Assert.Equal(2, QualitySettings.vSyncCount);
			Assert.Equal(0.5f, QualitySettings.lodBias);
			Assert.Equal(1, QualitySettings.maximumLODLevel);

			// Level 5 replaces the values set above: pixel lights go from 7 to 4, shadow distance
			// from 33 to 150 and projection from CloseFit to StableFit. Anti-aliasing stays at 8
			// and the vsync count stays at 2.
			events.QueueEvent(MynosActionType.SetQualityLevel, 5);
			events.ProcessEvents();
			// Pixel lights, shadow distance and anti-aliasing are read from the system's own
			// properties, not from QualitySettings.
			GraphicsSystem graphics = GamePrefab.GetComponent<GraphicsSystem>();
			Assert.Equal(4, graphics.PixelLightCount);
			Assert.Equal(150f, graphics.ShadowDistance);
			Assert.Equal(ShadowProjection.StableFit, QualitySettings.shadowProjection);
			Assert.Equal(8, graphics.AntiAliasing);
			Assert.Equal(2, QualitySettings.vSyncCount);
		}
	}
}
