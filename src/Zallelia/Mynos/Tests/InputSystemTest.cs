using System.Collections.Generic;
using UnityEngine;
using SharpUnit;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the InputSystem, added as the player adds it, with a camera and a hotspot box.
	/// </summary>
	public class InputSystemTest : MynosTestCase
	{
		private GameObject cameraObject;

		private GameObject hotspotObject;

		private GameObject floorObject;

		private InputSystem input;

		private List<MynosEvent> events = new List<MynosEvent>();

		/// <summary>
		/// A camera at the origin looking at a hotspot box 10 units ahead, with a floor box behind it.
		/// </summary>
		public override void SetUp()
		{
			cameraObject = new GameObject("TestCamera", typeof(Camera));
			floorObject = new GameObject("Floor", typeof(BoxCollider));
			floorObject.transform.position = new Vector3(0f, 0f, 20f);
			floorObject.transform.localScale = new Vector3(100f, 100f, 1f);
			hotspotObject = new GameObject("Door", typeof(BoxCollider));
			hotspotObject.transform.position = new Vector3(0f, 0f, 10f);
			hotspotObject.AddComponent<HotspotComponent>().Id = 701;
			hotspotObject.AddComponent<TextComponent>().Text = "Door";
			base.SetUp();
			// Texts as written: the default language (the player's LanguageSystem sets it).
			Game.SelectedLanguage = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>().GetDefaultSettings().Language;
			input = Game.AddMynosSystem<InputSystem>();
			input.HotSpotRayCastCamera = cameraObject.GetComponent<Camera>();
			Game.EventManager.RegisterListener(e => events.Add(e));
		}

		/// <summary>
		/// Releases the key and cleans up.
		/// </summary>
		public override void TearDown()
		{
			Input.SetKey(KeyCode.Escape, false);
			base.TearDown();
			GameObject.DestroyImmediate(cameraObject);
			GameObject.DestroyImmediate(hotspotObject);
			GameObject.DestroyImmediate(floorObject);
		}

		/// <summary>
		/// Runs the input system for one second and handles what it queued.
		/// </summary>
		private void Step()
		{
			events.Clear();
			input.UpdateSystem(1f);
			Game.EventManager.ProcessEvents();
		}

		/// <summary>
		/// The data of the event of the type handled in the last step, which must be there.
		/// </summary>
		private object DataOf(object type)
		{
			MynosEvent found = events.Find(e => e.EventType.Equals(type));
			Assert.NotNull(found);
			return found.EventData;
		}

		/// <summary>
		/// Hover and click on the hotspot, a click on the floor after leaving it, the other buttons, the
		/// wheel and a key.
		/// </summary>
		[UnitTest()]
		public void TestMouseAndKeys()
		{
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			Step();
			Assert.Equal("Door", DataOf(MynosActionType.ShowCursorText));
			Assert.Equal(701, DataOf(MynosEventType.HotspotHovered));
			Input.SetMouseButton(0, true);
			Step();
			Assert.Equal(701, DataOf(MynosEventType.HotspotClicked));
			Input.SetMouseButton(0, false);
			Input.mousePosition = new Vector3(5f, 5f, 0f);
			Input.SetMouseButton(0, true);
			Step();
			Assert.Equal(floorObject, ((MouseClickData)DataOf(MynosEventType.LeftMouseClick)).ClickedObject);
			Input.SetMouseButton(0, false);
			Input.SetMouseButton(1, true);
			Step();
			DataOf(MynosEventType.RightMouseClick);
			Input.SetMouseButton(1, false);
			Input.SetMouseButton(2, true);
			Step();
			DataOf(MynosEventType.MiddleMouseClick);
			Input.SetMouseButton(2, false);
			Input.SetAxis("Mouse ScrollWheel", 0.1f);
			Step();
			Assert.Equal(1, DataOf(MynosEventType.MouseWheelUp));
			Input.SetAxis("Mouse ScrollWheel", 0f);
			Input.SetKey(KeyCode.Escape, true);
			Step();
			Assert.Equal(KeyCode.Escape, DataOf(MynosEventType.KeyDown));
		}

		/// <summary>
		/// With CheckHotspotsBehindObjects, a hotspot behind a nearer object is the one hovered.
		/// </summary>
		[UnitTest()]
		public void TestHotspotBehindObject()
		{
			GameObject pillar = new GameObject("Pillar", typeof(BoxCollider));
			pillar.transform.position = new Vector3(0f, 0f, 5f);
			Game.CheckHotspotsBehindObjects = true;
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			Step();
			Assert.Equal(701, DataOf(MynosEventType.HotspotHovered));
			GameObject.DestroyImmediate(pillar);
		}
	}
}
