using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game by loading the fox intro and persistent UI scenes additively, then destroys this
/// scene's camera object.
/// </summary>
public class InitView : strange.extensions.mediation.impl.View
{
	public GameObject cameraObject;

	// Use this for initialization
	override protected void Start () {
		base.Start ();
		SceneManager.LoadSceneAsync("03_FoxIntro",LoadSceneMode.Additive);
		SceneManager.LoadSceneAsync("02_PersistentUI",LoadSceneMode.Additive);
		Destroy (cameraObject);
	}
}
