using System.Collections.Generic;
using SharpUnit;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for FadeSystem.
	/// </summary>
	public class FadeSystemTest : MynosTestCase
	{
		/// <summary>
		/// Tests that a fade out with no time takes the default time, and a fade in the default
		/// time that SetFadeTime sets, each queuing its end event.
		/// </summary>
		[UnitTest()]
		public void TestFadeOutAndIn()
		{
			FadeSystem fade = GameObject.GetComponent<FadeSystem>();
			List<object> ends = new List<object>();
			Game.EventManager.RegisterListener(MynosEventType.FadeOutEnd, e => ends.Add(e.EventType));
			Game.EventManager.RegisterListener(MynosEventType.FadeInEnd, e => ends.Add(e.EventType));

			Game.EventManager.QueueEvent(MynosActionType.FadeOut, new FloatBoolData());
			Game.EventManager.ProcessEvents();
			fade.UpdateSystem(2.5f);
			Game.EventManager.ProcessEvents();
			Assert.Equal(0, ends.Count);
			fade.UpdateSystem(1f);
			Game.EventManager.ProcessEvents();
			Assert.Equal(1, ends.Count);
			Assert.Equal(MynosEventType.FadeOutEnd, ends[0]);

			Game.EventManager.QueueEvent(MynosActionType.SetFadeTime, 1f);
			Game.EventManager.QueueEvent(MynosActionType.FadeIn, new FloatBoolData());
			Game.EventManager.ProcessEvents();
			fade.UpdateSystem(0.25f);
			fade.UpdateSystem(0.25f);
			fade.OnGUI();
			// Halfway through, each tick has taken its share of what was left: a third remains.
			Assert.True(UnityEngine.GUI.color.a > 0.3f && UnityEngine.GUI.color.a < 0.4f);
			fade.UpdateSystem(1.5f);
			Game.EventManager.ProcessEvents();
			Assert.Equal(2, ends.Count);
			Assert.Equal(MynosEventType.FadeInEnd, ends[1]);
		}

		/// <summary>
		/// Tests that a fade out skipped halfway ends at once, fully faded out, also after a fade in
		/// that ended earlier (the skip hands both to the skip handler).
		/// </summary>
		[UnitTest()]
		public void TestSkipFade()
		{
			FadeSystem fade = GameObject.GetComponent<FadeSystem>();
			Game.EventManager.QueueEvent(MynosActionType.FadeIn, new FloatBoolData { Float = 1f });
			Game.EventManager.ProcessEvents();
			fade.UpdateSystem(1.5f);
			Game.EventManager.QueueEvent(MynosActionType.FadeOut, new FloatBoolData { Float = 2f });
			Game.EventManager.ProcessEvents();
			fade.UpdateSystem(0.5f);
			Game.EventManager.QueueEvent(MynosActionType.SkipCurrentActions);
			Game.EventManager.ProcessEvents();
			UnityEngine.GUI.color = new UnityEngine.Color(0f, 0f, 0f, 0f);
			fade.OnGUI();
			Assert.Equal(1f, UnityEngine.GUI.color.a);
		}
	}
}
