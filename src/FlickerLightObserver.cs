/*
 * Copies a FlickerLightObservable's on or off state onto this object's light, using its own two
 * intensities.
 */
using UnityEngine;

public class FlickerLightObserver : MonoBehaviour, MonoObserver
{
    public FlickerLightObservable ObjectToReactTo;

    public float onIntensity = 1;
    public float offIntensity = .5f;

    void Start () 
    {
        ObjectToReactTo.AddObserver(this);
    }

    public void ObserverUpdate(MonoObservable sender, object data)
    {
        // Notifications whose data is not a bool are ignored.
        if (data is bool)
        {
            bool isOn = (bool) data;
            if (isOn)
            {
                light.intensity = onIntensity;
            }
            else
            {
                light.intensity = offIntensity;
            }
        }
    }
}
