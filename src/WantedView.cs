/*
 * Runs rounds of the wanted game. SetUp resets the buttons and shutter, records the shutter's
 * closed height, and on the next frame picks a random CrooksSelection, wanted skin and button
 * index. OpenJalousie raises the shutter, then starts the Timer and fades in the match buttons.
 * OnMatchClicked compares the clicked number with the stored index: success shows the celebration,
 * while failure hides the poster and closes the shutter with Restart as its callback. When the
 * Timer runs out, it only closes the shutter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class WantedView : SOLLENEXBaseView
{
	public GameObject jalousie;
	public Button[] matchButtons;
	public Button[] characterButtons;
	public Image fillNormal;
	public Image fillRed;
	public GameObject clock;
	public Button startButton;
	public Button closeButton;
	public Text time;
	public static float DURATION = 10f;
	public List<CrooksSelection> crooksSelections;
	public CelebrateGangsterCaughtControllerWantedGame success;
	
	private CrooksSelection currentCrookSelection;
	
	/// <summary>
	/// 0-based. It indexes both matchButtons and the lookalikes of the current selection.
	/// </summary>
	private int wantedMatchButtonIndex;
	
	private float jalousieClosed;
	
	public void SetUp()
	{
		clock.SetActive(false);
		
		jalousie.SetActive(true);
		
		startButton.gameObject.SetActive(true);
		closeButton.gameObject.SetActive(false);
		
		HideMatchButtons();
		
		success.Hide();

		// Captured before any tween moves the shutter, so CloseJalousie can bring it back to this
		// height.
		jalousieClosed = jalousie.transform.position.y;
		StartCoroutine(SetCrooks());
	}

	IEnumerator SetCrooks()
	{
		yield return new WaitForEndOfFrame();
		
		currentCrookSelection = crooksSelections[UnityEngine.Random.Range(0, crooksSelections.Count)];
		
		// Random.Range with int arguments excludes the upper bound, so the skin runs from 1 to
		// skinAmount, matching the names CrooksSelection builds.
		int wantedSkin = UnityEngine.Random.Range(1, currentCrookSelection.skinAmount + 1);
		
		wantedMatchButtonIndex = UnityEngine.Random.Range(0, matchButtons.Length);
		
		currentCrookSelection.SetUp(wantedSkin, wantedMatchButtonIndex);
	}

	public void OpenJalousie()
	{
        Singleton.Get<AudioService>().PlayEffect(AudioId.Jalousie);
		
		startButton.gameObject.SetActive(false);
		closeButton.gameObject.SetActive(true);

		clock.SetActive(true);

		fillRed.gameObject.SetActive(false);
		fillNormal.gameObject.SetActive(false);
		
		// Matches DURATION. The Timer rewrites this text on its first pass.
		time.text = "10";
		
		// The countdown and buttons start only once the one-second rise has completed.
		jalousie.transform.DOMoveY(Screen.height, 1f).OnComplete(() =>
		{
			StartCoroutine(Timer());
			ShowMatchButtons();
		});
	}

	public void CloseJalousie(Action callback)
	{
        Singleton.Get<AudioService>().PlayEffect(AudioId.Jalousie);
		
		closeButton.gameObject.SetActive(false);
		
		jalousie.transform.DOMoveY(jalousieClosed, 1f).OnComplete(() =>
		{
			if (callback != null) callback.Invoke();
		});
	}

	public void OnMatchClicked(int matchNo)
	{
		Debug.Log("result: " + (matchNo - 1 == wantedMatchButtonIndex));
		// matchNo is 1-based, so button 3 matches index 2.
		if (matchNo - 1 == wantedMatchButtonIndex)
		{
			ShowSuccess();
		}
		else
		{
			ShowFail();
		}
	}

	IEnumerator Timer()
	{
		float timeUsed = 0;

		// timeUsed takes the whole values 0 to 10, so there are eleven passes one second apart.
		// The label shows 10 down to 0.
		while (timeUsed <= DURATION)
		{
			time.text = Mathf.FloorToInt(DURATION - timeUsed).ToString();
            Image activeFillObject;
			// Red appears only in the last three seconds and only on even seconds. At 7 and 9 the
			// fill is normal; at 8 and 10 it is red, so the fill blinks.
			if (timeUsed >= DURATION - 3 && timeUsed % 2 == 0)
			{
				activeFillObject = fillRed;
			}
			else
			{
				activeFillObject = fillNormal;
			}
			
			fillRed.gameObject.SetActive(activeFillObject == fillRed);
			fillNormal.gameObject.SetActive(activeFillObject == fillNormal);
			
			// The fill grows with elapsed time, e.g. 4 seconds gives 0.4.
			activeFillObject.fillAmount = Mathf.FloorToInt(timeUsed) / DURATION;

			yield return new WaitForSeconds(1);
			timeUsed++;
		}

		// No callback is passed, so no new round is set up here.
		CloseJalousie(null);
	}

	void ShowSuccess()
	{
        Singleton.Get<AudioService>().PlayEffect(AudioId.CrookGrunt);
        success.Show(HandleExitButtonPressed);

        HideMatchButtons();
		// Stops the Timer so it can't close the shutter later. DOTween tweens are not coroutines
		// and keep running.
		StopAllCoroutines();
		clock.SetActive(false);
	}
	
    void ShowFail()
    {
        Singleton.Get<AudioService>().PlayEffect(AudioId.Fail);
        Singleton.Get<AudioService>().PlayEffect(AudioId.CrookLaugh);
        
        HideMatchButtons();
        currentCrookSelection.SetFail();

        // Stops the Timer first, so only this close, with Restart as its callback, runs.
        StopAllCoroutines();
        CloseJalousie(Restart);
        clock.SetActive(false);
    }

    void HideMatchButtons()
    {
	    for (int i = 0; i < matchButtons.Length; i++)
	    {
		    Button button = matchButtons[i];
		    Button characterButton = characterButtons[i];
		    
		    // Kills any delayed fades still pending from ShowMatchButtons, then sets alpha to 0 at
		    // once, so the next show fades in from transparent. characterButtons must be at least
		    // as long as matchButtons.
		    button.image.DOKill(false);
		    button.image.DOFade(0, 0);
		    
		    button.GetComponentInChildren<Text>().DOKill(false);
		    button.GetComponentInChildren<Text>().DOFade(0, 0);

		    button.gameObject.SetActive(false);
		    characterButton.gameObject.SetActive(false);
	    }
    }
    
    void ShowMatchButtons()
    {
	    for (int i = 0; i < matchButtons.Length; i++)
	    {
		    Button button = matchButtons[i];
		    Button characterButton = characterButtons[i];
		    
		    button.gameObject.SetActive(true);
		    characterButton.gameObject.SetActive(true);

		    // Staggers the fades: button i starts at 1 + 0.3i seconds, e.g. the third at 1.6 s,
		    // and fades over 0.3 s.
		    button.image.DOFade(1, .3f).SetDelay(i * .3f + 1);
		    button.GetComponentInChildren<Text>().DOFade(1, .3f).SetDelay(i * .3f + 1);
	    }
    }

    void Restart()
    {
	    // Clears every selection, not just the current one, since the new random pick may be a
	    // different one.
	    ClearAll();
	    
		startButton.gameObject.SetActive(true);
		
		closeButton.gameObject.SetActive(false);
		
		HideMatchButtons();
		
		success.Hide();
		
		// Same picks as SetCrooks, but done at once with no frame wait.
		currentCrookSelection = crooksSelections[UnityEngine.Random.Range(0, crooksSelections.Count)];
		
		int wantedSkin = UnityEngine.Random.Range(1, currentCrookSelection.skinAmount + 1);
		
		wantedMatchButtonIndex = UnityEngine.Random.Range(0, matchButtons.Length);
		
		currentCrookSelection.SetUp(wantedSkin, wantedMatchButtonIndex);
    }
    
    void ClearAll()
    {
	    foreach (CrooksSelection crookSelection in crooksSelections)
	    {
		    crookSelection.Clear();
	    }
    }
}
