using UnityEngine;

public class Freeze : MonoBehaviour
{
		// Use this for initialization
		private float counter = 0;
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
				
				counter += Time.deltaTime;
				// The effect ends after just over 10 seconds of frame time, and the receiver then
				// destroys this component.
				if (counter > 10f) {
						counter = 0f;
						this.SendMessageUpwards ("FreezeExited", SendMessageOptions.DontRequireReceiver);
				}
		}
	
		void OnDestroy ()
		{
				counter = 0f;
		}
	
		public void ResetEffect ()
		{
				// Restarts the 10 seconds when another freeze pickup is caught.
				counter = 0f;
		}
}
