/*
 * Restores the saved user state at startup, or creates and saves a new one, then counts the game
 * start and may ask for a rating. Saved JSON is parsed into a temporary object and merged into the
 * injected user state. The audio and uniform settings are then copied to their services.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using LitJson;

using UnityEngine;

public class InitUserCommand : EventCommand
{
    /// <summary>
    /// Every fifth game start shows the rating screen.
    /// </summary>
    private static int GAMESTARTS_FOR_APPS_RATING = 5;

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public StorageService storageService { get; set; }

    [Inject]
    public ConfigService config { get; set; }

    [Inject]
    public AudioService audioService { get; set; }

    [Inject]
    public Localization localization { get; set; }
    

    public override void Execute()
    {
        Debug.Log("[InitUserCommand] Initializing user");

        // load user sate
        string userDataString = storageService.Load("user_state");

        Debug.LogFormat("[InitUserCommand] userDataString={0}", userDataString);

        // load saved, if available
        if (!string.IsNullOrEmpty(userDataString))
        {
            try
            {
                // parse state
                var newUserState = JsonMapper.ToObject<UserState>(userDataString);

                // update user state
                userState.Update(newUserState);

                // update settings
                audioService.musicActive = userState.musicActive;
                audioService.effectsActive = userState.sfxActive;
                localization.uniformId = userState.uniform;
            }
            catch (System.Exception ex)
            {
                // Unreadable data is logged and overwritten with an empty string. Clearing
                // userDataString sends the flow into new-user creation below.
                Debug.LogErrorFormat("[InitUserCommand] Failed to parse userState ({0})", ex);
                storageService.Save("user_state", string.Empty);
                userDataString = null;
            }
        }

        // create new user, if no user data loaded
        if (string.IsNullOrEmpty(userDataString))
        {
            CreateNewUser();
        }

        // The count rises after loading or creating, so a new user's first start counts as 1 and
        // the fifth start (5 % 5 == 0) shows the prompt.
        userState.gameStarts++;
        CheckRating();
    }

    private void CreateNewUser()
    {
        Debug.Log("[InitUserCommand] Creating new user");

        // Only the two counters are reset; all other fields keep the values the injected state
        // already holds when it is written out.
        userState.sessions = 0;
        userState.gameStarts = 0;

        // persist new user
        storageService.Save("user_state", JsonMapper.ToJson(userState));
    }

    private void CheckRating()
    {
        if (userState.gameStarts % GAMESTARTS_FOR_APPS_RATING == 0)
        {
            dispatcher.Dispatch(EventId.UI_SCREENS_SHOW, new List<UIScreenId> { UIScreenId.RateUs });
            // Records the current app version as reviewed whenever the prompt is shown.
            ReviewState.appVersionReviewed = Application.version;
        }
    }
}
