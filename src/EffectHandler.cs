/*
 * Starts and ends timed effects on the hero by adding or removing the timer component and shifting
 * BasicInfoComponent's speed multiplier by opposite amounts. Freeze shifts by -0.5 and then +0.5.
 * Haste shifts by +1 and then -1, switching the mode to SpeedUp and back to Normal. The exit
 * methods act only when the timer component exists, so repeated exits do not shift the speed
 * twice.
 */
using UnityEngine;

public class EffectHandler : MonoBehaviour
{
		private BasicInfoComponent basicInfo;
		private StateHandler stateHandler;
	
		void Start () {
				
				Initialize ();
		}
	
		void Initialize ()
		{
				basicInfo = (BasicInfoComponent)gameObject.GetComponent (typeof(BasicInfoComponent));
				stateHandler = (StateHandler)gameObject.GetComponent (typeof(StateHandler));
		}
	
		public void FreezeStarted ()
		{
				gameObject.AddComponent ("Freeze");
				basicInfo.SetSpeedMultiplier (-0.5f);
		}
	
		public void FreezeExited ()
		{	
				if (gameObject.GetComponent<Freeze> ()) {
						basicInfo.SetSpeedMultiplier (0.5f);
						Destroy (gameObject.GetComponent<Freeze> ());
				}
		}
	
		public void HasteStarted ()
		{
				stateHandler.ChangeMode (EffectMode.SpeedUp);
				gameObject.AddComponent ("Haste");
				basicInfo.SetSpeedMultiplier (+1f);
		}
	
		public void HasteExited ()
		{	
				if (gameObject.GetComponent<Haste> ()) {
						stateHandler.ChangeMode (EffectMode.Normal);
						basicInfo.SetSpeedMultiplier (-1f);
						Destroy (gameObject.GetComponent<Haste> ());
				}
		}
	
		public void SlowTimeStarted ()
		{
		}
	
		public void SlowTimeExited ()
		{	
				if (gameObject.GetComponent<SlowTime> ()) {
				}
		}
}
