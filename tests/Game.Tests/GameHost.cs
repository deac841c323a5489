/*
 * Stands in for the game's host in tests. Each start resets the engine onto a per-test data folder
 * and clears static state. It then runs an optional caller setup, places the boot scene's context
 * and init objects, and steps the engine three times. Tests read injected services with Get, which
 * only works once Start has built the first context, and build scene objects with the placement
 * helpers. Test parallelization is off for the whole assembly because all of this works on static
 * engine state shared by every test.
 */
using System;
using System.IO;
using Spine.Unity;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part as the example player does: a fresh engine on a data folder of the test's
/// own, scene 01_Init's objects, then frames.
/// </summary>
public static class GameHost
{
    public static string NewDataFolder()
    {
        // A fresh GUID in the N format (32 hex digits, no hyphens) keeps each test's folder apart;
        // the folder is only a path here and is not created.
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// A profile saved by an earlier start.
    /// </summary>
    public static void SaveProfile(string folder, string json)
    {
        Engine.Reset(folder);
        PlayerPrefs.SetString("user_state", json);
        PlayerPrefs.Save();
    }

    public static void Start(string folder, Action beforeStart = null)
    {
        // Static state is cleared before beforeStart runs, so anything the callback registers,
        // such as scene content, survives into the start.
        Engine.Reset(folder);
        Singleton.ResetAll();
        ReviewState.appVersionReviewed = null;
        UnityEngine.Purchasing.UnityPurchasing.openStore = null;
        Language.OnLanguageChanged = null;
        beforeStart?.Invoke();

        new GameObject("Context").AddComponent<GameContextView>();
        var init = new GameObject("Init").AddComponent<InitView>();
        init.cameraObject = new GameObject("Boot Camera");
        Engine.Step(3);
    }

    public static T Get<T>()
    {
        return Context.firstContext.injectionBinder.GetInstance<T>();
    }

    public static string SavedProfile => PlayerPrefs.GetString("user_state");

    /// <summary>
    /// Scene 02_PersistentUI's transition screen, which covers every scene switch.
    /// </summary>
    public static UITransitionView PlaceTransition()
    {
        var go = new GameObject("Transition");
        go.SetActive(false);
        var transition = go.AddComponent<UITransitionView>();
        transition.canvasGroup = go.AddComponent<CanvasGroup>();
        transition.spineAnimation = go.AddComponent<SkeletonGraphic>();
        transition.content = new GameObject("Content");
        transition.content.transform.SetParent(go.transform);
        transition.content.SetActive(false);
        transition.badge = new GameObject("Badge");
        transition.badge.transform.SetParent(go.transform);
        transition.badge.AddComponent<CanvasGroup>();
        go.SetActive(true);
        return transition;
    }

    public static T Add<T>(Transform parent, string name = null) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static GameObject Hidden(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(false);
        return go;
    }
}
