/*
 * Drives the player character: while the game is Playing and the button is held, it walks toward
 * the pointer and reacts to pickups, bombs and effect objects it touches. Initialize loads the
 * costume's frames, caches components and resets stats, speed and UI; it runs at Start and again
 * through the restart broadcast. StateHandler broadcasts StateActionChanged and ShowPopupBoard
 * here, which pick run or idle frames by mode, or the smoke transformation whose end callback
 * returns to Idle. A bomb that takes life to zero or below ends the round.
 */
using UnityEngine;
using System.Collections;

public class HeroController : MonoBehaviour
{
		/// <summary>
		/// Frame lists are filled per costume by LoadData; transformation holds the shared smoke
		/// frames.
		/// </summary>
		ArrayList transformation;
		ArrayList idleNormal;
		ArrayList runNormal;
		ArrayList idleSpeedUp;
		ArrayList runSpeedUp;
		public GameObject poof;
		public GameObject popup;
		public GameObject comboText;
		GameSceneManager gameManager;
		BasicInfoComponent basicInfo;
		EffectHandler effectHandler;
		StateHandler stateHandler;
		AnimationFrames animationScript;
		float xPos;

		void OnEnable ()
		{
				GameSceneManager.RestartGameEvent += RestartGameEvent;
		}
	
		void OnDisable ()
		{
				GameSceneManager.RestartGameEvent -= RestartGameEvent;
		}
	
		// Use this for initialization
		void Start ()
		{	
				Initialize ();
		}
	
		void Initialize ()
		{	
				GameObject g = GameObject.FindGameObjectWithTag ("GameSceneManager");
				gameManager = g.GetComponent<GameSceneManager> ();
				LoadData ();
				effectHandler = gameObject.GetComponent<EffectHandler> ();
				stateHandler = gameObject.GetComponent<StateHandler> ();
				animationScript = gameObject.GetComponent<AnimationFrames> ();
				animationScript.ChangeAnimation (idleNormal, null, true);
				basicInfo = (BasicInfoComponent)gameObject.GetComponent (typeof(BasicInfoComponent));
				basicInfo.Initialize ();
				// The base speed is 3, or 3.9 for the Altair costume.
				basicInfo.SetInitialSpeed (3f);
				if (gameManager.heroCostume == "Altair") {
						basicInfo.SetInitialSpeed (3.9f);
				}
				UIBinding.setCombo (basicInfo.mcomboStreak);
				UIBinding.setHP (basicInfo.mLife);
				// State and mode are set directly, bypassing ChangeState, so no StateActionChanged
				// broadcast follows; the idle animation started above stays until the next state
				// change.
				stateHandler.currentState = StateAction.Running;
				stateHandler.currentMode = EffectMode.Normal;		
		}
	
		// Update is called once per frame
		void Update ()
		{
		 
				if (gameManager.gameState == GameState.Playing) {
						if (Input.GetMouseButton (0)) {
								if (stateHandler.currentState != StateAction.Transforming) {
					
										// ChangeState broadcasts only on a real change, so holding
										// the button does not restart the run animation every
										// frame.
										stateHandler.ChangeState (StateAction.Running);
										SoundManager.VolumeMute (audio, false);
										float speed = basicInfo.GetSpeed ();
										xPos = gameObject.transform.position.x;

										Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
										// There is a dead zone of 1 unit. With the hero at x 0, a
										// pointer at x -0.8 moves nothing. A pointer at x -2 moves
										// the hero left by deltaTime times speed, about 0.05 at 60
										// FPS and speed 3.
										if (p.x + 1 < gameObject.transform.position.x) {
												xPos -= Time.deltaTime * speed;
												// The hero stays on y -4.5 and moves at speed units
												// a second. The x scale of -2 or 2 mirrors the sprite.
												gameObject.transform.position = new Vector3 (xPos, -4.5f, -1f);
												transform.localScale = new Vector3 (-2f, transform.localScale.y, transform.localScale.z);
												// Background layers shift opposite to the walk, each
												// by 0.002 more than the one before, so the first
												// moves 0.007 and the second 0.009 per frame; these
												// steps do not scale with deltaTime.
												float f = 0.005f;
												foreach (Transform t in gameManager.listLayerTransform) {
														f += 0.002f;
														t.position = new Vector3 (t.position.x + f, t.position.y, t.position.z);
												}
										} else {
												if (p.x - 1 > gameObject.transform.position.x) {
														xPos += Time.deltaTime * speed;
														gameObject.transform.position = new Vector3 (xPos, -4.5f, -1f);
														transform.localScale = new Vector3 (2f, transform.localScale.y, transform.localScale.z);
														float f = 0.005f;
														foreach (Transform t in gameManager.listLayerTransform) {
																f += 0.002f;
																t.position = new Vector3 (t.position.x - f, t.position.y, t.position.z);
														}
												}
										}
								}
						} else {
								// Releasing the button idles and mutes the hero unless a
								// transformation is playing.
								if (stateHandler.currentState != StateAction.Transforming) {
										stateHandler.ChangeState (StateAction.Idle);
										SoundManager.VolumeMute (audio, true);
								}
						}
				} else {
						SoundManager.VolumeMute (audio, true);
				}
		}
	
		void OnTriggerEnter (Collider collider)
		{ 
				// While transforming, every trigger is ignored, including bombs and cakes.
				if (stateHandler.currentState != StateAction.Transforming) {
						GameObject go = collider.gameObject;
						EffectList e = (EffectList)go.GetComponent (typeof(EffectList));
						if (e != null) {
								// The Contains test keeps the bool cast away from a missing key.
								if (e.listEffects.Contains ("freeze") && (bool)e.listEffects ["freeze"]) {
										// A second freeze only restarts the running timer, so the
										// speed multiplier is not shifted twice.
										if (this.gameObject.GetComponent<Freeze> ()) {
												this.gameObject.GetComponent<Freeze> ().ResetEffect ();
										} else {
												effectHandler.FreezeStarted ();
										}			
										
										
								}
								if (e.listEffects.Contains ("haste") && (bool)e.listEffects ["haste"]) {
										// A second haste restarts its timer and shows the poof and
										// EXTENDED text instead of starting a new transformation.
										if (this.gameObject.GetComponent<Haste> ()) {
												this.gameObject.GetComponent<Haste> ().ResetEffect ();
												ShowPoof ();
												EffectExtended ();
										} else {
												effectHandler.HasteStarted ();
										}			
								}
						}
						if (go.tag == "Cake" || go.tag == "Coin") {
								if (go.tag == "Cake") {
										basicInfo.AddCake ();
										SuccessCombo (true, transform);
										UIBinding.setCombo (basicInfo.mcomboStreak);
								} else if (go.tag == "Coin") {
										basicInfo.AddCoin (1);
								}
				
						} else if (go.tag == "Bomb") {
								// A bomb ends haste first, which does nothing without a Haste
								// component, then calls MinusLife and breaks the streak.
								effectHandler.HasteExited ();
								basicInfo.MinusLife ();
								SuccessCombo (false, transform);
								UIBinding.setCombo (basicInfo.mcomboStreak);
								UIBinding.setHP (basicInfo.mLife);
								if (basicInfo.mLife <= 0) {
										gameManager.EndRound ();
								}
						}
				}
		}
	
		void LoadData ()
		{
				string costume = gameManager.heroCostume;
				// Every loaded asset is cast to Texture, so a non-texture in the costume folder
				// throws here.
				Object[] assets = Resources.LoadAll ("Arts/Characters/" + costume, typeof(Object));
				idleNormal = new ArrayList ();
				idleSpeedUp = new ArrayList ();
				runNormal = new ArrayList ();
				runSpeedUp = new ArrayList ();
				transformation = new ArrayList ();
				for (int j = 0; j < assets.Length; j++) {
						Texture t = (Texture)assets [j];
						if (t.name.Contains ("player_idle_0")) {
								idleNormal.Add (t);
						} else if (t.name.Contains ("player_idle_haste_0")) {
								idleSpeedUp.Add (t);
						} else if (t.name.Contains ("player_run_0_")) {
								runNormal.Add (t);
						} else if (t.name.Contains ("player_run_haste_0_")) {
								runSpeedUp.Add (t);
						}
				}
		
				Object[] smokes = Resources.LoadAll ("Arts/Smoke", typeof(Object));
				for (int j = 0; j < smokes.Length; j++) {
						Texture t = (Texture)smokes [j];
						transformation.Add (t);
				}
		}
	
		/// <summary>
		/// Public because CakeController also calls it for misses. previousStreak holds the streak
		/// before this change, so text appears only when an existing streak of 3 or more grows or
		/// breaks. With a streak of 3, a catch shows "4 CAKE COMBO!!!"; with a streak of 5, a bomb
		/// shows the breaker and resets the streak to 0.
		/// </summary>
		public void  SuccessCombo (bool success, Transform t)
		{
				int previousStreak = basicInfo.mcomboStreak;
				basicInfo.mcomboStreak = success ? (basicInfo.mcomboStreak + 1) : 0;
				
				if (previousStreak >= 3) {
						Vector3 v = new Vector3 (t.position.x, t.position.y + 1f, t.position.z);
						comboText.transform.position = v;
						TextMesh textMesh = comboText.GetComponent<TextMesh> ();
						textMesh.text = success ? basicInfo.mcomboStreak + " CAKE COMBO!!!" : "C-C-C-COMBO BREAKER!!!";
						AnimationComboText ac = comboText.GetComponent<AnimationComboText> ();
						ac.ShowCombo ();
				}
		}
	
		void EffectExtended ()
		{
				// Reuses the combo text object, one unit above the hero, for the extension
				// message.
				Vector3 v = new Vector3 (transform.position.x, transform.position.y + 1f, transform.position.z);
				comboText.transform.position = v;
				TextMesh textMesh = comboText.GetComponent<TextMesh> ();
				textMesh.text = "EXTENDED!!!";
				AnimationComboText ac = comboText.GetComponent<AnimationComboText> ();
				ac.ShowCombo ();
		}
	
		void ShowPoof ()
		{
				PoofController p = poof.GetComponent<PoofController> ();
				poof.transform.position = transform.position;
				p.ShowPoof ();
		}
	
		void RestartGameEvent ()
		{ 
				// Exiting the effects first reverses their speed shifts and removes the timer
				// components. HasteExited may also switch the mode back to Normal and start a
				// transformation. Initialize then overwrites that by starting the idle frames and
				// setting Running and Normal directly.
				effectHandler.FreezeExited ();
				effectHandler.HasteExited ();
				effectHandler.SlowTimeExited ();
				gameObject.BroadcastMessage ("Initialize", SendMessageOptions.DontRequireReceiver);
		}
	
		void ShowPopupBoard (EffectMode e)
		{
				// The switch reads currentMode rather than e; ChangeMode stores the new mode
				// before broadcasting, so both match. Each mode loads its board texture before the
				// popup's fade animation starts.
				switch (stateHandler.currentMode) {
				case EffectMode.Normal:
						popup.renderer.material.SetTexture ("_MainTex", Resources.Load ("Arts/Boards/board_normalMode") as Texture);
						break;
				case EffectMode.SpeedUp:
						popup.renderer.material.SetTexture ("_MainTex", Resources.Load ("Arts/Boards/board_hasteMode") as Texture);
						break;
				}
				AnimationFade af = popup.GetComponent<AnimationFade> ();
				af.StartAnimate ();
		}
	
		void StateActionChanged ()
		{
				if (stateHandler.currentState == StateAction.Running) {
						ArrayList a = stateHandler.currentMode == EffectMode.Normal ? runNormal : runSpeedUp;
						// Running plays at 15 FPS in Normal mode and at 20 in SpeedUp; idle plays
						// at 3 and the smoke at 40.
						animationScript.FPS = stateHandler.currentMode == EffectMode.Normal ? 15 : 20;

						animationScript.ChangeAnimation (a, null, true);
				} else if (stateHandler.currentState == StateAction.Idle) {
						ArrayList a = stateHandler.currentMode == EffectMode.Normal ? idleNormal : idleSpeedUp;
						animationScript.FPS = 3f;
						animationScript.ChangeAnimation (a, null, true);
				} else if (stateHandler.currentState == StateAction.Transforming) {
						ArrayList a = transformation;
						animationScript.FPS = 40f;
						// The transformation plays without looping, and its end callback moves to
						// Idle, whose frames use the mode that ChangeMode has stored by then.
						animationScript.ChangeAnimation (a, CallbackReceived);
				}
		}
	
		void CallbackReceived ()
		{
				stateHandler.ChangeState (StateAction.Idle);
		}
}
