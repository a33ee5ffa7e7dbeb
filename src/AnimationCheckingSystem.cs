/*
 * Keeps Animation components of entities that were told to animate or speak playing an idle clip
 * once they stop. The event listeners turn each entity id into the entity's first child Animation
 * and add it to a shared list. Each UpdateSystem pass scans that list for stopped animations and
 * fires PlayAnimationIdle for the owning entity. triedLastFrame gives each stopped animation one
 * attempt before it is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallelia.Mynos;
using UnityEngine;
using Zallelia.Mynos.EventData;

class AnimationCheckingSystem: MynosSystem
{
    /// <summary>
    /// Animations watched each frame; AddObject keeps it free of duplicates, and UpdateSystem
    /// removes the ones it gives up on.
    /// </summary>
    private List<Animation> animatedObjects = new List<Animation>();
    /// <summary>
    /// Animations that got an idle request on the previous pass; one that is still stopped on the
    /// next pass is dropped instead of being asked again.
    /// </summary>
    private List<Animation> triedLastFrame = new List<Animation>();

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        Game.EventManager.RegisterListener(MynosActionType.PlayAnimation, OnPlayAnimation);
        Game.EventManager.RegisterListener(MynosActionType.PlayAnimationIdle, OnPlayAnimationIdle);

        Game.EventManager.RegisterListener(MynosActionType.PlayAnimationAndWait, OnPlayAnimation);
        Game.EventManager.RegisterListener(MynosActionType.SpeakText, OnSpeakText);
        Game.EventManager.RegisterListener(MynosActionType.SpeakTextAtPosition, OnSpeakText);
        Game.EventManager.RegisterListener(MynosActionType.SpeakTextAtTrigger, OnSpeakText);
        Game.EventManager.RegisterListener(MynosActionType.SpeakTextRelative, OnSpeakText);
    }

    public override void UpdateSystem(float dt)
    {
        base.UpdateSystem(dt);
        // Removals are collected here and applied after the loop, because removing from
        // animatedObjects while enumerating it would make the enumerator throw.
        List<Animation> triedAndNoIdle = new List<Animation>();
        foreach (Animation animation in animatedObjects)
        {
            if (!animation.isPlaying && animation.GetClipCount() > 0)
            {
                EntityComponent entityComponent = animation.GetComponentInChildren<EntityComponent>();
                // With a parent, the search starts from the parent so sibling objects are
                // included, and it replaces the first result.
                if (animation.transform.parent != null)
                {
                    entityComponent = animation.transform.parent.GetComponentInChildren<EntityComponent>();
                }
                // Example: an animation stops, gets an idle request and is marked; if it is still
                // stopped on the next pass, this test fails and it goes to the removal list.
                if (entityComponent != null && !triedLastFrame.Contains(animation))
                {
                    int id = entityComponent.Id;
                    if (entityComponent.GetComponentInChildren<Animation>() != null)
                    {
                        Game.EventManager.FireImmediately(MynosActionType.PlayAnimationIdle, id, "AnimationCheckingSystem.Update");
                        triedLastFrame.Add(animation);
                    }
                    else
                    {
                        triedAndNoIdle.Add(animation);
                    }
                }
                else
                {
                    triedAndNoIdle.Add(animation);
                }
            }
            else if (triedLastFrame.Contains(animation))
            {
                triedLastFrame.Remove(animation);
            }
        }
        foreach (Animation animation in triedAndNoIdle)
        {
            animatedObjects.Remove(animation);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        animatedObjects.Clear();
    }

    private void OnPlayAnimation(MynosEvent e)
    {
        AnimationData data = e.EventData as AnimationData;
        AddObject(data.EntityId);
    }

    private void OnPlayAnimationIdle(MynosEvent e)
    {
        // This event carries the bare entity id, boxed as an int, rather than a data object.
        int entityId = (int) e.EventData;
        AddObject(entityId);
    }

    private void OnSpeakText(MynosEvent e)
    {
        SpeechActionData data = e.EventData as SpeechActionData;
        AddObject(data.EntityId);
    }

    private void AddObject(int id)
    {
        GameObject entity = Game.EntitySystem.GetEntity(id);
        if (entity != null)
        {
            Animation anim = entity.GetComponentInChildren<Animation>();
            if (anim != null && !animatedObjects.Contains(anim))
            {
                animatedObjects.Add(anim);
            }
        }
    }
}
