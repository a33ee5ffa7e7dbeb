/*
 * Runs a flickering lamp, a follower that observes it and a sign that flickers by itself through
 * fixed half-second frames, and checks light intensities, textures and renderer visibility after
 * each frame. Every on and off bound is set to one second, so the timing gives the same result on
 * every run. The test destroys the three objects it creates at the end.
 */
using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the flickering light and texture and their observers.
	/// </summary>
	public class FlickerTest : TestCase
	{
		/// <summary>
		/// With one second on and off, a frame of half a second switches off at once and on again
		/// two frames later; the observers and the texture follow.
		/// </summary>
		[UnitTest()]
		public void TestFlicker()
		{
			Texture one = new Texture2D(1, 1), two = new Texture2D(1, 1), own = new Texture2D(1, 1);
			GameObject lamp = new GameObject("Lamp");
			lamp.AddComponent<Light>();
			FlickerLightObservable flicker = lamp.AddComponent<FlickerLightObservable>();
			// With equal minimum and maximum there is no randomness, and every on and off period
			// lasts exactly one second.
			flicker.minSecsOn = flicker.maxSecsOn = flicker.minSecsOff = flicker.maxSecsOff = 1f;

			GameObject follower = new GameObject("Follower");
			follower.AddComponent<Light>();
			// The texture observer's swaps are read back from this shared material's main texture.
			follower.AddComponent<Renderer>().sharedMaterial = new Material();
			FlickerLightObserver lightObserver = follower.AddComponent<FlickerLightObserver>();
			lightObserver.ObjectToReactTo = flicker;
			lightObserver.offIntensity = 0.2f;
			FlickerTextureObserver textureObserver = follower.AddComponent<FlickerTextureObserver>();
			textureObserver.ObjectToReactTo = flicker;
			textureObserver.imageOne = one;
			textureObserver.imageTwo = two;

			GameObject sign = new GameObject("Sign");
			// The sign's own texture is checked at the end to see that it stays in place, because
			// this flicker hides and shows the renderer.
			sign.AddComponent<Renderer>().sharedMaterial = new Material { mainTexture = own };
			FlickerTextureObservable signFlicker = sign.AddComponent<FlickerTextureObservable>();
			signFlicker.minSecsOn = signFlicker.maxSecsOn = signFlicker.minSecsOff = signFlicker.maxSecsOff = 1f;

			// First frame: everything reads off. The lamp is at 0.5, the follower at its
			// offIntensity of 0.2, the texture observer shows imageTwo and the sign is hidden.
			Host.RunFrame(0.5f);
			Assert.Equal(0.5f, lamp.light.intensity);
			Assert.Equal(0.2f, follower.light.intensity);
			Assert.Equal(two, follower.renderer.sharedMaterial.mainTexture);
			Assert.False(sign.renderer.enabled);
			// After two frames only 0.5 + 0.5 = 1 s of off time has passed, so the lamp still
			// reads its off intensity.
			Host.RunFrame(0.5f);
			Assert.Equal(0.5f, lamp.light.intensity);
			// The third frame ends the one-second off period. The lamp and follower return to 1,
			// the follower shows imageOne again, and the sign shows its own texture again.
			Host.RunFrame(0.5f);
			Assert.Equal(1f, lamp.light.intensity);
			Assert.Equal(1f, follower.light.intensity);
			Assert.Equal(one, follower.renderer.sharedMaterial.mainTexture);
			Assert.True(sign.renderer.enabled);
			Assert.Equal(own, sign.renderer.sharedMaterial.mainTexture);

			GameObject.DestroyImmediate(lamp);
			GameObject.DestroyImmediate(follower);
			GameObject.DestroyImmediate(sign);
		}
	}
}
