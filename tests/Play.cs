using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;

// Plays the game from play/'s own scenes and prefabs, and reads what the iOS UI stand-in was told.
static class Play
{
	[DllImport("libc")]
	static extern int dup2(int oldFd, int newFd);

	static readonly string told = Path.Combine(System.AppContext.BaseDirectory, "ios-ui.log");

	public static GameSceneManager manager => GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
	public static GameObject hero => manager.Hero;
	public static BasicInfoComponent info => hero.GetComponent<BasicInfoComponent>();

	// Every line the iOS UI stand-in printed since the game was booted.
	public static string Told
	{
		get
		{
			using (var reader = new StreamReader(new FileStream(told, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return reader.ReadToEnd();
		}
	}

	// Starts the game as play/ does and waits out the splash screen's fade into GameScene.
	public static void Boot(string stage = "1", string seconds = "3.1")
	{
		System.Console.Out.Flush(); // opens the console's own copy of standard output before the stand-in's is moved
		using (var file = new FileStream(told, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
		Game.Setup(stage, "Altair");
		Host.Start("Splash");
		Game.Command("wait " + seconds);
	}

	// Boots, presses to start and waits out the countdown; quiet keeps the drop loop from spawning at random.
	public static void Round(string stage = "1", bool quiet = true)
	{
		Boot(stage);
		if (quiet)
			manager.dropRate = 0.001f;
		Game.Command("press 0 -4");
		Game.Command("wait 3.1");
		Game.Command("release");
		Game.Command("wait 0.1");
	}

	// Shows a pooled drop of that tag at x, y, as the drop loop does; a hidden one where there is one.
	public static GameObject Place(string tag, float x, float y)
	{
		GameObject drop = manager.listDrops.Cast<GameObject>().OrderBy(d => d.renderer.enabled).First(d => d.tag == tag);
		drop.transform.position = new Vector3(x, y, -1);
		drop.renderer.enabled = true;
		return drop;
	}

	// Shows a drop on the hero and lets it be caught.
	public static void Catch(string tag)
	{
		Place(tag, hero.transform.position.x, hero.transform.position.y);
		Game.Command("wait 0.1");
	}

	// Keeps drops of these tags out of the way: shown far above the screen, the drop loop never picks one.
	public static void Park(params string[] tags)
	{
		foreach (GameObject drop in manager.listDrops.Cast<GameObject>().Where(d => tags.Contains(d.tag)))
		{
			drop.transform.position = new Vector3(0, 1000, -1);
			drop.renderer.enabled = true;
		}
	}

	public static GUIManager hud => GameObject.FindGameObjectWithTag("Panel").GetComponent<GUIManager>();

	public static string Texture(GameObject g) => g.renderer.material.mainTexture?.name;
}
