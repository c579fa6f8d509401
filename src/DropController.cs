/*
 * A falling drop moves like the cakes but has no combo effect. Falling below y -5.5 or touching
 * the player both give it a new random speed between 2 and 5, hide it and park it at (10, 10).
 * Touching the player also plays its AudioSource through SoundManager when it has one. It has its
 * own static MissedCakeEvent field, separate from CakeController's, and raises nothing on a miss.
 */
using UnityEngine;
using System.Collections;

public class DropController : MonoBehaviour
{
		private const float maxSpeed = 5f;
		private const float minSpeed = 2f;
		BasicInfoComponent basicInfo;
		GameSceneManager gameManager;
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
		}
	
		// Update is called once per frame
		void Update ()
		{
		 
				// A parked drop has its renderer off, so it stays still until something enables
				// it.
				if (gameManager.gameState == GameState.Playing && renderer.enabled == true) {
						float x = gameObject.transform.position.x;
						float y = gameObject.transform.position.y;
						y -= (Time.deltaTime * basicInfo.GetSpeed ());
						transform.position = new Vector3 (x, y, -1);
						transform.Rotate (transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + 1);
						if (y < -5.5f) {
				 
								basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
								transform.position = new Vector3 (10, 10, -1);
								renderer.enabled = false;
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
				// Re-running Initialize on restart also repeats the scene manager lookup and the
				// speed roll.
				gameObject.BroadcastMessage ("Initialize", SendMessageOptions.DontRequireReceiver);
		}
}
