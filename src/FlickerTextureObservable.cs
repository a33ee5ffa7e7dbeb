/*
 * Flickers a renderer between two textures after random on and off durations and notifies
 * observers with the on state. A missing texture for a state hides the renderer instead.
 */
using System;
using Zallelia.Mynos;
using UnityEngine;

public class FlickerTextureObservable : MonoObservable
{
    public float minSecsOn = 0;
    public float maxSecsOn = 2;
    public float minSecsOff = 0;
    public float maxSecsOff = 2;

    public Texture imageOn;
    public Texture imageOff;

    private float timeLeft;
    private bool on;

    void Start()
    {
        on = true;
        if (imageOn == null)
        {
            // Without an explicit on image, the material's current texture serves as it.
            imageOn = renderer.sharedMaterial.mainTexture;
        }
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;

        if (timeLeft <= 0)
        {
            on = !on;
            if (on)
            {
                timeLeft = UnityEngine.Random.value*(maxSecsOn - minSecsOn) + minSecsOn;
                UpdateTexture(imageOn);
            }
            else
            {
                timeLeft = UnityEngine.Random.value*(maxSecsOff - minSecsOff) + minSecsOff;
                UpdateTexture(imageOff);
            }
                
            NotifyObservers(on);
        }
    }

    private void UpdateTexture(Texture tex)
    {
        if (tex != null)
        {
            if (!renderer.enabled)
            {
                renderer.enabled = true;
            }
            // This sets the shared material, so every renderer using that material changes texture
            // too.
            renderer.sharedMaterial.mainTexture = tex;
        }
        else
        {
            renderer.enabled = false;
        }
    }
}
