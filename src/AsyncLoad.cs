using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene in the background. Each scene holds one.
/// </summary>
public class AsyncLoad : MonoBehaviour {

	public static AsyncLoad instance;

	void Awake () {
		instance = this;
	}

	public void LoadScene (string sceneName) {
		SceneManager.LoadSceneAsync(sceneName);
	}
}
