/*
 * While the board is visible, a left mouse press calls the callback set by CallbackVoid; ShowBoard
 * and HideBoard move the board to y 0 or y 10, keeping x and z.
 */
using UnityEngine;

public class EndRoundController : MonoBehaviour
{
		public DelegateVoid callback;
		
		void Update ()
		{
				if (Input.GetMouseButtonDown (0) && renderer.enabled && callback != null) {
						callback ();
				}
		}

		public void CallbackVoid (DelegateVoid newCallback)
		{
				callback  = newCallback;
		}

		public void  ShowBoard ()
		{
				transform.position = new Vector3 (transform.position.x, 0f, transform.position.z);
		}

		public void HideBoard ()
		{
				transform.position = new Vector3 (transform.position.x, 10f, transform.position.z);
		}
}
