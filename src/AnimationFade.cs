/*
 * Fades the renderer from opaque to hidden each time StartAnimate is called, lowering alpha in
 * fixed steps and cancelling itself at zero.
 */
using UnityEngine;

public class AnimationFade : MonoBehaviour {
    float duration = 6;
    float counter = 1;
    
    public void StartAnimate() {
        renderer.enabled = true;
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1);
        CancelInvoke("FadeToHide");
        // With duration 6, a step runs every 0.06 s; at 0.02 alpha per step the fade takes about
        // 50 steps, roughly 3 s.
        InvokeRepeating("FadeToHide", 0.01f, 0.01f * duration);
        counter = 1;                
    }

    void FadeToHide() {
        if (counter > 0) {
            counter -= 0.02f;
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, counter);

            if (counter <= 0) {
                renderer.enabled = false;
                CancelInvoke("FadeToHide");
            }
        }
    }
}
