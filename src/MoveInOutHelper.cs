/*
 * Slides an object's local position between its usual position and fadePosition over secondsToMove
 * seconds. FadeIn and FadeOut start a slide, and Update advances it each frame. IsFadedIn and
 * IsFadedOut turn true only when a slide completes.
 */
using UnityEngine;

public class MoveInOutHelper : MonoBehaviour {
    public float secondsToMove = 1;

    /// <summary>
    /// Where a fade-in ends; captured in Start and, unless staticStartPosition is set, again on
    /// each FadeOut started while the object is at rest.
    /// </summary>
    private Vector3 usualPosition;
    
    private bool isFadingIn;
    private bool isFadingOut;
    private bool isFadedOut;
    private bool isFadedIn;

    public Vector3 fadePosition;

    private float progress;

    public bool startsAtFadePosition;

    public bool IsFadedIn {
         get { return isFadedIn; }
    }
    
    public bool IsFadedOut {
         get { return isFadedOut; }
    }

    public bool staticStartPosition;

    // Use this for initialization
    protected void Start () {
        usualPosition = transform.localPosition;
        isFadedOut = startsAtFadePosition;
        isFadedIn = !startsAtFadePosition;
        if (startsAtFadePosition) {
            transform.localPosition = fadePosition;
        }
    }
    
    // Update is called once per frame
    protected void Update ()
    {
        if (isFadingIn) {
            // progress runs from 0 to 1. Example: secondsToMove 2 at 0.02s per
            // frame adds 0.01 each frame, so the slide finishes after about 100 frames.
            progress += Time.deltaTime / secondsToMove;
            // Vector3.Lerp clamps the fraction, so overshooting 1 in the last frame still lands
            // exactly on the target.
            Vector3 newPos = Vector3.Lerp(fadePosition, usualPosition, progress);
            transform.localPosition = newPos;
            
            if (progress >= 1f) {
                isFadingIn = false;
                isFadedIn = true;
            }
        } else if (isFadingOut) {
            progress += Time.deltaTime / secondsToMove;
            Vector3 newPos = Vector3.Lerp(usualPosition, fadePosition, progress);
            transform.localPosition = newPos;
            
            if (progress >= 1f) {
                isFadingOut = false;
                isFadedOut = true;
            }
        }
    }
    
    public void FadeIn()
    {
        // Starting during a slide snaps to fadePosition first, so the new slide begins from its
        // own end point.
        if (IsMoving()) {
            transform.localPosition = fadePosition;
        }
        
        isFadingIn = true;
        isFadingOut = false;
        progress = 0;
        isFadedOut = false;
        // Both done flags stay false until Update finishes the slide.
        isFadedIn = false;
    }
    
    public void FadeOut()
    {
        if (IsMoving()) {
            transform.localPosition = usualPosition;
        } else {
            // At rest, the current position becomes the new usual position unless
            // staticStartPosition pins the one from Start, so a moved object fades back to where
            // it was.
            if (!staticStartPosition)
            {
                usualPosition = transform.localPosition;
            }
        }
        
        isFadingOut = true;
        isFadingIn = false;
        progress = 0;
        isFadedOut = false;
        isFadedIn = false;
    }
    
    public bool IsMoving() {
        return isFadingIn || isFadingOut;
    }

    /// <summary>
    /// Stops the slide where it is; neither done flag is set.
    /// </summary>
    public void Stop()
    {
        isFadingIn = false;
        isFadingOut = false;
    }
}
