using System.Collections.Generic;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for FlickerSoundObserver on a flickering light, with the player's game.
	/// </summary>
	public class FlickerSoundObserverTest : PlayerGameTestCase
	{
		/// <summary>
		/// FlickerSoundObserver queues the off sound when the light switches off, the on sound
		/// when it switches on.
		/// </summary>
		[UnitTest()]
		public void TestFlickerSound()
		{
			IAssetSystem assets = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
			GameObject lamp = new GameObject("Lamp");
			lamp.AddComponent<Light>();
			FlickerLightObservable flicker = lamp.AddComponent<FlickerLightObservable>();
			flicker.minSecsOn = flicker.maxSecsOn = flicker.minSecsOff = flicker.maxSecsOff = 1f;
			FlickerSoundObserver observer = lamp.AddComponent<FlickerSoundObserver>();
			observer.flickerObservable = flicker;
			observer.switchOnSound = (AudioClip)assets.LoadAssetByName("INV_put_in");
			observer.switchOffSound = (AudioClip)assets.LoadAssetByName("Default");
			for (int i = 0; i < 4; i++)
				Host.RunFrame(0.5f);
			List<string> played = Events.FindAll(e => e.EventType.Equals(MynosActionType.Play2DSound)).ConvertAll(e => ((SoundActionData)e.EventData).ClipName);
			Assert.Equal("Default,INV_put_in", string.Join(",", played));
			Object.DestroyImmediate(lamp);
		}
	}
}
