using System.Collections.Generic;
using Zallelia.Mynos.Collections;
using Zallelia.Mynos.Dialogues;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Keeps the dialogues by name and runs the current one: its layer, its variables and its
	/// options. After a start, a layer change or a chosen option it waits Delay and then queues
	/// DialogueShowing, for the options to be offered again.
	/// </summary>
	public class DialogueSystem : MynosSystem
	{
		private Dictionary<string, Dialogue> dialogues = new Dictionary<string, Dialogue>();

		private bool showPending;

		/// <summary>
		/// The dialogue being held, or null.
		/// </summary>
		public Dialogue CurrentDialogue { get; private set; }

		/// <summary>
		/// The time left before the current dialogue's options are offered again.
		/// </summary>
		public float Delay { get; set; }

		/// <summary>
		/// Listens for the dialogue actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.StartDialogue, OnStartDialogue);
			game.EventManager.RegisterListener(MynosActionType.EndCurrentDialogue, OnEndCurrentDialogue);
			game.EventManager.RegisterListener(MynosActionType.ChangeDialogueLayer, OnChangeDialogueLayer);
			game.EventManager.RegisterListener(MynosActionType.SetDialogueVariable, OnSetDialogueVariable);
			game.EventManager.RegisterListener(MynosActionType.ToggleDialogueVariable, OnToggleDialogueVariable);
			game.EventManager.RegisterListener(MynosActionType.EnableDialogueOption, OnEnableDialogueOption);
			game.EventManager.RegisterListener(MynosActionType.DisableDialogueOption, OnDisableDialogueOption);
			game.EventManager.RegisterListener(MynosActionType.MarkCurrentDialogueOptionAsUsed, OnMarkCurrentDialogueOptionAsUsed);
		}

		/// <summary>
		/// Counts Delay down and, when it has run out, offers the current dialogue's options.
		/// </summary>
		public override void UpdateSystem(float dt)
		{
			if (CurrentDialogue == null || !showPending)
			{
				return;
			}
			Delay -= dt;
			if (Delay <= 0f)
			{
				Delay = 0f;
				showPending = false;
				Game.EventManager.QueueEvent(MynosEventType.DialogueShowing, CurrentDialogue.Name, "DialogueSystem.UpdateSystem");
			}
		}

		/// <summary>
		/// Adds the dialogue under its name.
		/// </summary>
		public void AddDialogue(Dialogue dialogue)
		{
			dialogues[dialogue.Name] = dialogue;
		}

		/// <summary>
		/// The option of the dialogue by layer and option index.
		/// </summary>
		public DialogueOption GetDialogueOption(string dialogueName, int layer, int option)
		{
			return dialogues[dialogueName].Layers[layer].Options[option];
		}

		/// <summary>
		/// Whether the option is offered.
		/// </summary>
		public bool OptionIsEnabled(string dialogueName, int layer, int option)
		{
			return GetDialogueOption(dialogueName, layer, option).Enabled;
		}

		private void OnStartDialogue(MynosEvent e)
		{
			CurrentDialogue = dialogues[(string)e.EventData];
			CurrentDialogue.CurrentLayer = 0;
			showPending = true;
			Game.EventManager.QueueEvent(MynosEventType.DialogueStarted, CurrentDialogue.Name, "DialogueSystem.OnStartDialogue");
		}

		private void OnEndCurrentDialogue(MynosEvent e)
		{
			if (CurrentDialogue != null)
			{
				Game.EventManager.QueueEvent(MynosEventType.DialogueEnded, CurrentDialogue.Name, "DialogueSystem.OnEndCurrentDialogue");
			}
			CurrentDialogue = null;
			showPending = false;
		}

		private void OnChangeDialogueLayer(MynosEvent e)
		{
			CurrentDialogue.CurrentLayer = (int)e.EventData;
			showPending = true;
			Game.EventManager.QueueEvent(MynosEventType.DialogueLayerChanged, CurrentDialogue.CurrentLayer, "DialogueSystem.OnChangeDialogueLayer");
		}

		private void OnSetDialogueVariable(MynosEvent e)
		{
			SetDialogueVariableData data = (SetDialogueVariableData)e.EventData;
			dialogues[data.DialogueName].VariableTable.SetBoolValue(data.VariableName, data.Value);
			Game.EventManager.QueueEvent(MynosEventType.DialogueVariableChanged, data, "DialogueSystem.OnSetDialogueVariable");
		}

		private void OnToggleDialogueVariable(MynosEvent e)
		{
			SetDialogueVariableData data = (SetDialogueVariableData)e.EventData;
			VariableTable table = dialogues[data.DialogueName].VariableTable;
			table.SetBoolValue(data.VariableName, !table.GetBoolValue(data.VariableName));
			Game.EventManager.QueueEvent(MynosEventType.DialogueVariableChanged, data, "DialogueSystem.OnToggleDialogueVariable");
		}

		private void OnEnableDialogueOption(MynosEvent e)
		{
			DialogueEventData data = (DialogueEventData)e.EventData;
			GetDialogueOption(data.DialogueName, data.DialogueLayer, data.DialogueOption).Enabled = true;
			Game.EventManager.QueueEvent(MynosEventType.DialogueOptionEnabled, data, "DialogueSystem.OnEnableDialogueOption");
		}

		private void OnDisableDialogueOption(MynosEvent e)
		{
			DialogueEventData data = (DialogueEventData)e.EventData;
			GetDialogueOption(data.DialogueName, data.DialogueLayer, data.DialogueOption).Enabled = false;
			Game.EventManager.QueueEvent(MynosEventType.DialogueOptionDisabled, data, "DialogueSystem.OnDisableDialogueOption");
		}

		/// <summary>
		/// Marks the option, by its index in the current layer, as chosen.
		/// </summary>
		private void OnMarkCurrentDialogueOptionAsUsed(MynosEvent e)
		{
			CurrentDialogue.Layers[CurrentDialogue.CurrentLayer].Options[(int)e.EventData].State.SetUsed(true);
			showPending = true;
		}
	}
}
