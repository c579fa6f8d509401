/*
 * Plays textures from an ArrayList on the renderer through a self-rescheduling Invoke chain. Start
 * and SetInitialFrames only prepare state; playback begins when ChangeAnimation schedules Animate,
 * which then reschedules itself every frame until a non-looping run ends.
 */
using UnityEngine;
using System.Collections;

public class AnimationFrames : MonoBehaviour {
    public float FPS;
    public bool loop;

    public ArrayList frames;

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

    private void Animate() {
        if (currentFrame <= endFrame) {
            secondsToWait = 1 / FPS;
            Texture result = (Texture) frames[currentFrame];   
            // A null entry leaves currentFrame unchanged, so the chain waits and retries the same
            // slot.
            if (result != null) {
	            renderer.material.mainTexture = result;
	            currentFrame++;     
            }
        }
        else {
            // The callback fires on every pass beyond endFrame, once per cycle when looping, and
            // that step shows no new texture.
            if (callback != null) {
                callback();
            }
            if (loop) {
                currentFrame = startFrame;
            }
            else {
                return;
            }
        }

        Invoke("Animate", secondsToWait);
    }

    public void ChangeAnimation(ArrayList newFrames, DelegateVoid newCallback, bool willLoop = false) {
        // Null keeps the current frames and endFrame, replaying them from frame 0.
        if (newFrames != null) {
            frames = newFrames;
            endFrame = newFrames.Count - 1;
        }

        loop = willLoop;
        callback = newCallback;
        
        startFrame = 0;
        currentFrame = 0;

        CancelInvoke("Animate");
        Invoke("Animate", 0.01f);
    }
    
    public void SetInitialFrames(ArrayList newFrames) {
        frames = newFrames;

        endFrame = newFrames.Count - 1;

        startFrame = 0;
        currentFrame = 0;
    }
}
