using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Home screen view. It turns button presses into events for a listener, fades its content in and
/// out around the base Show and Hide, and swaps 04_Home for other scenes loaded additively. Debug
/// test buttons do not switch scenes themselves. They pass the scene swap as a continuation to
/// onDebugUITransitionAndContinueWith, and the subscriber decides when to run it.
/// </summary>
public class HomeView : UIScreenView
{
	public GameObject[] tutorialLockedItems;
	public FadeableCanvasGroup content;

	/// <summary>
	/// Each event starts with an empty delegate, so raising it with no subscribers does not throw.
	/// </summary>
	public event Action onOpenRewards = delegate{};
	public event Action onOpenIAP     = delegate{};
	public event Action onStart       = delegate{};
	public event Action onParentArea  = delegate{};
	public event Action onToggleContentLocked = delegate{};
	public event Action onSettings    = delegate{};
	public event Action<Action> onDebugUITransitionAndContinueWith = delegate{};

	public void SetTutorialLockedItems(bool locked){
		foreach(GameObject tli in tutorialLockedItems){
			// The flag is inverted: locked true deactivates every item, and locked false shows
			// them.
			tli.SetActive(!locked);
		}
	}

	public override void Show(){
		// Alpha is set to 0 before the object is activated, so the content fades in from fully
		// transparent.
		content.SetAlpha(0);
		content.gameObject.SetActive(true);
		content.FadeIn(delegate{
			// base.Show runs only after the fade-in completes.
			base.Show();
		});
	}

	public override void Hide(){
		content.SetAlpha(1);
		content.FadeOut(delegate{
			// The content is deactivated, and base.Hide called, only when the fade-out finishes.
			content.gameObject.SetActive(false);
			base.Hide();
		});
	}

	public void OnStart(){
		onStart();
	}

	public void OnParentArea(){
		onParentArea();
	}

	public void OnRewards(){
		onOpenRewards();
	}

	public void OnOpenIAP(){
		onOpenIAP();
	}

	public void OnSettings(){
		onSettings();
	}

	public void SwitchToScene(string sceneName){
		// Assets are unloaded once before the switch and again after 04_Home has finished
		// unloading, so anything only the home scene used can be freed by the second pass.
		Resources.UnloadUnusedAssets();
		SceneManager.LoadSceneAsync(sceneName,LoadSceneMode.Additive);
		var operation = SceneManager.UnloadSceneAsync("04_Home");
		operation.completed += delegate(AsyncOperation obj){
			Resources.UnloadUnusedAssets();
		};
	}

	public void LeaveApplication(){
		Application.Quit();
	}

	public void TestChaseOnFoot(){
        // The scene swap runs only if and when a subscriber invokes the action it is given.
        onDebugUITransitionAndContinueWith(delegate {
            SceneManager.LoadSceneAsync("ChaseOnFoot", LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("04_Home");
		});
	}

	public void TestSpotTheBurglar(){
        onDebugUITransitionAndContinueWith(delegate{
            SceneManager.LoadSceneAsync("SpotTheBurglar",LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("04_Home");
		});
	}

	public void TestMissionAccident(){
    }

	public void TestWanted(){
        onDebugUITransitionAndContinueWith(delegate{
            SceneManager.LoadSceneAsync("Wanted",LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("04_Home");
		});
	}

	public void TestChaseOnCar(){
        onDebugUITransitionAndContinueWith(delegate{
            SceneManager.LoadSceneAsync("CarChase",LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("04_Home");
		});
	}

	public void TestPatrol(){
		onDebugUITransitionAndContinueWith(delegate{
            SceneManager.LoadSceneAsync("Patrol",LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("04_Home");
		});
	}

	public void ToggleContentLocked(){
		onToggleContentLocked();
	}

}
