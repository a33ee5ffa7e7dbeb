/*
 * Opens and closes the game menu for three action types, sending each request through
 * ChangeMenuState. That method finds and caches the MenuComponent on the GuiId entity and runs the
 * matching show or hide routine. It then sets the MenuOpen variable immediately and queues a
 * MenuShowing event carrying the new state. Each show routine activates the menu object, opens one
 * view and queues PauseGameStart, while hiding only calls Close.
 */
namespace Zallelia.Mynos.Systems.Defaults {
  using UnityEngine;
  using Zallelia.Mynos;
  using Zallelia.Mynos.EventData;
	using Zallelia.Mynos.Triggers;

  class MenuSystem : MynosSystem {

    /// <summary>
    /// ChangeMenuState skips only negative ids, so the default of 0 is looked up like any other id.
    /// </summary>
    private int guiId;
    public int GuiId {
      get { return this.guiId; }
      set { this.guiId = value; }
    }

    private delegate void InnerCall();
    /// <summary>
    /// Filled on the first successful lookup and never refreshed, so changing GuiId afterwards
    /// keeps the old component.
    /// </summary>
    private MenuComponent menuVisualization = null;

    public override void InitSystem(IGame game) {
      base.InitSystem(game);

			Game.EventManager.RegisterListener(MynosActionType.ShowMenu, OnShowMenu);
			Game.EventManager.RegisterListener(MynosActionType.ShowMenuLoadSave, OnShowMenuLoadSave);
			Game.EventManager.RegisterListener(MynosActionType.ShowMenuOptions, OnShowMenuOptions);

			Game.VariableSystem.SetBoolValue (ReservedVariable.MenuOpen.ToString (), false);
    }

    private void OnShowMenu(MynosEvent e) {
      // True shows the menu, and false hides it and records MenuOpen as false.
      bool visible = (bool)e.EventData;

      if (visible) {
        this.ChangeMenuState(this.ShowMenu, true);
      }
      else {
        this.ChangeMenuState(this.HideMenu, false);
      }
    }

    private void OnShowMenuLoadSave(MynosEvent e) {
      this.ChangeMenuState(this.ShowLoadSave, true);
    }
    
    private void OnShowMenuOptions(MynosEvent e) {
      this.ChangeMenuState(this.ShowOptions, true);
    }

    private void ChangeMenuState(InnerCall call, bool menuOpenAfterCall) {
      // A negative GuiId makes the request a silent no-op: no lookup, no variable change and no
      // event.
      if (this.guiId >= 0) {
        if (this.menuVisualization == null) {
          this.menuVisualization = Game.EntitySystem
            .GetEntity(guiId)
            .GetComponent<MenuComponent>();
        }

        if (this.menuVisualization != null) {
          call();
			
					// MenuOpen is set immediately, so it already holds the new state before the
					// queued MenuShowing reaches its listeners.
					SetBoolActionData actionData = new SetBoolActionData ();
					actionData.VariableName = ReservedVariable.MenuOpen.ToString ();
					actionData.VariableValue = menuOpenAfterCall;
					Game.EventManager.FireImmediately (MynosActionType.SetBool, actionData, "MenuSystem.ChangeMenuState");

					Game.EventManager.QueueEvent (MynosEventType.MenuShowing, menuOpenAfterCall, "MenuSystem.ChangeMenuState");
        }
        else {
          Debug.LogError("Not able to show menu, entity has no MenuComponent: " + guiId);
        }
      }
    }

    private void ShowMenu() {
      this.menuVisualization.gameObject.SetActive(true);
      this.menuVisualization.Open();

			Game.EventManager.QueueEvent(MynosActionType.PauseGameStart, null, "MenuSystem.ShowMenu");
    }

    /// <summary>
    /// Unlike the show routines, this neither changes the object's active state nor queues a pause
    /// event.
    /// </summary>
    private void HideMenu() {
      this.menuVisualization.Close();
    }

    private void ShowLoadSave() {
  		this.menuVisualization.gameObject.SetActive(true);
      this.menuVisualization.OpenLoadSave();

			Game.EventManager.QueueEvent(MynosActionType.PauseGameStart, null, "MenuSystem.ShowLoadSave");
    }

    private void ShowOptions() {
  		this.menuVisualization.gameObject.SetActive(true);
      this.menuVisualization.OpenOptions();

			Game.EventManager.QueueEvent(MynosActionType.PauseGameStart, null, "MenuSystem.ShowOptions");
    }
  }
}
