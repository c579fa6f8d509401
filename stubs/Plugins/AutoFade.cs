// Stand-in for the fade script: waits the fade-out, loads the level, waits the fade-in, then removes itself.
// It draws nothing.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		AutoFade fade = new GameObject("AutoFade").AddComponent<AutoFade>();
		DontDestroyOnLoad(fade);
		fade.StartCoroutine(fade.Fade(levelName, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel(levelName);
		yield return new WaitForSeconds(fadeInTime);
		Destroy(gameObject);
	}
}
