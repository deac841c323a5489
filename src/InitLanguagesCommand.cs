/*
 * Chooses the language at startup and broadcasts it as a language change.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

public class InitLanguagesCommand : EventCommand
{
    private const string DEFAULT_LANGUAGE_ID = "en";

    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Localization localization { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitLanguagesCommand] Initializing languages ...");

        // A saved language is kept as is. A missing one is taken from the system language, falling
        // back to en when that code is not supported.
        if (string.IsNullOrEmpty(userState.language))
        {
            var currentLanguageCode = LanguageHelper.Get2LetterISOCodeFromSystemLanguage();

            if (Language.supportedLanguages.Contains(currentLanguageCode))
            {
                Debug.LogFormat("[InitLanguagesCommand] Setting language to {0}", currentLanguageCode);
                userState.language = currentLanguageCode;
            }
            else
            {
                Debug.LogFormat("[InitLanguagesCommand] User language ({0}) no available -> Setting default language {1}", currentLanguageCode, DEFAULT_LANGUAGE_ID);
                userState.language = DEFAULT_LANGUAGE_ID;
            }
        }

        // This is dispatched on every run, so the change handler applies either the saved code or
        // the newly chosen one.
        dispatcher.Dispatch(EventId.CHANGE_LANGUAGE, userState.language);
    }
}
