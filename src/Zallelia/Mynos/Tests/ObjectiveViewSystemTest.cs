using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the objective notebook, with a HelpSet prefab and objectives built here.
	/// </summary>
	public class ObjectiveViewSystemTest : PlayerGameTestCase
	{
		private GameObject prefab, objectives, mainSet, helpSet;

		public override void SetUp()
		{
			prefab = new GameObject("HelpSet");
			// Kept inactive so the template's own children are not live in the scene; the view
			// system gets it through Resources.
			prefab.SetActive(false);
			foreach (string name in new[] { "Notebook Joe", "Notebook Christine", "Joe", "Christine", "BackButton", "CharacterChangeButton" })
			{
				// Names ending in "Button" get real GUI buttons so clicks can hit them; the
				// notebook and character names only need objects to find.
				GameObject child = name.EndsWith("Button") ? AlcatrazGuiCreator.CreateButton(name.Length * 4f, 10f, 1f, false, false, false, 1f, 1f, 5f, 10f, 1200f, 0f, 0f, "", null, null, null) : new GameObject();
				child.name = name;
				child.transform.parent = prefab.transform;
			}
			// Registered before base.SetUp builds the game, so the prefab is in place when
			// ObjectiveViewSystem starts.
			Resources.Put("Prefabs/HelpSet", prefab);
			mainSet = new GameObject("Main set");
			objectives = new GameObject("Objectives");
			Objective(Objective(objectives, 1000136, "A"), 1000136, "B");
			Objective(objectives, 2000005, "C");
			base.SetUp();
			helpSet = GamePrefab.GetComponent<ObjectiveViewSystem>().Visualization;
			// Matches the character of A and B, so the notebook opens on them rather than on C.
			Game.VariableSystem.SetIntValue(ReservedVariable.PlayerId.ToString(), 1000136);
			Game.EventManager.QueueEvent(MynosEventType.SceneChanged, "Test");
			Game.EventManager.QueueEvent(MynosActionType.ShowObjectives, true);
			// A negative x never presses the button; the call only runs three frames, which handle
			// the queued events and open the notebook.
			Click(-1f, 0f);
		}

		public override void TearDown()
		{
			Resources.Put("Prefabs/HelpSet", null);
			Click(-1f, 0f);
			foreach (GameObject o in new[] { helpSet, prefab, objectives, mainSet })
			{
				GameObject.DestroyImmediate(o);
			}
			base.TearDown();
		}

		private GameObject Objective(GameObject parent, int character, string title)
		{
			GameObject objectiveObject = new GameObject(title);
			objectiveObject.transform.parent = parent.transform;
			ObjectiveComponent objective = objectiveObject.AddComponent<ObjectiveComponent>();
			objective.BelongsToCharacter = character;
			// The clip is named after the title, so a SpeakText's SoundName ("B", "C") shows which
			// objective was clicked.
			objective.DescriptiveSound = new AudioClip { name = title };
			foreach (string part in new[] { "Title", "Description" })
			{
				GameObject text = new GameObject(part);
				text.transform.parent = objectiveObject.transform;
				// First letter of the part plus the title: "TA" and "DA" for A.
				text.AddComponent<TextComponent>().Text = part[0] + title;
			}
			return objectiveObject;
		}

		/// <summary>
		/// Clicks at x, y percent of the screen (x -1: moves away).
		/// </summary>
		private void Click(float x, float y)
		{
			// Percent to pixels plus a 2-pixel offset; on an 800-pixel-wide screen, x 84 gives
			// 674.
			Input.mousePosition = new Vector3(x * Screen.width / 100f + 2f, y * Screen.height / 100f + 2f, 0f);
			Host.RunFrame(0.01f);
			Input.SetMouseButton(0, x >= 0f);
			Host.RunFrame(0.01f);
			Input.SetMouseButton(0, false);
			Host.RunFrame(0.01f);
		}

		private string Texts()
		{
			string shown = "";
			foreach (Transform t in GameObject.Find("Help Set/Texts").transform)
			{
				// Each entry is the x position in screen percent followed by the text, e.g. "15TB
				// ", so indentation shows in the string.
				shown += t.GetComponentInChildren<GuiHelper>().xPosInScreenPercent + t.GetComponentInChildren<GUIText>().text + " ";
			}
			return shown;
		}

		/// <summary>
		/// The notebook opens on the main character's objectives (nested ones indented), switches
		/// character, and closes by the back button and on a scene change (the loaded scene holds its
		/// main camera).
		/// </summary>
		[UnitTest()]
		public void TestShowSwitchAndClose()
		{
			Assert.False(mainSet.activeSelf);
			Assert.True(GameObject.Find("Help Set/Notebook Joe") != null && GameObject.Find("Help Set/Notebook Christine") == null);
			Assert.Equal("5TA 10DA 15TB 20DB ", Texts());
			// Presses the character change button; afterwards only C's title and description
			// remain.
			Click(84f, 10f);
			Assert.True(GameObject.Find("Help Set/Notebook Christine") != null && GameObject.Find("Help Set/Notebook Joe") == null);
			Assert.Equal("55TC 60DC ", Texts());
			Click(40f, 10f);
			Assert.Null(GameObject.Find("Help Set"));
			Assert.True(mainSet.activeSelf);
			Game.EventManager.QueueEvent(MynosActionType.ShowObjectives, true);
			Host.RunFrame(0.01f);
			Assert.NotNull(GameObject.Find("Help Set"));
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, "UnitTestScene2");
			Host.RunFrame(0.01f);
			Assert.Null(GameObject.Find("Help Set"));
			Host.RunFrame(0.01f);
			Assert.NotNull(Camera.main);
		}

		/// <summary>
		/// Clicking an objective's title speaks its descriptive sound, by the notebook's character.
		/// </summary>
		[UnitTest()]
		public void TestTitleSpeaks()
		{
			Click(15f, 66f);
			Assert.True(Events.Exists(e => e.EventType.Equals(MynosActionType.SpeakText) && ((SpeechActionData)e.EventData).SoundName == "B"));
			Click(84f, 10f);
			Click(55f, 76f);
			Assert.True(Events.Exists(e => e.EventType.Equals(MynosActionType.SpeakText) && ((SpeechActionData)e.EventData).SoundName == "C" && ((SpeechActionData)e.EventData).EntityId == 999999995));
		}
	}
}
