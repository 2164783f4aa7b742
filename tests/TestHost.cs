// Test helpers: a fresh engine and SDK stand-ins for each test, and scene objects built by path,
// as the engine builds a scene's objects when it loads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AMR;
using Facebook.Unity;
using Lean;
using OneSignalPush;
using PlayFab;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
    static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    public static string NewPrefsFolder()
    {
        return Directory.CreateTempSubdirectory("prefs").FullName;
    }

    /// <summary>A new engine on the given PlayerPrefs folder (a new empty one by default) and new SDKs.</summary>
    public static void Reset(string prefsFolder = null, string scene = "map")
    {
        UnityHost.Reset(prefsFolder ?? NewPrefsFolder());
        UnityHost.SetScene(scene);
        roots.Clear();
        FacebookHost.Reset();
        PlayFabHost.Reset();
        AmrHost.Reset();
        AttributionHost.Reset();
        AnalyticsHost.Reset();
        OneSignalHost.Reset();
        NotificationsHost.Reset();
        StoreHost.Reset();
        LeanHost.Reset();
        Purchaser.m_StoreController = null;
    }

    /// <summary>The object at "Root/Child/..." (made where missing); components are added to the last one.</summary>
    public static GameObject Make(string path, params Type[] components)
    {
        var parts = path.Split('/');
        if (!roots.TryGetValue(parts[0], out var go) || go == null)
        {
            go = roots[parts[0]] = new GameObject(parts[0]);
        }
        return Make(go, string.Join("/", parts.Skip(1)), components);
    }

    /// <summary>The object at "Child/..." under parent (made where missing); components are added to the last one.</summary>
    public static GameObject Make(GameObject parent, string path, params Type[] components)
    {
        var go = parent;
        foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            var child = go.transform.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.SetParent(go.transform, false);
            }
            go = child.gameObject;
        }
        foreach (var c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>Makes each path and leaves it inactive, as a closed panel.</summary>
    public static void Closed(params string[] paths)
    {
        foreach (var p in paths) Make(p).SetActive(false);
    }

    /// <summary>The game scene's InitScript with what it looks up there when the level start reloads the boosters: the account, the booster buttons' badges and the closed game-over booster panel.</summary>
    public static void GameInitScript(GameObject canvas)
    {
        foreach (var button in new[] { "ColorBallBoost", "FireBallBoost" })
        foreach (var part in new[] { "Count", "Image" }) Make(canvas, button + "/" + part);
        Make(canvas, "MenuGameoverSelectBooster").SetActive(false);
        if (AccountManager.Instance == null) new GameObject("AccountManager", typeof(AccountManager));
        if (InitScriptName.InitScript.Instance == null) new GameObject("InitScript", typeof(InitScriptName.InitScript));
    }

    public static T Get<T>(string path) { return Make(path).GetComponent<T>(); }

    public static UnityEngine.UI.Text Text(string path)
    {
        var go = Make(path);
        return go.GetComponent<UnityEngine.UI.Text>() ?? go.AddComponent<UnityEngine.UI.Text>();
    }
}
