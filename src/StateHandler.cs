/*
 * Holds the hero's action state and effect mode, and broadcasts a change to the object's
 * components only when the value differs. ChangeMode switches to Transforming first, then stores
 * the mode and broadcasts ShowPopupBoard.
 */
using UnityEngine;

public class StateHandler : MonoBehaviour
{
	
		// Use this for initialization
		void Start ()
		{
		}

		public StateAction currentState {get;set;}
		public EffectMode currentMode {get;set;}


	

		public void ChangeState (StateAction s)
		{
		 
				if (currentState != s) {
						currentState = s;
						gameObject.BroadcastMessage ("StateActionChanged", SendMessageOptions.DontRequireReceiver);
				}
		}

		public void ChangeMode (EffectMode e)
		{
		 
				if (currentMode != e) {
						ChangeState (StateAction.Transforming);
						currentMode = e;
						gameObject.BroadcastMessage ("ShowPopupBoard", e, SendMessageOptions.DontRequireReceiver);
				}
		}
}
