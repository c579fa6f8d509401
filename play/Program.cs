// The start: does the host's part that Unity and the game's scene files would do. It registers the Splash scene,
// GameScene, the prefabs and the art folder, starts the Splash scene, then takes the player's input lines
// (wait SECONDS, press X Y, release, click NAME) and after each wait prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
	static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

	public static void Main(string[] args)
	{
		Setup(args.Length > 0 ? args[0] : "1", args.Length > 1 ? args[1] : "Altair");
		Host.Start("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Setup(string stage, string costume)
	{
		Host.art = Path.Combine(AppContext.BaseDirectory, "Resources");
		Host.Scene("Splash", () =>
		{
			GameObject sceneManager = new GameObject("SceneManager") { tag = "SceneManager" };
			sceneManager.AddComponent<SceneManager>();
			UnityGameController controller = sceneManager.AddComponent<UnityGameController>();
			controller.stage = stage;
			controller.character = costume;
		});
		Host.Scene("GameScene", BuildGameScene);

		Host.Prefab("Prefab/prefab_pieStrawberry", () => Drop("prefab_pieStrawberry", "Cake").AddComponent<CakeController>().gameObject);
		Host.Prefab("Prefab/prefab_coin", () => Drop("prefab_coin", "Coin").AddComponent<DropController>().gameObject);
		Host.Prefab("Prefab/prefab_pill", () =>
		{
			GameObject pill = Drop("prefab_pill", "Pill");
			pill.AddComponent<DropController>();
			pill.AddComponent<EffectList>().isHasteEnabled = true;
			return pill;
		});
		Host.Prefab("Prefab/prefab_bomb", () =>
		{
			GameObject bomb = Drop("prefab_bomb", "Bomb");
			BombController controller = bomb.AddComponent<BombController>();
			controller.ticking = Frames("bomb_ticking", 2);
			controller.explosionAir = Frames("bomb_explosionAir", 3);
			controller.explosionGround = Frames("bomb_explosionGround", 3);
			bomb.AddComponent<AnimationGeneric>().FPS = 10;
			return bomb;
		});
		Host.Prefab("Prefab/prefab_mainBG", () => Sprite("prefab_mainBG", 0, 0, 10).gameObject);
		Host.Prefab("Prefab/prefab_popupBoard", () => Sprite("prefab_popupBoard", 0, 0, -2).gameObject);
	}

	static MeshRenderer Sprite(string name, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g.AddComponent<MeshRenderer>();
	}

	static GameObject Drop(string name, string tag)
	{
		GameObject drop = Sprite(name, 10, 10, -1).gameObject;
		drop.tag = tag;
		drop.AddComponent<BasicInfoComponent>();
		drop.AddComponent<Collider>();
		drop.AddComponent<AudioSource>().clip = new AudioClip { name = name + "_sound", length = 1 };
		return drop;
	}

	static Texture[] Frames(string name, int count)
	{
		return Enumerable.Range(1, count).Select(i => new Texture { name = name + "_" + i }).ToArray();
	}

	static void BuildGameScene()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 5;

		MeshRenderer poof = Sprite("Poof", 0, -4.5f, -2);
		poof.gameObject.AddComponent<PoofController>();
		poof.gameObject.AddComponent<AnimationFrames>();
		MeshRenderer popup = Sprite("PopupBoard", 0, 0, -2);
		popup.enabled = false;
		popup.gameObject.AddComponent<AnimationFade>();
		MeshRenderer comboText = Sprite("ComboText", 0, 0, -2);
		comboText.enabled = false;
		comboText.gameObject.AddComponent<TextMesh>();
		comboText.gameObject.AddComponent<AnimationComboText>();

		GameObject hero = Sprite("Hero", 0, -4.5f, -1).gameObject;
		hero.tag = "Player";
		hero.transform.localScale = new Vector3(2, 2, 1);
		HeroController heroController = hero.AddComponent<HeroController>();
		heroController.poof = poof.gameObject;
		heroController.popup = popup.gameObject;
		heroController.comboText = comboText.gameObject;
		hero.AddComponent<BasicInfoComponent>();
		hero.AddComponent<EffectHandler>();
		hero.AddComponent<StateHandler>();
		hero.AddComponent<AnimationFrames>().FPS = 3;
		hero.AddComponent<AudioSource>().clip = new AudioClip { name = "run", length = 1 };
		hero.AddComponent<Collider>().size = new Vector3(1.5f, 1.5f, 1);

		MeshRenderer endRoundBoard = Sprite("EndRoundBoard", 0, 10, -3);
		endRoundBoard.gameObject.AddComponent<EndRoundController>();
		GameObject countDown = new GameObject("CountDown");
		countDown.AddComponent<GUIText>();

		GameSceneManager manager = new GameObject("GameSceneManager") { tag = "GameSceneManager" }.AddComponent<GameSceneManager>();
		manager.endRoundBoard = endRoundBoard.gameObject;
		manager.Hero = hero;
		manager.countDownTimer = countDown;

		GameObject panel = new GameObject("Panel") { tag = "Panel" };
		GUIManager gui = panel.AddComponent<GUIManager>();
		gui.goLabelObjective = Child(panel, "LabelObjective");
		gui.goLabelObjective.AddComponent<GUIText>();
		gui.goLabelTimer = Child(panel, "LabelTimer");
		gui.goLabelTimer.AddComponent<GUIText>();
		buttons.Clear();
		gui.goButtonPlayPause = Button(panel, "ButtonPlayPause", true);
		gui.goResume = Button(panel, "ResumeButton", false);
		gui.goQuit = Button(panel, "QuitButton", false);
		gui.goRestart = Button(panel, "Restart", false);

		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		music.clip = new AudioClip { name = "music", length = 60 };
		music.Play();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Button(GameObject panel, string name, bool active)
	{
		GameObject button = Child(panel, name);
		button.SetActive(active);
		button.AddComponent<GUIButtonController>();
		return buttons[name] = button;
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
		{
			Host.Frames((int)Math.Round(x * 60));
			Show();
		}
		else if (words.Length == 3 && words[0] == "press" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			if (Camera.main)
				Host.Mouse(true, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
			else
				Console.WriteLine("no camera yet, press skipped");
		}
		else if (words.Length == 1 && words[0] == "release")
		{
			Host.Mouse(false, Input.mousePosition);
		}
		else if (words.Length == 2 && words[0] == "click")
		{
			GameObject button;
			if (buttons.TryGetValue(words[1], out button) && button && button.activeInHierarchy)
				button.BroadcastMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else
				Console.WriteLine("button " + words[1] + " is not on screen");
		}
		else
		{
			Console.WriteLine("unknown line: " + line);
		}
	}

	static string Number(float value)
	{
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	// What the screen shows now.
	static void Show()
	{
		GameObject g = GameObject.FindGameObjectWithTag("GameSceneManager");
		if (!g)
		{
			Console.WriteLine("[" + Number(Time.time) + "] splash screen");
			return;
		}
		GameSceneManager manager = g.GetComponent<GameSceneManager>();
		BasicInfoComponent info = manager.Hero.GetComponent<BasicInfoComponent>();
		StateHandler state = manager.Hero.GetComponent<StateHandler>();
		Console.WriteLine("[" + Number(Time.time) + "] " + manager.gameState + " | hero x " + Number(manager.Hero.transform.position.x)
			+ " " + state.currentState + " " + state.currentMode + " | lives " + info.mLife + " cakes " + info.mTotalCake
			+ " coins " + info.mTotalCoin + " combo " + info.mcomboStreak);
		GUIManager gui = GameObject.FindGameObjectWithTag("Panel").GetComponent<GUIManager>();
		string objective = gui.goLabelObjective.GetComponent<GUIText>().text;
		if (objective != null)
			Console.WriteLine("  HUD: " + objective.Replace("\n", "/") + " | " + gui.goLabelTimer.GetComponent<GUIText>().text);
		if (manager.countDownTimer && !string.IsNullOrEmpty(manager.countDownTimer.GetComponent<GUIText>().text))
			Console.WriteLine("  countdown: " + manager.countDownTimer.GetComponent<GUIText>().text);
		GameObject comboText = manager.Hero.GetComponent<HeroController>().comboText;
		if (comboText.renderer.enabled)
			Console.WriteLine("  combo text: " + comboText.GetComponent<TextMesh>().text);
		if (manager.endRoundBoard.transform.position.y == 0 && manager.endRoundBoard.renderer.material.mainTexture != null)
			Console.WriteLine("  board: " + manager.endRoundBoard.renderer.material.mainTexture.name);
		foreach (GameObject drop in manager.listDrops)
			if (drop.renderer.enabled)
				Console.WriteLine("  " + drop.tag + " at " + Number(drop.transform.position.x) + ", " + Number(drop.transform.position.y));
	}
}
