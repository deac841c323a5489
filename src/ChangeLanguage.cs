/*
 * Switches the game language from the event's string payload. It records the language on the user,
 * derives the skin uniform and region, saves, loads translations and then announces the change.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class ChangeLanguage : EventCommand {
    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public StorageService storageService { get; set; }

    [Inject]
    public Localization localization { get; set; }

    public override void Execute() {
        Debug.Log("ChangeLanguageCommand");

        string language = (string)evt.data;
        userState.language = language;

        // The uniform is derived from the language only while it is 0, so a non-zero uniform is
        // kept across later language changes.
        if (userState.uniform == 0) {
            localization.uniformId = userState.uniform = SpineSkinLocalizationUtils.LanguageToUniform(userState.language);
        }

        dispatcher.Dispatch(EventId.SAVE_USER_STATE);
        Language.SetCurrent(language);
        localization.regionId = SpineSkinLocalizationUtils.LanguageToRegion(userState.language);

        // This step must follow Language.SetCurrent, because InitLanguageFiles reads the current
        // language back. Listeners are notified only after the new strings are injected.
        InitLanguageFiles();

        dispatcher.Dispatch(EventId.LANGUAGE_CHANGED);

        if (Language.OnLanguageChanged != null) {
            Language.OnLanguageChanged();
        }
    }

    void InitLanguageFiles() {
        // Expects a JSON array of objects, each holding an id and one text per language code. If
        // the asset is missing, nothing is injected.
        TextAsset file = Resources.Load("locale/translations", typeof(TextAsset)) as TextAsset;
        if (file != null) {
            var translation = JsonMapper.ToObject<JsonData[]>(file.text);
            var all = new Dictionary<string, string>();
            string current = Language.GetCurrent();

            foreach (JsonData obj in translation) {
                var id = (string)obj["id"];
                string text = string.Empty;
                // Falls back to en, then to an empty string. Example: {id: play, en: Play} with
                // current language de yields Play.
                if (((IDictionary)obj).Contains(current)) {
                    text = (string)obj[current];
                } else if (((IDictionary)obj).Contains("en")) {
                    text = (string)obj["en"];
                } else {
                    text = string.Empty;
                }

                // A duplicate id keeps the text of the last entry.
                if (all.ContainsKey(id)) {
                    Debug.LogWarningFormat("[InitLanguageFiles] Replacing content for key={0}", id);
                }

                all[id] = text;
            }

            Language.Instance().InjectLanguage(current, all);
        }
    }
}
