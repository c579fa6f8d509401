/*
 * Plays a texture array on the renderer from a coroutine that only ChangeAnimation starts; Start
 * merely sets the first index and rate. A non-looping run fires the callback once, then ends with
 * the last texture still shown.
 */
using UnityEngine;
using System.Collections;

public class AnimationGeneric : MonoBehaviour {
    public float FPS;
    public bool loop;

    public Texture[] frames;

    public int startFrame;
    public int endFrame;
    private int currentFrame;
    private float secondsToWait;

    private DelegateVoid callback;


    private void Initialize()
    {
        currentFrame = startFrame;
        secondsToWait = 1 / FPS;
    }

    private void Start()
    {
        Initialize();
    }

    private IEnumerator Animate() 
    {
        bool process = true;
        while(process)
        {
            if (currentFrame <= endFrame) {
                secondsToWait = 1 / FPS;
                renderer.material.mainTexture = frames[currentFrame];
                currentFrame++;
            }
            else {
                if (callback != null) {
                    callback();
                }
                if (loop) {
                    currentFrame = startFrame;
                }
                else {
                    // The loop still waits one more frame interval before the coroutine exits.
                    process = false;
                }
            }
            
            yield return new WaitForSeconds(secondsToWait);
        }

    }

    public void ChangeAnimation(Texture[] newFrames, DelegateVoid newCallback, bool willLoop = false) {
        if (newFrames != null) {
            frames = newFrames;
            endFrame = newFrames.Length - 1;
        }
        
        loop = willLoop;
        callback = newCallback;
        
        // Ends any earlier run so two coroutines never advance the same frame index; stopping by
        // name works because Animate is started by name below.
        StopCoroutine("Animate");
        
        startFrame = 0;
        currentFrame = 0;
        // Resetting alpha to 1 makes a renderer left transparent by a fade visible again.
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1);
        StartCoroutine("Animate");
    }

}
