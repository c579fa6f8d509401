using UnityEngine;

/// <summary>
/// Sits on the object tagged SceneManager with the stage and costume that the native UI chose.
/// </summary>
public class UnityGameController : MonoBehaviour
{
	public string stage;
	public string character;
}
