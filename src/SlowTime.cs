using UnityEngine;

public class SlowTime : MonoBehaviour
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
						counter = 0f;
						// Sent to this object and its parents after just over 10 seconds.
						this.SendMessageUpwards ("SlowTimeExited", SendMessageOptions.DontRequireReceiver);
				}
		}
	
		void OnDestroy ()
		{
				counter = 0f;
		}
	
		public void ResetEffect ()
		{
				counter = 0f;
		}
}
