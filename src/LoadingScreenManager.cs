using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens scenes. The colour is the loading screen's, which has no art here, so it is only logged.
/// </summary>
public class LoadingScreenManager : MonoBehaviour
{
	public static void LoadScene(string sceneName, Color color)
	{
		Debug.Log("LoadScene " + sceneName + " " + color);
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// Opens the first scene alone and adds the second on top, as a level with "MenuInGame".
	/// </summary>
	public static void LoadScenes(string sceneName, string sceneNameAdditive, Color color)
	{
		LoadScene(sceneName, color);
		SceneManager.LoadScene(sceneNameAdditive, LoadSceneMode.Additive);
	}
}
