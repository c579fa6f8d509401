/*
 * Keeps the in-game HUD text and the pause and game-over buttons in step with GameSceneManager.
 * Start finds the manager and the player's BasicInfoComponent by tag and starts a polling
 * coroutine that rewrites the objective and timer labels. Button clicks call back into the
 * manager, and the manager's static events decide which buttons are visible. The tagged objects
 * must exist when Start runs, or the lookups fail with null references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GUIManager 
	:MonoBehaviour 
{
	public GameObject goCoin;
	public GameObject goCake;
	public GameObject goTime;
	public GameObject goLife;
	public GameObject goButtonPlayPause;
	public GameObject goPlayAgain;
	public GameObject goPausePanel;
	public GameObject goLabelObjective;
	public GameObject goLabelTimer; 
	public GameObject goRestart;
	public GameObject goQuit;
	public GameObject goResume;
	
	private BasicInfoComponent basicInfo;
	private GameSceneManager gameSceneManager;
	
	void Start()
	{
		GameObject goGameSceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
		this.gameSceneManager = goGameSceneManager.GetComponent<GameSceneManager>();
		this.basicInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<BasicInfoComponent>();
		StartCoroutine("UpdateUI");
	}
    
    /// <summary>
    /// The events are static and outlive this component across a scene reload on restart, so
    /// subscribing here and removing in OnDisable keeps destroyed instances off the invocation
    /// lists.
    /// </summary>
    void OnEnable()
    {
        GameSceneManager.GameOverEvent += this.GameOverEvent;
        GameSceneManager.GamePauseEvent += this.GamePauseEvent;
		GameSceneManager.GameRoundEndEvent += this.GameRoundEndEvent;
		GameSceneManager.GameContinueEvent += this.GameContinueEvent;
    }
    
    void OnDisable()
    {
        GameSceneManager.GameOverEvent -= this.GameOverEvent;
        GameSceneManager.GamePauseEvent -= this.GamePauseEvent;
		GameSceneManager.GameRoundEndEvent -= this.GameRoundEndEvent;
		GameSceneManager.GameContinueEvent -= this.GameContinueEvent;
    }
    
    /// <summary>
    /// Polls instead of reacting to changes. The wait uses scaled time, so while the game is paused
    /// at timeScale 0 the loop stalls and the labels stay frozen.
    /// </summary>
    private IEnumerator UpdateUI() {

		while(true)
        {
            switch (gameSceneManager.gameState) {
                case GameState.Playing:
				
                        int life                   = (basicInfo.mLife > 0 ? basicInfo.mLife - 1 : 0);
                        // The cast truncates, so 12.7 seconds left shows as 12, and negative
                        // remaining time shows as 0.
                        int time                   = (gameSceneManager.mRemainingTime > 0 ? (int)gameSceneManager.mRemainingTime : 0);
                        
                        GUIText guiObjective = goLabelObjective.GetComponent<GUIText>();
                        // Stages 3 and 4 show both counters. Any stage string other than "1" to
                        // "4" leaves the objective label unchanged.
                        switch(gameSceneManager.currentStage)
						{
                        case "1":
                            guiObjective.text = string.Format("Mission Objective \nCakes: {0}/{1}",this.basicInfo.mTotalCake, gameSceneManager.missionCake);
							
                            break;
                        case "2":
                            guiObjective.text = string.Format("Mission Objective \nCombo: {0}/{1}",this.basicInfo.mcomboStreak, gameSceneManager.missionCombo);
					
                            break;
                        case "3":
                            guiObjective.text = string.Format("Mission Objective \nCakes: {0}/{1} \nCombo: {2}/{3}",this.basicInfo.mTotalCake, gameSceneManager.missionCake, this.basicInfo.mcomboStreak, gameSceneManager.missionCombo);
                            break;
                        case "4":
                            guiObjective.text = string.Format("Mission Objective \nCakes: {0}/{1} \nCombo: {2}/{3}",this.basicInfo.mTotalCake, gameSceneManager.missionCake, this.basicInfo.mcomboStreak, gameSceneManager.missionCombo);
                            break;
                        }
                        
                        GUIText labelTimer = goLabelTimer.GetComponent<GUIText>();
                        labelTimer.text                  = string.Format("Time: {0}", time);
					
                    break;
                case GameState.StartGame:
                    break;
                case GameState.WillBeginRound:
                    break;
                case GameState.BeginRound:
                    break;
                case GameState.Pause:
					
                    break;
                case GameState.GameOver:
		
                    break;
                case GameState.EndRound:
					
                    break;
            }
			
			yield return new WaitForSeconds(0.3f);
		}
    }
	
	/// <summary>
	/// Dispatches on the clicked object's name, so renaming a button in the scene turns its click
	/// into a no-op through the default case.
	/// </summary>
	public void ButtonClicked(GameObject go)
	{
		Debug.Log(go.name);
        switch(go.name)
        {
            case "ButtonPlayPause":
                gameSceneManager.PauseGame();
                break;
            case "ResumeButton":
                gameSceneManager.ContinueGame();
                break;
            case "QuitButton":
                gameSceneManager.EndRound();
                break;
            case "Restart":
                gameSceneManager.RestartGame();
                break;
            default:
                break;
        }
	}
	
    /// <summary>
    /// Unlike the pause menu, game over leaves Resume hidden, so Quit and Restart are the ways out.
    /// </summary>
    void GameOverEvent()
    {
        Debug.Log("GAME OVER EVENT");
		NGUITools.SetActive(goResume, false);
		NGUITools.SetActive(goQuit, true);
		NGUITools.SetActive(goRestart, true);
    }
	
    /// <summary>
    /// Raised from PauseGame before the state changes. It swaps the pause button for the three
    /// pause-menu buttons, and GameContinueEvent reverses exactly this set.
    /// </summary>
    void GamePauseEvent()
    {
        Debug.Log("PAUSE EVENT");
		NGUITools.SetActive(goButtonPlayPause, false);
		NGUITools.SetActive(goResume, true);
		NGUITools.SetActive(goQuit, true);
		NGUITools.SetActive(goRestart, true);
    }
	
    void GameRoundEndEvent()
    {
        Debug.Log("END ROUND EVENT");
    }
	
	void GameContinueEvent()
	{
		Debug.Log("CONTINUE EVENT");
		NGUITools.SetActive(goButtonPlayPause, true);
		NGUITools.SetActive(goResume, false);
		NGUITools.SetActive(goQuit, false);
		NGUITools.SetActive(goRestart, false);
	}
}
