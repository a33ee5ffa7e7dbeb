using System.Linq;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Systems.Defaults;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the inventory: the folder, its items, tabs and buttons, lock and invert.
	/// </summary>
	public class InventoryTest : PlayerGameTestCase
	{
		private GameObject inventory;
		private GameObject itemArea;

		/// <summary>
		/// Builds the scene's inventory (Joe 1 is the main character, with a key and a rope;
		/// Christine 2 has a card) and lets InventoryStarter initialize it.
		/// </summary>
		public override void SetUp()
		{
			// The objectives view that the help button opens, as its prefab has it.
			GameObject helpSet = new GameObject("HelpSet");
			helpSet.SetActive(false);
			Button(helpSet, "BackButton", 0f, 0f, 0f);
			Button(helpSet, "CharacterChangeButton", 0f, 0f, 0f);
			Child(helpSet, "Joe");
			Child(helpSet, "Christine");
			Resources.Put("Prefabs/HelpSet", helpSet);
			base.SetUp();
			Screen.width = 1024;
			Screen.height = 768;
			foreach (string item in new string[] { "PlayerId", "ITM_AL_Key", "ITM_AL_Rope", "ITM_AL_Map", "ITM_SF_Card" })
			{
				Game.VariableSystem.SetIntValue(item, item.EndsWith("Map") ? 0 : 1);
			}
			inventory = new GameObject("Inventory");
			inventory.AddComponent<EntityComponent>().Id = 50;
			InventoryMediator mediator = inventory.AddComponent<InventoryMediator>();
			mediator.joeId = 1;
			mediator.christineId = 2;
			mediator.itemsPerColumn = 2;
			mediator.columnWidth = 0.01f;
			mediator.itemStartY = mediator.itemSlotWidth = mediator.itemHeight = 10f;
			mediator.itemStartX = 62f;
			mediator.itemSlotHeight = 15f;
			GameObject folder = Child(inventory, "Folder");
			MoveInOutHelper mover = folder.AddComponent<MoveInOutHelper>();
			mover.fadePosition = new Vector3(-1f, 0f, 0f);
			mover.startsAtFadePosition = true;
			mover.secondsToMove = 0.1f;
			itemArea = Child(folder, "ItemArea");
			GameObject back = AlcatrazGuiCreator.CreateTexture(40f, 0f, 0f, false, false, false, 0.8f, 1f, 100f, null);
			back.name = "FolderBack";
			back.transform.parent = itemArea.transform;
			// Right of the hidden opener button. The tabs move with the item area, 4 % to the right
			// once three columns are laid out.
			Button(back, "JoeInvButton", 76f, 80f, 1f);
			Button(back, "ChristineInvButton", 86f, 80f, 2f);
			Button(folder, "JoeCharacterButton", 80f, 60f, 0f).AddComponent<GUITexture>();
			Button(folder, "ChristineCharacterButton", 90f, 60f, 0f).AddComponent<GUITexture>();
			Button(folder, "HelpButton", 80f, 40f, 0f);
			Button(folder, "OpenMenuButton", 90f, 40f, 0f);
			Button(folder, "OpenMenuOptions", 80f, 20f, 0f);
			Button(folder, "OpenMenuLoadSave", 90f, 20f, 0f);
			Child(Child(inventory, "HoverTexts"), "itm_al_key").AddComponent<TextComponent>().Text = "A key";
			GameObject speakTexts = Child(inventory, "SpeakTexts");
			Child(speakTexts, "ITM_AL_Key").AddComponent<EntityComponent>().Id = 51;
			Child(speakTexts, "ITM_AL_Key_1").AddComponent<EntityComponent>().Id = 52;
			inventory.AddComponent<InventoryStarter>();
			Game.EntitySystem.FindComponents();
			Input.mousePosition = new Vector3(700f, 300f, 0f);
			Frames(1);
		}

		public override void TearDown()
		{
			GameObject.DestroyImmediate(inventory);
			Resources.Put("Prefabs/HelpSet", null);
			base.TearDown();
		}

		private GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}

		private GameObject Button(GameObject parent, string name, float x, float y, float depth)
		{
			GameObject button = AlcatrazGuiCreator.CreateButton(x, y, depth, false, false, false, 1f, 1f, 10f, 10f, 1200f, 0f, 0f, string.Empty, null, null, null);
			button.name = name;
			button.transform.parent = parent.transform;
			return button;
		}

		private void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Host.RunFrame(0.02f);
			}
		}

		private void Send(MynosActionType action, object data)
		{
			Game.EventManager.QueueEvent(action, data);
			Frames(20);
		}

		/// <summary>
		/// Hovers the point (in screen percent), then presses and releases the mouse button there.
		/// </summary>
		private void Click(float x, float y, int mouseButton)
		{
			Input.mousePosition = new Vector3(x * Screen.width / 100f, y * Screen.height / 100f, 0f);
			Frames(1);
			Input.SetMouseButton(mouseButton, true);
			Frames(1);
			Input.SetMouseButton(mouseButton, false);
			Frames(2);
		}

		private bool Has(object type)
		{
			return Events.Exists(x => x.EventType.Equals(type));
		}

		private object Last(object type)
		{
			return Events.FindLast(x => x.EventType.Equals(type)).EventData;
		}

		private string Items()
		{
			return string.Concat(itemArea.GetComponentsInChildren<GuiButton>().Where(b => b.name.StartsWith("Item_")).Select(b => b.name.Substring(5) + " "));
		}

		private string Variable(string name)
		{
			return Game.VariableSystem.GetStringValue(name);
		}

		/// <summary>
		/// Opening builds a button per item and three columns at least; an added item gets
		/// its button; closing slides the folder out and destroys the entity.
		/// </summary>
		[UnitTest()]
		public void TestOpenAndClose()
		{
			Send(MynosActionType.ShowInventory, true);
			Assert.True(Game.VariableSystem.GetBoolValue("Inventory"));
			Assert.Equal("ITM_AL_Key ITM_AL_Rope ", Items());
			Assert.True(Mathf.Abs(itemArea.transform.localPosition.x - 0.04f) < 0.0001f);
			Send(MynosActionType.AddItem, "ITM_AL_Map");
			Assert.Equal("ITM_AL_Key ITM_AL_Rope ITM_AL_Map ", Items());
			Send(MynosActionType.ShowInventory, false);
			Assert.False(Game.VariableSystem.GetBoolValue("Inventory"));
			Assert.Null(GameObject.Find("Inventory"));
		}

		/// <summary>
		/// Select, unselect (cursor texts reset), target; right click speaks; hover text.
		/// </summary>
		[UnitTest()]
		public void TestItems()
		{
			Send(MynosActionType.ShowInventory, true);
			Click(65f, 29f, 0);
			Assert.Equal("A key", Last(MynosActionType.ShowCursorText));
			Assert.Equal("ITM_AL_Key", Variable("ItemSelected"));
			Events.Clear();
			Click(65f, 29f, 0);
			Assert.Equal("None", Variable("ItemSelected"));
			Assert.Equal("View", ((SetStringActionData)Last(MynosActionType.SetCursorText)).VariableValue);
			Click(65f, 29f, 0);
			Click(65f, 14f, 0);
			Assert.Equal("ITM_AL_Rope", Variable("TargetItemSelected"));
			Assert.True(Has(MynosEventType.TargetItemSelected));
			Game.VariableSystem.SetStringValue("ItemSelected", "None");
			Click(65f, 29f, 1);
			Assert.Equal("ITM_AL_Key_1", ((SpeechActionData)Last(MynosActionType.SpeakText)).SoundName);
		}

		/// <summary>
		/// The tabs switch the shown inventory, the character button queues SwitchCharacter
		/// unless paused, help shows the objectives, the menu button closes and opens the menu.
		/// </summary>
		[UnitTest()]
		public void TestTabsAndButtons()
		{
			Send(MynosActionType.ShowInventory, true);
			Click(93f, 84f, 0);
			Assert.Equal("ITM_SF_Card ", Items());
			Click(83f, 64f, 0);
			Game.EventManager.FireImmediately(MynosActionType.PauseGame, true);
			Click(93f, 64f, 0);
			Assert.False(Has(MynosActionType.SwitchCharacter));
			Game.EventManager.FireImmediately(MynosActionType.PauseGame, false);
			Click(93f, 64f, 0);
			Assert.True(Has(MynosActionType.SwitchCharacter));
			Click(83f, 44f, 0);
			Assert.True(GamePrefab.GetComponent<ObjectiveViewSystem>().Visualization.activeSelf);
			// No menu in this scene: the menu system leaves ShowMenu alone.
			GamePrefab.GetComponent<MenuSystem>().GuiId = -1;
			Click(93f, 44f, 0);
			Assert.True(Game.Pause);
			Frames(60);
			Assert.False(Game.Pause);
			Assert.Equal(true, Last(MynosActionType.ShowMenu));
			Assert.Null(GameObject.Find("Inventory"));
		}

		/// <summary>
		/// Locking locks every button, the character buttons stay locked while switching is
		/// off; inverting inverts the item buttons and not the tabs.
		/// </summary>
		[UnitTest()]
		public void TestLockAndInvert()
		{
			Send(MynosActionType.ShowInventory, true);
			Send(MynosActionType.EnableCharacterSwitch, false);
			Send(MynosActionType.LockInventory, true);
			Assert.False(System.Array.Exists(inventory.GetComponentsInChildren<GuiButton>(), b => !b.IsLocked));
			Send(MynosActionType.LockInventory, false);
			GuiButton item = GameObject.Find("Item_ITM_AL_Key").GetComponent<GuiButton>();
			Assert.False(item.IsLocked);
			Assert.True(GameObject.Find("JoeCharacterButton").GetComponent<GuiButton>().IsLocked);
			Send(MynosActionType.ReverseMouseButtons, true);
			Assert.True(item.mouseInverted);
			Assert.False(GameObject.Find("JoeInvButton").GetComponent<GuiButton>().mouseInverted);
		}
	}
}
