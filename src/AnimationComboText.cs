/*
 * Shows a combo label that drifts upward and fades out after each ShowCombo call, driven by a
 * self-rescheduling Invoke chain instead of Update.
 */
using UnityEngine;

public class AnimationComboText : MonoBehaviour {
    float counter = 0;
    
    public void ShowCombo() {
        // Cancelling first keeps repeated calls from running two chains at once, which would rise
        // and fade twice as fast.
        CancelInvoke("Animate");
        Invoke("Animate", 0.01f);
        renderer.enabled = true;
        counter = 1;
    }

    void Animate() {
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, counter);

        transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
        
        counter -= 0.05f;
            
        if (counter <= 0) {
            renderer.enabled = false;
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1);
        }
        else {
            Invoke("Animate", 0.1f);
        }
    }
}
