using System.Linq;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the inventory opener button and the incoming item visualizations.
	/// </summary>
	public class InventoryOpenerTest : PlayerGameTestCase
	{
		public override void SetUp()
		{
			Screen.width = 1024;
			Screen.height = 768;
			Input.mousePosition = new Vector3(500f, 300f, 0f);
			base.SetUp();
		}

		private void Frames(int count, float mouseX)
		{
			Input.mousePosition = new Vector3(mouseX, 300f, 0f);
			for (int i = 0; i < count; i++)
			{
				Host.RunFrame(0.02f);
			}
		}

		/// <summary>
		/// The newest sliding object with the name (earlier games leave theirs behind).
		/// </summary>
		private MoveInOutHelper Mover(string name)
		{
			return ((MoveInOutHelper[])Object.FindObjectsOfType(typeof(MoveInOutHelper))).Last(m => m.name == name);
		}

		/// <summary>
		/// The object that the last left click hit in the scene.
		/// </summary>
		private GameObject ClickedObject()
		{
			return ((MouseClickData)Events.FindLast(e => e.EventType.Equals(MynosEventType.LeftMouseClick)).EventData).ClickedObject;
		}

		/// <summary>
		/// The mouse at the left edge slides the button in (rooting the character and taking
		/// interaction away, so a click beside it reaches nothing in the scene), away from it slides
		/// it out; a click opens the inventory; without user interaction it is locked and stays out.
		/// </summary>
		[UnitTest()]
		public void TestOpener()
		{
			MoveInOutHelper button = Mover("Inventory Opener Button");
			CharacterSystem characters = Game.GetComponent<CharacterSystem>();
			GameObject floor = new GameObject("Floor", typeof(BoxCollider));
			floor.transform.position = new Vector3(0f, 0f, 20f);
			floor.transform.localScale = new Vector3(100f, 100f, 1f);
			Frames(20, 5f);
			Assert.Equal(0f, button.transform.position.x);
			Assert.True(characters.CharacterRootedInPlace && Handled(MynosActionType.SetUserInteraction, false));
			Frames(1, 100f);
			Input.SetMouseButton(0, true);
			Frames(2, 100f);
			Input.SetMouseButton(0, false);
			Assert.Null(ClickedObject());
			Frames(1, 5f);
			Input.SetMouseButton(0, true);
			Frames(2, 5f);
			Input.SetMouseButton(0, false);
			Assert.True(Handled(MynosActionType.ShowInventory, true));
			Frames(20, 500f);
			Assert.True(Mathf.Abs(button.transform.position.x + 0.1f) < 0.0001f);
			Assert.False(characters.CharacterRootedInPlace);
			Input.SetMouseButton(0, true);
			Frames(2, 500f);
			Input.SetMouseButton(0, false);
			Assert.Equal(floor, ClickedObject());
			GameObject.DestroyImmediate(floor);
			Game.EventManager.QueueEvent(MynosActionType.DisableUserInteraction, null);
			Frames(20, 5f);
			Assert.True(Mathf.Abs(button.transform.position.x + 0.1f) < 0.0001f);
			Assert.True(button.GetComponent<GuiButton>().IsLocked);
		}

		/// <summary>
		/// IncomingItemVisualizationSystemC: an added item slides in on the panel with the put-in sound and out again;
		/// opening the inventory takes it away at once, and leaves the panel out when it shows nothing.
		/// </summary>
		[UnitTest()]
		public void TestIncomingItemC()
		{
			MoveInOutHelper panel = Mover("IncomingItemVisualization");
			Game.EventManager.QueueEvent(MynosActionType.ShowInventory, true);
			Frames(5, 500f);
			Assert.True(Mathf.Abs(panel.transform.position.x + 0.1f) < 0.0001f);
			Game.EventManager.QueueEvent(MynosActionType.AddItem, "Default");
			Frames(20, 500f);
			Assert.Equal(0f, panel.transform.position.x);
			Assert.Equal("Default", panel.GetComponentsInChildren<GUITexture>()[1].texture.name);
			Assert.True(Events.Exists(e => e.EventData is SoundActionData && ((SoundActionData)e.EventData).ClipName == "INV_put_in"));
			Frames(60, 500f);
			Assert.True(Mathf.Abs(panel.transform.position.x + 0.1f) < 0.0001f);
			Assert.Equal(0, panel.transform.childCount);
			Game.EventManager.QueueEvent(MynosActionType.AddItem, "Default");
			Frames(20, 500f);
			Game.EventManager.QueueEvent(MynosActionType.ShowInventory, true);
			Frames(20, 500f);
			Assert.True(Mathf.Abs(panel.transform.position.x + 0.1f) < 0.0001f);
			Assert.Equal(0, panel.transform.childCount);
		}

		/// <summary>
		/// IncomingItemVisualizationSystemB (on a game that has it instead of C): the blink texture fades in and out; an item
		/// added meanwhile shows after it.
		/// </summary>
		[UnitTest()]
		public void TestIncomingItemB()
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera));
			camera.tag = "MainCamera";
			Game.AddMynosSystem<IncomingItemVisualizationSystemB>();
			Game.EventManager.QueueEvent(MynosActionType.AddItem, "Default");
			Frames(15, 500f);
			GUITexture blink = GameObject.Find("Visualization of Default").guiTexture;
			Assert.Equal("InventoryBlink", blink.texture.name);
			Assert.True(blink.color.a > 0.4f && blink.color.a < 1f);
			Game.EventManager.QueueEvent(MynosActionType.AddItem, "Default");
			Frames(40, 500f);
			Assert.Null(GameObject.Find("Visualization of Default"));
			Frames(60, 500f);
			Assert.NotNull(GameObject.Find("Visualization of Default"));
			GameObject.DestroyImmediate(camera);
		}
	}
}
