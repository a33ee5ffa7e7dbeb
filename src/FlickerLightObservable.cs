/*
 * Toggles a light between two intensities after random on and off durations and notifies observers
 * with the new on state as a bool.
 */
using System;
using Zallelia.Mynos;
using UnityEngine;

public class FlickerLightObservable : MonoObservable
{
    public float minSecsOn = 0;
    public float maxSecsOn = 2;
    public float minSecsOff = 0;
    public float maxSecsOff = 2;

    public float onIntensity = 1;
    public float offIntensity = .5f;

    private float timeLeft;
    private bool on;

    void Start()
    {
        on = true;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;

        // timeLeft starts at zero and on starts true, so the first frame switches the light off.
        // Example: minSecsOff 0, maxSecsOff 2 and a random value of 0.25 give 0.5 seconds off.
        if (timeLeft <= 0)
        {
            on = !on;
            if (on)
            {
                timeLeft = UnityEngine.Random.value*(maxSecsOn - minSecsOn) + minSecsOn;
                light.intensity = onIntensity;
            }
            else
            {
                timeLeft = UnityEngine.Random.value*(maxSecsOff - minSecsOff) + minSecsOff;
                light.intensity = offIntensity;
            }
                
            NotifyObservers(on);
        }
    }
}
