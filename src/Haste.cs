using UnityEngine;

public class Haste : MonoBehaviour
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
				if (counter > 10f) {
						// The effect ends after just over 10 seconds; HasteExited restores normal
						// mode and speed.
						counter = 0f;
						this.SendMessageUpwards ("HasteExited", SendMessageOptions.DontRequireReceiver);
				}
		}
	
		void OnDestroy ()
		{
				counter = 0f;
		}
	
		public void ResetEffect ()
		{
				// Restarts the 10 seconds when another haste pickup is caught.
				counter = 0f;
		}
}
