using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the home scene in the background with activation held back while the logo movie plays. It
/// then allows activation, polls progress every frame and unloads the intro scene once loading is
/// close to done.
/// </summary>
public class FoxIntroView : strange.extensions.mediation.impl.View
{
	public GameObject dummyText;

	private AsyncOperation gameIntroLoading;

	// Use this for initialization
	override protected void Start () 
	{
		base.Start();
		gameIntroLoading = SceneManager.LoadSceneAsync("04_Home",LoadSceneMode.Additive);
		// Holding activation keeps 04_Home from switching in before LoadHome runs.
		gameIntroLoading.allowSceneActivation = false;

		dummyText.SetActive(false);

		Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		LoadHome();
	}

	public void OnSkipClick(){
		LoadHome();
	}

	private IEnumerator OpenHome(){
		yield return new WaitForSeconds(4);
		LoadHome();
	}

	private void LoadHome(){
		gameIntroLoading.allowSceneActivation = true;
		StartCoroutine(CheckProgress());
	}

	private IEnumerator CheckProgress(){
		// Checks once per frame; at 0.98 or above, the intro scene is unloaded.
		while(gameIntroLoading.progress < 0.98f){yield return new WaitForEndOfFrame();}
		SceneManager.UnloadSceneAsync("03_FoxIntro");
	}
}
