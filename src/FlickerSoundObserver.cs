using Zallelia.Mynos;
using UnityEngine;
using Zallelia.Mynos.EventData;

/// <summary>
/// Plays an on or off sound through the game's event queue each time the observed flicker toggles.
/// </summary>
public class FlickerSoundObserver : MonoBehaviour, MonoObserver
{
    public MonoObservable flickerObservable;

    public AudioClip switchOnSound;
    public AudioClip switchOffSound;
    public float volume = 1f;

    private MynosGame game;
    
    private void Start () 
    {
        if (flickerObservable != null) {
            flickerObservable.AddObserver(this);
        }
        // Requires a scene object named "GamePrefab" that carries a MynosGame.
        game = GameObject.Find("GamePrefab").GetComponent<MynosGame>();
    }

    public void ObserverUpdate(MonoObservable sender, object data) {
        if (data is bool) {
            bool isOn = (bool) data;
            
            SoundActionData soundData = new SoundActionData();
            soundData.SoundType = MynosSoundType.Effect;
            soundData.Volume = volume;
            //Unity sets a new AudioSource object when a new sound is played. Since this is a party sound that always stops automatically at the end, we have to tell the AudioSystem that this is the case
            soundData.Loop = false;
            // The sound is marked as neither looping nor kept alive, so the audio system treats it
            // as a one-shot.
            soundData.Alive = false;
            // With no clip assigned for the current state, the event is still queued, but without
            // a clip name.
            if (isOn)
            {
                if (switchOnSound != null)
                {
                    soundData.ClipName = switchOnSound.name;
                }
            }
            else
            {
                if (switchOffSound != null)
                {
                    soundData.ClipName = switchOffSound.name;
                }
            }

            game.EventManager.QueueEvent(MynosActionType.Play2DSound, soundData, "FlickerSoundObserver.ObserverUpdate");
        }
    }

}
