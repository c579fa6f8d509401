/*
 * Cycles the renderer's main texture through a texture array from a coroutine started in Start.
 * ChangeAnimation swaps the array and restarts from frame 0. Initialize forces loop on, overriding
 * any Inspector value, and the coroutine runs until stop is set.
 */
using UnityEngine;
using System.Collections;

public class AnimationDrop : MonoBehaviour {
    public float   FPS;
    public bool    loop;
    public bool    stop;

    public Texture[] frames;

    private int    startFrame;
    private int    endFrame;
    private int    currentFrame;
    private float   secondsToWait;


    private void Initialize() {
        startFrame = 0;
        endFrame = frames.Length - 1;
        currentFrame = startFrame;
        secondsToWait = 1 / FPS;

        loop = true;
        StartCoroutine("Animate");
    }

    private void Start() {
        Initialize();
    }

    public IEnumerator Animate() {
        while (!stop) {
            if (currentFrame <= endFrame) {
                secondsToWait = 1 / FPS;
                renderer.material.mainTexture = frames[currentFrame];
                currentFrame++;
            }
            else if (loop) {
                currentFrame = startFrame;
            }
            else {
                stop = true;
                currentFrame = endFrame;
                StopCoroutine("Animate");
            }

            yield return new WaitForSeconds(secondsToWait);
        }
    }

    public void ChangeAnimation(Texture[] newFrames) {
        // Stopping by name works because Animate is always started by name.
        StopCoroutine("Animate");

        frames = newFrames;
        startFrame = 0;
        endFrame = newFrames.Length - 1;
        currentFrame = 0;

        StartCoroutine("Animate");
    }
}
