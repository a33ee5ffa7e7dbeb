/*
 * Shows a notebook screen of objectives for one of two characters, built from the HelpSet prefab
 * when the game starts. CreateHelpMiniSet instantiates the prefab, finds its notebooks, buttons
 * and local character copies by child name, registers the copies as entities and hides the set. A
 * show-objectives event takes the main character's id, then either hides the "Main set" scene
 * object and shows the notebook, or does the reverse. The change-character button swaps between
 * the two ids. ShowObjectives rebuilds the text buttons from the scene's "Objectives" object each
 * time, and clicking a title makes the matching local copy speak that objective's sound.
 */
using System;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

/// <summary>
/// A System for visualizing objectives in a similar way as in the inventory.
/// 
/// This system uses prefabs directly bound to the project.
/// </summary>
public class ObjectiveViewSystem : MynosSystem
{
	private GameObject notebookJoe;
    private GameObject notebookChristine;
	private GameObject visualization;
    private GameObject objectiveTexts;
    private GameObject mainSet;
    GuiButton backButton;
    GuiButton changeCharacterButton;
    private GameObject localJoe;
    private GameObject localChristine;
    //Entity Ids hard coded, because ObjectiveSystem doesn't know them
    private int globalJoeID = 1000136;
    private int globalChristineID = 2000005;
    /// <summary>
    /// Ids of the character copies inside the help set; the item-showing and speech actions target
    /// these, not the global characters.
    /// </summary>
    private int localJoeID = 999999996;
    private int localChristineID = 999999995;
    /// <summary>
    /// Character whose objectives are drawn. It is -1 until the first show-objectives event; with
    /// an id matching neither character, ShowObjectives changes no notebook and draws no texts.
    /// </summary>
    private int currentlyShownID = -1;

    public GameObject Visualization
    {
        get 
        {
            // Null until the game-started event has created the help set, and it stays null if the
            // prefab failed to load.
            return visualization;
        }
    }

    public ObjectiveViewSystem()
	{
	
	}

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        Game.EventManager.RegisterListener(MynosActionType.ShowObjectives, OnShowObjectives);
        Game.EventManager.RegisterListener(MynosEventType.EntityActivated, OnEntityActivated);
        Game.EventManager.RegisterListener(MynosEventType.GameStarted, OnGameStarted);
        Game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
        Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
    }

    public override void UpdateSystem(float dt)
    {
        base.UpdateSystem(dt);
    }

    private void OnEntityActivated(MynosEvent e)
    {
        if (mainSet == null)
        {
            // The lookup is repeated on each activation until it succeeds; after that the cached
            // object is kept until a scene change looks it up again.
            mainSet = GameObject.Find("Main set");
        }
    }

    /// <summary>
    /// Toggles the objective visualization on event or off
    /// </summary>
    /// <param name="e">Event</param>
    private void OnShowObjectives(MynosEvent e)
    {
        bool showObjectiveShell = (bool)e.EventData;

        CharacterSystem characterSystem = Game.SystemManager.GetSystem<CharacterSystem>();
        if (characterSystem != null)
        {
            // Each show resets the view to the active main character, so a swap made with the
            // change button lasts only until the next show event. Without a CharacterSystem, the
            // previous id is kept.
            currentlyShownID = characterSystem.MainCharacterId;
        }

        if (showObjectiveShell)
        {
            ShowObjectives();
        }
        else
        {
            CloseVisualization();
        }
    }

    private void OnGameStarted(MynosEvent e)
    {
        CreateHelpMiniSet();
    }

    private void OnChangeScene(MynosEvent e)
    {
        // Hides the notebook before a scene change and shows the main set again.
        CloseVisualization();
    }

    /// <summary>
    /// The "Main set" object was loaded after the mini set was created, so we save a handlebreak for now.
    /// </summary>
    /// <param name="e"></param>
    private void OnSceneChanged(MynosEvent e)
    {
        // Found again after every scene change; it stays null if the new scene has no object with
        // this name.
        mainSet = GameObject.Find("Main set");
        // The help set's character copies are registered with the entity system again after every
        // scene change.
        Game.EntitySystem.AddEntity(localJoe);
        Game.EntitySystem.AddEntity(localChristine);
    }

    /// <summary>
    /// Creates a set with a background and a notebook, which uses Mynos for animation and texts.
    /// </summary>
    private void CreateHelpMiniSet()
    {
        // If the prefab cannot be loaded, nothing is created and visualization stays null.
        UnityEngine.Object helpSetPrefab = Resources.Load("Prefabs/HelpSet");
        if (helpSetPrefab != null)
        {
            GameObject helpSet = Instantiate(helpSetPrefab) as GameObject;
            helpSet.name = "Help Set";
            //Find important parts
            foreach (Transform child in helpSet.transform)
            {
               if (child.gameObject.name.Equals("Notebook Joe"))
               {
                   notebookJoe = child.gameObject; 
               }
               if (child.gameObject.name.Equals("Notebook Christine"))
               {
                   notebookChristine = child.gameObject; 
               }
               if (child.gameObject.name.Equals("BackButton"))
               {
                   backButton = child.gameObject.GetComponent<GuiButton>();
               }
               if(child.gameObject.name.Equals("CharacterChangeButton"))
               {
                   changeCharacterButton = child.gameObject.GetComponent<GuiButton>();
               }
               if (child.gameObject.name.Equals("Joe"))
               {
                   localJoe = child.gameObject;
               }
                if (child.gameObject.name.Equals("Christine"))
                {
                    localChristine = child.gameObject;
               }
            }
            backButton.SetOnClickAction(() =>
            {
                // The back button closes the view by queuing the same show-objectives action with
                // false.
                Game.EventManager.QueueEvent(MynosActionType.ShowObjectives, false);
            });

            changeCharacterButton.SetOnClickAction(() =>
            {
                ChangeCharacterObjectives();
            });

            Game.EntitySystem.AddEntity(localJoe);
            Game.EntitySystem.AddEntity(localChristine);

            // The set starts hidden; ShowObjectives activates it.
            helpSet.SetActive(false);
            visualization = helpSet;
        }
    }
	
	/// <summary>
    /// Displays the objectives with their title and description.
	/// </summary>
	public void ShowObjectives()
	{
        // When no "Main set" was found, the help set is shown without hiding anything.
        if (mainSet != null)
        {
            mainSet.SetActive(false);
        }
		// Needs CreateHelpMiniSet to have built the help set first.
		visualization.SetActive(true);
        //Manually drawing Joe
        Game.EventManager.QueueEvent(MynosActionType.ShowItemOnCharacter, localJoeID);
        // Both copies get this action, not only the one whose notebook is shown.
        Game.EventManager.QueueEvent(MynosActionType.ShowItemOnCharacter, localChristineID);

        // An id matching neither character leaves both notebooks as they were.
        if (currentlyShownID == globalJoeID)
        {
            notebookJoe.SetActive(true);
            notebookChristine.SetActive(false);
        }
        else if (currentlyShownID == globalChristineID)
        {
            notebookJoe.SetActive(false);
            notebookChristine.SetActive(true);
        }

        // Game is cast to a Component and ObjectiveSystem is looked up on it; without that
        // component the set shows but no texts are drawn.
        ObjectiveSystem objectives = ((Component)Game).GetComponent<ObjectiveSystem>();

        if (objectives != null)
        {
            if (currentlyShownID == globalJoeID)
            {
                // Each character's list starts at its own x position: 5 for one, 55 for the other.
                DrawObjectiveTree(globalJoeID, 5f);
            }
            else if (currentlyShownID == globalChristineID)
            {
                DrawObjectiveTree(globalChristineID, 55f);
            }
        }
	}

    /// <summary>
    /// Changes the currently showing character between the the two shown ones (independent from actual active character).
    /// </summary>
    private void ChangeCharacterObjectives()
    {
        if (currentlyShownID == globalJoeID)
        {
            currentlyShownID = globalChristineID;
        }
        else
        {
            currentlyShownID = globalJoeID;
        }
        ShowObjectives();
    }

    /// <summary>
    /// Draws the objectives belonging to a character
    /// </summary>
    /// <param name="characterID">ID of the drawn character, used to filter the objectives</param>
    /// <param name="baseXPos">Starting position for drawing objectives.</param>
    private void DrawObjectiveTree(int characterID, float baseXPos)
    {
        // Layout: the first title sits at y 80 and each following objective 10 lower, so with
        // three objectives the titles land at 80, 70 and 60.
        float yPositionOnPage = 80f;
        // Each later objective sits 0.1 further in z, and its description 0.05 beyond its title.
        float buttonZPosition = 2f;

        //Find objectives
        GameObject objectivesParent = GameObject.Find("Objectives");
        if (objectivesParent == null)
        {
            Debug.LogError("No objectives found to be visualized.");
            return;
        }

        //Reset DrawnPositions
        if (objectiveTexts != null)
        {
            // Texts from the previous draw are destroyed as one group, so switching characters
            // leaves only the new list.
            Destroy(objectiveTexts);
            objectiveTexts = null;
        }

        objectiveTexts = new GameObject();
        objectiveTexts.name = "Texts";
        objectiveTexts.transform.parent = visualization.transform;

        //Draw objectives
        foreach (ObjectiveComponent child in objectivesParent.GetComponentsInChildren<ObjectiveComponent>())
        {
            // GetComponentsInChildren without its inactive flag returns only active objectives,
            // searched through the whole hierarchy under "Objectives".
            if (child.BelongsToCharacter == characterID)
            {
                // These placeholders stay when the objective has no child named "Title" or
                // "Description".
                string title = "Missing";
                string description = "Missing";

                foreach (Transform titleDescription in child.gameObject.transform)
                {
                    if (titleDescription.gameObject.name.Equals("Title"))
                    {
                        title = titleDescription.gameObject.GetComponent<TextComponent>().Text;
                    }

                    if (titleDescription.gameObject.name.Equals("Description"))
                    {
                        description = titleDescription.gameObject.GetComponent<TextComponent>().Text;
                    }
                }

                Font normalFont = Resources.Load("Dialogues/atwriter_black") as Font;
                Font hoverFont = Resources.Load("Dialogues/atwriter_darkgrey") as Font;
                float xOffset = 0f;

                // Objectives that are not direct children of "Objectives" are indented by 10 on x.
                if (!child.transform.parent.gameObject.name.Equals("Objectives"))
                {
                    xOffset = 10f;
                }

                #region Texts
                Texture2D texture = null;

                // One size argument grows with title length at 0.5 per character, so a
                // 20-character title gives 10. The texture argument is null for all three states.
                GameObject titleText = AlcatrazGuiCreator.CreateButton(baseXPos + xOffset, yPositionOnPage, buttonZPosition,
                                                                                false, false, false, title.Length * 0.50f, 1, 5, 40, 1200f, 0, 0,
                                                                                    title, texture, texture, texture);
                titleText.name = "Title";
                titleText.transform.parent = objectiveTexts.transform;


                titleText.GetComponentInChildren<GuiTextureHelper>().alignmentY = GuiElementAlignmentY.top;
                // Copied into a local declared inside the loop, so each click handler refers to
                // the objective of its own iteration.
                ObjectiveComponent objectiveCopy = child;

                titleText.GetComponent<GuiButton>().SetOnClickAction(() =>
                {
                    SpeechActionData speech = new SpeechActionData();
                    speech.AnimationName = "talk";
                    speech.Delay = 0f;
                    speech.Duration = 0f;
                    // The speaker is chosen from the currently shown character at click time; any
                    // id other than Joe's global id selects Christine's copy.
                    if (currentlyShownID == globalJoeID)
                    {
                        speech.EntityId = localJoeID;
                    }
                    else
                    {
                        speech.EntityId = localChristineID;
                    }
                    speech.LoopAnimation = true;
                    // The sound is named after the objective's DescriptiveSound and is read when
                    // the title is clicked.
                    speech.SoundName = objectiveCopy.GetComponent<ObjectiveComponent>().DescriptiveSound.name;
                    speech.Volume = 1f;
                    speech.IdleAfterSpeech = true;

                    Game.EventManager.QueueEvent(MynosActionType.SpeakText, speech);
                });
                
                // The hover behaviour switches the text between the two fonts loaded above; the
                // text starts in the normal font.
                ChangeTextColorOnHover hoverMouseBehaviour = titleText.GetComponentInChildren<GUIText>().gameObject.AddComponent<ChangeTextColorOnHover>();
                hoverMouseBehaviour.gameObject.guiText.font = normalFont;
                hoverMouseBehaviour.activeFont = normalFont;
                hoverMouseBehaviour.hoverFont = hoverFont;

                // The description sits 5 to the right of its title and 3 below it, slightly behind
                // it in z.
                GameObject descriptionText = AlcatrazGuiCreator.CreateText(baseXPos + xOffset + 5f, yPositionOnPage - 3, buttonZPosition + 0.05f,
                                                                                false, false, false, 30f, 1200f, description);
                descriptionText.name = "Description";
                descriptionText.guiText.font = normalFont;
                descriptionText.transform.parent = objectiveTexts.transform;
                #endregion

                yPositionOnPage -= 10f;
                buttonZPosition += 0.1f;
            }
        }
    }

    private void CloseVisualization()
    {
        // Both checks let this run before the help set exists or when no main set was found.
        if (visualization != null)
        {
            visualization.SetActive(false);
        }
        if (mainSet != null)
        {
            mainSet.SetActive(true);
        }
    }
}
