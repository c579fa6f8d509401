/*
 * A falling cake counts as a miss when it drops below y -5.5 and as a catch when it touches the
 * player. A miss breaks the hero's combo, refreshes the combo UI and raises the static
 * MissedCakeEvent. Either outcome parks the cake hidden at (10, 10) with a new random speed
 * between 2 and 5. Initialize looks up the scene manager, its own BasicInfoComponent and the hero,
 * so the restart broadcast repeats those lookups.
 */
using UnityEngine;
using System.Collections;

public class CakeController : MonoBehaviour
{
		private const float maxSpeed = 5f;
		private const float minSpeed = 2f;
		BasicInfoComponent basicInfo;
		GameSceneManager gameManager;
		HeroController heroController;
		public static MissedCakeEvent MissedCakeEvent;

		void OnEnable ()
		{
				GameSceneManager.RestartGameEvent += RestartGameEvent;
		}
	
		void OnDisable ()
		{
				GameSceneManager.RestartGameEvent -= RestartGameEvent;
		}
	
		void Start ()
		{
				Initialize ();
		}
	
		void Initialize ()
		{
				GameObject g = GameObject.FindGameObjectWithTag ("GameSceneManager");
				gameManager = g.GetComponent<GameSceneManager> ();
				basicInfo = (BasicInfoComponent)gameObject.GetComponent (typeof(BasicInfoComponent));
				basicInfo.Initialize ();
				basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
				GameObject p = GameObject.FindGameObjectWithTag ("Player");
				heroController = p.GetComponent<HeroController> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Only visible cakes fall; a parked cake waits until its renderer is enabled
				// elsewhere.
				if (gameManager.gameState == GameState.Playing && renderer.enabled == true) {
						float x = gameObject.transform.position.x;
						float y = gameObject.transform.position.y;
						y -= (Time.deltaTime * basicInfo.GetSpeed ());
						transform.position = new Vector3 (x, y, -1);
						transform.Rotate (transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + 1);
						if (y < -5.5f) {
				
								// Passing false resets the hero's streak to 0, and the UI is then
								// set from the hero's BasicInfoComponent, not this cake's.
								heroController.SuccessCombo (false, transform);
								BasicInfoComponent b = heroController.gameObject.GetComponent<BasicInfoComponent> ();
								UIBinding.setCombo (b.mcomboStreak);
				
								basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
								transform.position = new Vector3 (10, 10, -1);
								renderer.enabled = false;
								// The null check skips the call when nothing has subscribed.
								if (MissedCakeEvent != null)
										MissedCakeEvent ();
						}
				}
		}
	
		IEnumerator OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						if (gameObject.audio) {
								SoundManager.PlaySound (gameObject.audio);
						}
						basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
						gameObject.renderer.enabled = false;
						gameObject.transform.position = new Vector3 (10, 10, -1);
			
						yield return new WaitForSeconds (1);
				}
		}
	
		void RestartGameEvent ()
		{
				gameObject.BroadcastMessage ("Initialize", SendMessageOptions.DontRequireReceiver);
		}
}
