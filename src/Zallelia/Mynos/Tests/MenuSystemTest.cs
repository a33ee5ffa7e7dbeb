/*
 * Checks that MenuSystem, given the id of a menu entity the test builds, activates that entity on
 * the requested page, sets MenuOpen and pauses the game while open, then undoes all three on
 * closing. Each queued action takes effect only once ProcessEvents runs.
 */
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.Systems.Defaults;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for MenuSystem.
	/// </summary>
	public class MenuSystemTest : MynosTestCase
	{
		/// <summary>
		/// Built inside the test method rather than SetUp, and destroyed in TearDown after the
		/// game.
		/// </summary>
		private GameObject menu;

		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(menu);
		}

		/// <summary>
		/// Tests opening the menu on each page and closing it, with MenuOpen and the pause in step,
		/// and that a negative GuiId does nothing.
		/// </summary>
		[UnitTest()]
		public void TestOpenAndCloseMenu()
		{
			menu = new GameObject("Menu");
			menu.AddComponent<EntityComponent>().Id = 40;
			MenuMediator mediator = menu.AddComponent<MenuMediator>();
			// Run after adding the components, so the new entity with id 40 is known before GuiId
			// points at it.
			Game.EntitySystem.FindComponents();
			// Starts inactive so the first assertion shows that opening activated it.
			menu.SetActive(false);
			MenuSystem menuSystem = GameObject.GetComponent<MenuSystem>();
			menuSystem.GuiId = 40;

			Game.EventManager.QueueEvent(MynosActionType.ShowMenuLoadSave, true);
			Game.EventManager.ProcessEvents();
			Assert.True(menu.activeSelf);
			Assert.Equal("LoadSave", mediator.Page);
			Assert.True(Game.VariableSystem.GetBoolValue("MenuOpen"));
			Assert.True(Game.Pause);
			Game.EventManager.QueueEvent(MynosActionType.ShowMenuOptions, true);
			Game.EventManager.ProcessEvents();
			Assert.Equal("Options", mediator.Page);

			Game.EventManager.QueueEvent(MynosActionType.ShowMenu, false);
			Game.EventManager.ProcessEvents();
			Assert.False(menu.activeSelf);
			Assert.False(Game.VariableSystem.GetBoolValue("MenuOpen"));
			Assert.False(Game.Pause);

			Game.EventManager.QueueEvent(MynosActionType.ShowMenu, true);
			Game.EventManager.ProcessEvents();
			Assert.Equal("Main", mediator.Page);
			// With GuiId negative, the close below must leave the still-open menu active.
			menuSystem.GuiId = -1;
			Game.EventManager.QueueEvent(MynosActionType.ShowMenu, false);
			Game.EventManager.ProcessEvents();
			Assert.True(menu.activeSelf);
		}
	}
}
