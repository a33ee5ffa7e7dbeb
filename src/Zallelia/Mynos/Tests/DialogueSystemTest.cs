using SharpUnit;
using Zallelia.Mynos.Dialogues;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the DialogueSystem.
	/// </summary>
	public class DialogueSystemTest : MynosTestCase
	{
		/// <summary>
		/// Name of dialogue variable.
		/// </summary>
		private const string DialogueVariableName = "testVar";
		
		/// <summary>
		/// Instance of the dialogue system.
		/// </summary>
		private DialogueSystem dialogueSystem;
		
		/// <summary>
		/// Instance of a dialogue.
		/// </summary>
		private Dialogue dialogue;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.DialogueSystemTest"/> class.
		/// </summary>
		public DialogueSystemTest() {}
		
		/// <summary>
		/// Prepare the unit tests.
		/// </summary>
		public override void SetUp()
		{
			// Set the base setup.
			base.SetUp();
			
			// Dialoguesystem.
			dialogueSystem = Game.SystemManager.GetSystem(typeof(DialogueSystem)) as DialogueSystem;
			
			// New dialogue.
			dialogue = new Dialogue() { Name = "TestDialogue" };
			
			// Dialoguelayer.
			DialogueLayer layer = new DialogueLayer();
			// Every layer gets one option so that layer 0 option 0 exists for the option tests and
			// layer index 1 is valid for the layer change.
			layer.Options.Add(new DialogueOption());
			dialogue.Layers.Add(layer);
			layer = new DialogueLayer();
			layer.Options.Add(new DialogueOption());
			dialogue.Layers.Add(layer);
			// The variable starts false, so the set and toggle tests can each prove a change by
			// reading true afterwards.
			dialogue.VariableTable.SetBoolValue(DialogueVariableName, false);
			
			// Add the dialogue.
			dialogueSystem.AddDialogue(dialogue);
		}
		
		/// <summary>
		/// Tests starting a dialogue.
		/// </summary>
		[UnitTest()]
		public void TestStartDialogue()
		{
			// FireImmediately dispatches inside the call, so the current dialogue can be checked
			// on the next line without processing a queue.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StartDialogue, dialogue.Name));
			Assert.NotNull(dialogueSystem.CurrentDialogue);
			Assert.Equal(dialogue.Name, dialogueSystem.CurrentDialogue.Name);
		}
		
		/// <summary>
		/// Tests ending the current dialogue.
		/// </summary>
		[UnitTest()]
		public void TestEndCurrentDialogue()
		{
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StartDialogue, dialogue.Name));
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.EndCurrentDialogue));
			Assert.Null(dialogueSystem.CurrentDialogue);
		}
		
		/// <summary>
		/// Tests changing a dialogue layer.
		/// </summary>
		[UnitTest()]
		public void TestChangeDialogueLayer()
		{
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StartDialogue, dialogue.Name));
			// Layer 1 is the second layer added in SetUp, the highest valid index with two layers.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.ChangeDialogueLayer, 1));
			Assert.Equal(1, dialogueSystem.CurrentDialogue.CurrentLayer);
		}
		
		/// <summary>
		/// Tests setting a dialogue variable.
		/// </summary>
		[UnitTest()]
		public void TestSetDialogueVariable()
		{
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StartDialogue, dialogue.Name));
			Assert.Equal(false, dialogueSystem.CurrentDialogue.VariableTable.GetBoolValue(DialogueVariableName));
			// The target dialogue is named in the data, yet the check reads the current dialogue,
			// so both must be the same instance.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.SetDialogueVariable, 
				new SetDialogueVariableData() { DialogueName = dialogue.Name, Value = true, VariableName = DialogueVariableName }));
			Assert.Equal(true, dialogueSystem.CurrentDialogue.VariableTable.GetBoolValue(DialogueVariableName));
		}
		
		/// <summary>
		/// Tests toggling a dialogue variable.
		/// </summary>
		[UnitTest()]
		public void TestToggleDialogueVariable()
		{
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StartDialogue, dialogue.Name));
			Assert.Equal(false, dialogueSystem.CurrentDialogue.VariableTable.GetBoolValue(DialogueVariableName));
			// Toggle data carries no value; only the name and the variable name are given.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.ToggleDialogueVariable, 
                new SetDialogueVariableData() { DialogueName = dialogue.Name, VariableName = DialogueVariableName }));
            Assert.Equal(true, dialogueSystem.CurrentDialogue.VariableTable.GetBoolValue(DialogueVariableName));
		}
		
		/// <summary>
		/// Tests disabling a dialogue option.
		/// </summary>
		[UnitTest()]
		public void TestDisableDialogueOption()
		{
			DialogueEventData data = new DialogueEventData() { DialogueName = dialogue.Name, DialogueLayer = 0, DialogueOption = 0 };
			Assert.True(dialogueSystem.OptionIsEnabled(dialogue.Name, 0, 0));
			Game.EventManager.FireImmediately(MynosActionType.DisableDialogueOption, data);
			Assert.False(dialogueSystem.OptionIsEnabled(dialogue.Name, 0, 0));
		}
		
		/// <summary>
		/// Tests enabling a dialogue option.
		/// </summary>
		[UnitTest()]
		public void TestEnableDialogueOption()
		{
			DialogueEventData data = new DialogueEventData() { DialogueName = dialogue.Name, DialogueLayer = 0, DialogueOption = 0 };
			Game.EventManager.FireImmediately(MynosActionType.DisableDialogueOption, data);
			Assert.False(dialogueSystem.OptionIsEnabled(dialogue.Name, 0, 0));
			Game.EventManager.FireImmediately(MynosActionType.EnableDialogueOption, data);
			Assert.True(dialogueSystem.OptionIsEnabled(dialogue.Name, 0, 0));
		}
		
		/// <summary>
		/// Tests marking a dialogue option as used.
		/// </summary>
		[UnitTest()]
		public void TestMarkDialogueOptionAsUsed()
		{
			DialogueOption option = dialogueSystem.GetDialogueOption(dialogue.Name, 0, 0);
			Game.EventManager.FireImmediately(MynosActionType.StartDialogue, dialogue.Name);
			Assert.False(option.State.GetUsed());
			// The argument 0 is an option index in the current layer, so StartDialogue must come
			// first for there to be a current dialogue.
			Game.EventManager.FireImmediately(MynosActionType.MarkCurrentDialogueOptionAsUsed, 0);	
			Assert.True(option.State.GetUsed());
		}
	}
}
