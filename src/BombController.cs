/*
 * A falling bomb spins as it drops. It explodes in the air when it touches the player, or on the
 * ground once y goes below -5. It then respawns hidden at y 7 with a new random speed between 2
 * and 5. Start caches the scene manager and sibling components, then Initialize sets the speed and
 * the looping ticking animation. Explosions pass CallbackReceived to the animation, so the reset
 * waits until the explosion frames finish.
 */
using UnityEngine;

public class BombController : MonoBehaviour
{
		private const float maxSpeed = 5f;
		private const float minSpeed = 2f;
		public Texture[] ticking;
		public Texture[] explosionAir;
		public Texture[] explosionGround;
		GameSceneManager gameManager;
		BasicInfoComponent basicInfo;
		AnimationGeneric animationScript;
		BombState state;
	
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
				GameObject g = GameObject.FindGameObjectWithTag ("GameSceneManager");
				gameManager = g.GetComponent<GameSceneManager> ();
				basicInfo = (BasicInfoComponent)gameObject.GetComponent (typeof(BasicInfoComponent));
				animationScript = gameObject.GetComponent<AnimationGeneric> ();
				Initialize ();
		}
	
		void Initialize ()
		{
				basicInfo.Initialize ();
				basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
				ChangeState (BombState.StateTicking);
		}
	
		// Update is called once per frame
		void Update ()
		{
		 
				// Movement stops during explosions and while the renderer is off, so a respawned
				// bomb stays parked at y 7 until something enables its renderer.
				if (gameManager.gameState == GameState.Playing && state == BombState.StateTicking && renderer.enabled == true) {
						float x = transform.position.x;
						float y = transform.position.y;
						y -= (Time.deltaTime * basicInfo.GetSpeed ());
						transform.position = new Vector3 (x, y, -1);
						transform.Rotate (transform.localRotation.x, transform.localRotation.y, transform.localRotation.z + 1);
						if (y < -5f) {
								ChangeState (BombState.StateExplodingGround);
						}
				}
		}
	
		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						if (gameObject.audio) {
								SoundManager.PlaySound (gameObject.audio);
						}
						ChangeState (BombState.StateExplodingAir);
				}
		}
	
		void ChangeState (BombState s)
		{
				state = s;
				if (s == BombState.StateTicking) {
						animationScript.ChangeAnimation (ticking, null, true);
				} else if (s == BombState.StateExplodingAir) {
						animationScript.ChangeAnimation (explosionAir, CallbackReceived);
				} else if (s == BombState.StateExplodingGround) {
						animationScript.ChangeAnimation (explosionGround, CallbackReceived);
				}
		}

		void CallbackReceived ()
		{
				basicInfo.SetInitialSpeed (Random.Range (minSpeed, maxSpeed));
				renderer.enabled = false;
				transform.position = new Vector3 (transform.position.x, 7, -1);
				ChangeState (BombState.StateTicking);
		}
	
		void RestartGameEvent ()
		{
				// BroadcastMessage re-runs Initialize on every component of this object and its
				// children that has one, not only on this one.
				gameObject.BroadcastMessage ("Initialize", SendMessageOptions.DontRequireReceiver);
		}
}
