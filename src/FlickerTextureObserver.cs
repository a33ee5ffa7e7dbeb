/*
 * Shows imageOne while an observed FlickerLightObservable is on and imageTwo while it is off,
 * hiding the renderer when the chosen image is null.
 */
using UnityEngine;

public class FlickerTextureObserver : MonoBehaviour, MonoObserver
{
    public Texture imageOne;
    public Texture imageTwo;

    public FlickerLightObservable ObjectToReactTo;

    void Start()
    {
        // The first image is shown from the start, before any notification, and is assigned
        // without the null check that UpdateTexture makes.
        renderer.sharedMaterial.mainTexture = imageOne;
        ObjectToReactTo.AddObserver(this);
    }

    void Update()
    {
    }

    public void ObserverUpdate(MonoObservable sender, object data)
    {
        if (data is bool)
        {
            bool isOn = (bool) data;
            if (isOn)
            {
                UpdateTexture(imageOne);
            }
            else
            {
                UpdateTexture(imageTwo);
            }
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
            renderer.sharedMaterial.mainTexture = tex;
        }
        else
        {
            renderer.enabled = false;
        }
    }
}
