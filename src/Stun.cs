using UnityEngine;

public class Stun : MonoBehaviour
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
						Debug.Log ("DESTOYED SLOW EFFECT ");
						// DontRequireReceiver means nothing fails when no object in the parent
						// chain handles StunExited.
						this.SendMessageUpwards ("StunExited", SendMessageOptions.DontRequireReceiver);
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
