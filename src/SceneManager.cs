/*
 * A persistent launcher that survives scene loads, shows the first splash UI, then fades into
 * GameScene.
 */
using UnityEngine;

public class SceneManager 
	: MonoBehaviour 
{
	public static void LoadGameScene(string levelName)
	{
		AutoFade.LoadLevel(levelName, 3, 1, Color.white);
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		UIBinding.activateUIWithController("SplashScreen_1");
	}

	void Start()
	{
		LoadGameScene("GameScene");

	}
}
