/*
 * Runs one round of the falling-drop game. On Awake it builds the stage background and a fixed
 * pool of hidden drop objects. It then waits for a click, counts down, and spawns drops from the
 * pool on a timer until time runs out. State moves from StartGame to WillBeginRound to Playing,
 * then on to Pause, EndRound or GameOver, and each public entry point checks gameState before
 * acting. Pause, continue, round-end and game-over are announced through static delegates, and
 * results are written through UIBinding.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public enum GameState
{
    StartGame,
    WillBeginRound,
    BeginRound,	
    Playing,
    Pause,
    EndRound,
    GameOver,
}

public delegate void GameStartEvent();
public delegate void GameOverEvent();
public delegate void GameRoundEndEvent();
public delegate void GamePauseEvent();
public delegate void GameContinueEvent();
public delegate void RestartGameEvent();

public class GameSceneManager 
	: MonoBehaviour 
	{

	// THRESHOLD WHERE WE HAVE TO STOP AT EACH SIDE OF THE 2D PLANE
	private const float minX = -6f;
	/// <summary>
	/// Together with minX, this bounds the random x of each spawned drop. Float Random.Range can
	/// return either end, so drops appear anywhere from -6 to 6.
	/// </summary>
	private const float maxX	= 6f;
	/// <summary>
	/// Base for the pool sizes: bombs get 5 - 2 = 3 objects and pills 5 - 4 = 1, while cakes and
	/// coins use fixed counts of 8 and 1.
	/// </summary>
	private const int numberOfObjectPerType = 5;
	public static RestartGameEvent RestartGameEvent;
	public static GameOverEvent GameOverEvent;
	public static GameRoundEndEvent GameRoundEndEvent;
	public static GamePauseEvent GamePauseEvent;
	public static GameContinueEvent GameContinueEvent;
	
	public GameObject endRoundBoard;
	public GameState gameState {get; private set; }
	public GameObject Hero;
	
    public float mElapsedTime { get; private set; }
    public float mRemainingTime { get; private set; }
	
    public float dropRate = 1f;
    public GameObject countDownTimer;
    private float counter = 3f;
    public ArrayList listDrops = new ArrayList();
	
    private ArrayList listCakeContainer = new ArrayList();
    private ArrayList listBombContainer = new ArrayList();
    private ArrayList listCoinContainer = new ArrayList();
    private ArrayList listPillContainer = new ArrayList();
    private UnityGameController unityGameScript;
    private ArrayList listLayers = new ArrayList();
    public ArrayList listLayerTransform = new ArrayList();
	
    /// <summary>
    /// A target of -1 makes that counter irrelevant, since any non-negative count passes the &gt;=
    /// test in CheckMissionStatus. Stage 1 uses this for combo and stage 2 for cakes.
    /// </summary>
    public int missionCake;
    public int missionCombo;
    private int rewardCoin;
    
    private Texture missionBoard;
    
    public string currentStage;
    public string heroCostume;
	
	private float mTimeLimit = 60f;
    private float mTimeStarted;
    /// <summary>
    /// Set by CheckMissionStatus and only ever set to true in this class, so once the targets are
    /// met the round counts as won.
    /// </summary>
    private bool isMissionCompleted = false;
    
    void Awake()
    {
        Initialize();
    }
	
	/// <summary>
	/// createMainBG runs first because it reads the stage from the persistent controller and sets
	/// the time limit and mission targets. The pools only need to exist before BeginRound starts
	/// the spawner.
	/// </summary>
	void Initialize()
	{
		this.createMainBG();
		this.createCoinDrops();
		this.createStrawberryDrops();
		this.createBombDrops();
        this.createPillDrops();
		
		Debug.Log("INITIALIZING Game scene");
		dropRate = 1f;
		gameState = GameState.StartGame;
	}
	
	void Update()
	{
        if (gameState == GameState.Playing)
        {
            // Time.time is scaled time and stops while timeScale is 0, so paused seconds are not
            // counted. Example: with a 60 s limit started at Time.time 10, at Time.time 55 the
            // remaining time is 15.
            mElapsedTime = Time.time - mTimeStarted;
            mRemainingTime = mTimeLimit - mElapsedTime;
            if(mRemainingTime <= 0)
            {
                EndRound();
            }
        }
        else if (gameState == GameState.StartGame)
        {
            if (Input.GetMouseButton(0))
            {
                StartGame();
            }
        }
	}
	
	/// <summary>
	/// Copies the four pools into listDrops once, then every 1 / dropRate seconds (one second at
	/// the default rate) tries to show one drop. WaitForSeconds uses scaled time, so the loop
	/// stalls while paused.
	/// </summary>
	IEnumerator startGameDrop()
	{
		listDrops.AddRange(listCoinContainer);
		listDrops.AddRange(listBombContainer);
		listDrops.AddRange(listCakeContainer);
		listDrops.AddRange(listPillContainer);
		
		while (true)
		{
            CheckMissionStatus();
            
			if (gameState == GameState.Playing)
			{
				// Int Range excludes the upper bound, giving 0 to 100, and the tests are checked
				// in order. 0 to 50 gives Cake (50 is caught by the first test), 51 to 70 gives
				// Pill, 80 to 90 gives Bomb and 99 to 100 gives Coin. 71 to 79 and 91 to 98 fall
				// through to Cake.
				int percent = UnityEngine.Random.Range(0, 101);
				string dropName;
				if(percent >= 0 && percent <=50)
				{
					dropName = "Cake";
				}
				else if(percent >=50 && percent <=70)
				{
					dropName = "Pill";
				}
				else if(percent >=80 && percent <= 90)
				{
					dropName = "Bomb";
				}
				else if(percent >= 99 && percent <= 101)
				{
					dropName = "Coin";
				}
				else
				{
					dropName = "Cake";
				}
				// Takes the first hidden object with the matching tag. If every object of that
				// kind is already visible, nothing spawns this tick, so with one coin in the pool
				// at most one coin shows at a time.
				foreach(GameObject temp in listDrops)
				{
					if(temp.tag.Equals(dropName) && !temp.renderer.enabled)
					{
						float xPos = UnityEngine.Random.Range(minX, maxX);
						temp.transform.position = new Vector3(xPos, 7f, -1f);
						temp.renderer.enabled = true;
						break;
					}
				}
			}
			yield return new WaitForSeconds (1f / dropRate);
		}
	}
	
	/// <summary>
	/// Besides building the background, this sets the per-stage time limit, mission targets and
	/// coin reward. An unknown stage leaves the image list empty, the limit at 60 and both targets
	/// at 0.
	/// </summary>
	void createMainBG()
	{
		GameObject sceneManagerObject 	= GameObject.FindGameObjectWithTag("SceneManager");
		unityGameScript								= sceneManagerObject.GetComponent<UnityGameController>();
		currentStage									= unityGameScript.stage;
		heroCostume										= unityGameScript.character;
		
		ArrayList imagesName 						= new ArrayList();
		
		if(currentStage == "1"){
			this.mTimeLimit											= 120f;
			this.missionCake                                        = 50;
			this.missionCombo                                       = -1;
			imagesName.Add("night_1");
			imagesName.Add("night_2");
			imagesName.Add("night_3");
			imagesName.Add("night_4");
			imagesName.Add("night_5");
			this.rewardCoin											= 5;
		}
		else if(currentStage == "2"){
			this.mTimeLimit											= 150f;
			this.missionCake                                        = -1;
			this.missionCombo                                       = 20;
			imagesName.Add("warehouse_1");
			imagesName.Add("warehouse_2");
			this.rewardCoin											= 15;
		}
		else if(currentStage == "3"){
			this.mTimeLimit											= 180f;
			this.missionCake                                        = 100;
			this.missionCombo                                       = 25;
			imagesName.Add("temple_1");
			imagesName.Add("temple_2");
			imagesName.Add("temple_3");
			this.rewardCoin											= 1;
		}
		else if(currentStage == "4"){
			this.mTimeLimit											= 360f;
			this.missionCake                                        = 250;
			this.missionCombo                                       = 40;
			imagesName.Add("castle_1");
			imagesName.Add("castle_2");
			imagesName.Add("castle_3");
			this.rewardCoin											= 20;
		}
		
        endRoundBoard.renderer.material.mainTexture = missionBoard;
		
		int tempCount = 0;
		// i counts down while tempCount counts up, so image k of n gets a z offset of n-1-k. With
		// the five night images, night_1 is pushed 4 units along z and night_5 is pushed 0.
		for (int i = imagesName.Count-1; i >= 0 ; i--)
		{
			string imgName 												= (string)imagesName[tempCount];
			GameObject mainBGObject = Resources.Load("Prefab/prefab_mainBG",typeof(GameObject)) as GameObject;
			mainBGObject															= Instantiate(mainBGObject) as GameObject;
			mainBGObject.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Backgrounds/mainBG_"+imgName) as Texture);
			mainBGObject.transform.position						= new Vector3(mainBGObject.transform.position.x,  mainBGObject.transform.position.y, mainBGObject.transform.position.z+i);
			listLayers.Add(mainBGObject);
			listLayerTransform.Add(mainBGObject.transform);
			tempCount ++;
		}
	}
	
	void createCoinDrops()
	{
		for(int i = 0; i < 1; i++)
		{
			GameObject coinDropObject = Resources.Load("Prefab/prefab_coin",typeof(GameObject)) as GameObject;
			coinDropObject = Instantiate(coinDropObject) as GameObject;
			coinDropObject.renderer.enabled = false;
			coinDropObject.transform.parent = this.gameObject.transform;
			listCoinContainer.Add(coinDropObject);
		}
	}
	
	void createStrawberryDrops()
	{
		for(int i = 0; i < 8; i++)
		{
			GameObject strawberryDropObject = Resources.Load("Prefab/prefab_pieStrawberry",typeof(GameObject)) as GameObject;
			strawberryDropObject = Instantiate(strawberryDropObject) as GameObject;
			strawberryDropObject.renderer.enabled = false;
			strawberryDropObject.transform.parent = this.gameObject.transform;
			listCakeContainer.Add(strawberryDropObject);
			
			// Even indices get the chocolate texture, so the eight cake objects are four chocolate
			// and four strawberry, all stored in the cake pool.
			if(i % 2 == 0)
				strawberryDropObject.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Drop/dropPieChoco") as Texture);
		}
	}
	
	void createBombDrops()
	{
        for(int i = 0; i < numberOfObjectPerType-2; i++)
		{
			GameObject bombDropObject = Resources.Load("Prefab/prefab_bomb",typeof(GameObject)) as GameObject;
			bombDropObject = Instantiate(bombDropObject) as GameObject;
			bombDropObject.renderer.enabled = false;
			bombDropObject.transform.parent = this.gameObject.transform;
			listBombContainer.Add(bombDropObject);
		}
	}
	
	void createPillDrops()
	{
        for (int i = 0; i < numberOfObjectPerType - 4; i++)
        {
            GameObject pillDropObject = Resources.Load("Prefab/prefab_pill", typeof(GameObject)) as GameObject;
            pillDropObject = Instantiate(pillDropObject) as GameObject;
            pillDropObject.renderer.enabled = false;
            pillDropObject.transform.parent = this.gameObject.transform;
            listPillContainer.Add(pillDropObject);
        }
    }
	
	public void StartGame()
	{
		if(gameState == GameState.StartGame)
		{
			gameState = GameState.WillBeginRound;
			Invoke("StartCountDown", 0.01f);
		}
	}
	
	void StartCountDown()
	{
		// Each call shows the current value and reschedules itself one second later. When counter
		// reaches 0, it starts the round and destroys the countdown object, so the text reads 3,
		// 2, 1.
		if(counter <= 0f)
		{
			BeginRound();
			Destroy(countDownTimer);
			return;
		}
		
		GUIText guiCount = countDownTimer.GetComponent<GUIText>();
		guiCount.text = string.Format("{0}", counter);
		counter --;
		Invoke("StartCountDown", 1f);
	}

	public void BeginRound()
	{
		Debug.Log("Begin Round");
        
        mTimeStarted = Time.time;
		
		GameObject popUpBoard = Resources.Load("Prefab/prefab_popupBoard",typeof(GameObject)) as GameObject;
		popUpBoard = Instantiate(popUpBoard,popUpBoard.transform.position,Quaternion.identity) as GameObject;
		popUpBoard.transform.parent = gameObject.transform;
		popUpBoard.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Boards/board_missionStart") as Texture);
		popUpBoard.AddComponent<AnimationFade>();
		AnimationFade anim = popUpBoard.GetComponent<AnimationFade>(); 
		anim.StartAnimate();
		
        // StartCoroutine runs the first pass right away, while gameState is still WillBeginRound,
        // so the first drop comes one interval later.
        StartCoroutine(startGameDrop());
		gameState = GameState.Playing;
	}
	
	public void PauseGame()
    {
        if (gameState == GameState.Playing)
        {
            
            if (GamePauseEvent != null)
            {
                // Raised before timeScale and state change, so listeners still see gameState as
                // Playing.
                GamePauseEvent(); // Send Message for Event Delegate
            }
        			
            Debug.Log("PAUSE GAME");
            Time.timeScale = 0;
            SoundManager.PauseAllSound();
            gameState = GameState.Pause;
					
            missionBoard = Resources.Load("Arts/Boards/board_gamePause") as Texture;
            endRoundBoard.renderer.material.mainTexture = missionBoard;
            
            EndRoundController endRound = endRoundBoard.GetComponent<EndRoundController>();
            endRound.ShowBoard();        
        }
	}
	
	public void ContinueGame()
	{
		if(gameState == GameState.Pause)
		{
			if(GameContinueEvent != null)
			{
				GameContinueEvent();
			}
			
			Debug.Log("CONTINUE GAME");
			Time.timeScale = 1;
			SoundManager.PlayAllSound();
			gameState = GameState.Playing;
			endRoundBoard.renderer.material.mainTexture = missionBoard;
			EndRoundController endRound = endRoundBoard.GetComponent<EndRoundController>();
			endRound.HideBoard();	
		}
	}
	
	/// <summary>
	/// Has two paths. From Playing, it decides win or loss and lets the board's callback move on.
	/// From Pause (the Quit button) or an already-ended round, it forces a loss and goes straight
	/// to GameOver.
	/// </summary>
	public void EndRound()
	{
		EndRoundController endRound = endRoundBoard.GetComponent<EndRoundController>();
		BasicInfoComponent playerStat = Hero.GetComponent<BasicInfoComponent>();
		if (gameState == GameState.Playing)
		{
			Debug.Log("END ROUND");
			gameState = GameState.EndRound; 
			foreach(MeshRenderer mesh in this.gameObject.GetComponentsInChildren<MeshRenderer>())
				mesh.enabled = false;
			
            
			// A win needs the mission flag and a life count of at least 0. The reward is 5, 15, 1
			// or 20 coins for stages 1 to 4.
			if (isMissionCompleted && playerStat.mLife >= 0)
			{
                playerStat.AddCoin(rewardCoin);
				endRoundBoard.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Boards/board_levelCleared") as Texture);
				
			 	endRound.enabled = true;
				endRound.callback = NextLevel; 
				UIBinding.setStageCleared(currentStage);
				if(GameRoundEndEvent != null)
				{
					GameRoundEndEvent(); // Send Message for Event Delegate
				}
			}
			else
			{
				endRoundBoard.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Boards/board_gameOver") as Texture);
				endRound.callback = GameOver;
				if(GameOverEvent != null) {
					GameOverEvent(); // Send Message for Event Delegate
				}
			}
			endRound.ShowBoard();
			SaveData();
		}
		else if(gameState == GameState.Pause || gameState == GameState.EndRound)
		{
			Debug.Log("END ROUND");
			// ContinueGame restores timeScale and sound only when paused, and it sets the state to
			// Playing. The next line must therefore force EndRound so that GameOver proceeds. From
			// EndRound, ContinueGame does nothing.
			ContinueGame();
			gameState = GameState.EndRound; 
			endRoundBoard.renderer.material.SetTexture("_MainTex", Resources.Load("Arts/Boards/board_gameOver") as Texture);
			endRound.ShowBoard();
			SaveData();
			if(GameOverEvent != null) {
				GameOverEvent(); // Send Message for Event Delegate
			}
			GameOver();
		}
	}
	
	void NextLevel()
	{
		UIBinding.activateUIWithController("SplashScreen_3");
	}
	
	void GameOver()
	{
		Debug.Log("GAME OVER");
		if(gameState == GameState.EndRound)
		{
			
			gameState = GameState.GameOver;
			UIBinding.activateUIWithController("SplashScreen_2");
  		}
	}
	public void RestartGame()
	{
		Debug.Log("RESTART OVER");
		Time.timeScale = 1;
		this.mTimeStarted = Time.time;
		Application.LoadLevel ("GameScene");
	}
	
    void SaveData()
    {
        BasicInfoComponent playerStat = Hero.GetComponent<BasicInfoComponent>();
        UIBinding.setCake(playerStat.mTotalCake);
        UIBinding.setCoin(playerStat.mTotalCoin);
        UIBinding.setTotalTimePlayed(this.mElapsedTime);
    }
	
    void CheckMissionStatus()
    {
        BasicInfoComponent playerStat = Hero.GetComponent<BasicInfoComponent>();
        // Both targets must hold. In stage 1, missionCombo is -1, so only the cake count of 50
        // matters.
        if(playerStat.mTotalCake >= missionCake && playerStat.mcomboStreak >= missionCombo)
        {
            isMissionCompleted = true;
        }
    }
	
	void OnDestroy()
	{
	}
    
}
