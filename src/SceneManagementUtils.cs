/*
 * Loads a new scene additively, unloads the old one, and frees unreferenced assets once the unload
 * finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneManagementUtils {
	public static void SwitchToSceneAndCleanUpAssets(string newSceneName, string oldSceneName) {
		SceneManager.LoadSceneAsync(newSceneName, LoadSceneMode.Additive);
		AsyncOperation asyncOperation = SceneManager.UnloadSceneAsync(oldSceneName);
		// Assets are freed only after the old scene is gone, so its assets no longer count as
		// referenced.
		asyncOperation.completed += delegate (AsyncOperation obj) {
			Resources.UnloadUnusedAssets();
		};
	}
}
