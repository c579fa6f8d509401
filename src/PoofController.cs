/*
 * Loads the smoke frames, hands them to AnimationFrames and stays hidden. ShowPoof reveals the
 * object and plays the animation once at 20 FPS, and the end callback hides it again. LoadData
 * must run before Initialize, as Start orders them.
 */
using UnityEngine;
using System.Collections;

public class PoofController : MonoBehaviour
{
		public ArrayList poof;
		AnimationFrames animationScript;
	
		void Start ()
		{
				
				LoadData ();
				Initialize ();
		}
	
		void Initialize ()
		{
				animationScript = gameObject.GetComponent<AnimationFrames> ();
				animationScript.SetInitialFrames (poof);
				renderer.enabled = false;
		}
	
		public  void ShowPoof ()
		{
				renderer.enabled = true;
				animationScript.FPS = 20;
				animationScript.ChangeAnimation (null, CallbackReceived);
		
		}
	
		void CallbackReceived ()
		{
				renderer.enabled = false;
		}
	
		void LoadData ()
		{
				poof = new ArrayList ();
				Object[] smokes = Resources.LoadAll ("Arts/Smoke", typeof(Object));
				for (int i = 0; i < smokes.Length; i++) {
						Texture t = (Texture)smokes [i];
						poof.Add (t);
				}
		}
}
