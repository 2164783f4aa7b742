// The start: these scripts are loaded by the engine, so here a short host does the engine's part
// for the map scene. It builds the objects the scene's scripts look up, runs frames on the
// stand-in's clock, clicks the level given as argument on the map and prints what the player
// would see. PlayerPrefs are kept in UNITY_PREFS_DIR (default: "PlayerPrefs" beside the program).
using System;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

public static class MapScene
{
    /// <summary>
    /// Sets the active scene to "map" and builds its objects, as the engine does when it loads the
    /// scene: SoundBase, AccountManager, the Canvas with the children InitScript finds, the lives
    /// counter, the level map and InitScript.
    /// </summary>
    public static GameObject Build()
    {
        UnityHost.SetScene("map");
        new GameObject("SoundBase", typeof(AudioSource), typeof(SoundBase));
        new GameObject("AccountManager", typeof(AccountManager));
        var canvas = new GameObject("Canvas");
        foreach (var name in new[] { "MenuPlay", "BoostTutorial", "LiveShop", "Loading" })
        {
            Child(canvas, name).SetActive(false);
        }
        Child(Child(canvas, "Lifes"), "Text", typeof(Text), typeof(LIFESAddCounter));
        var unlimited = Child(canvas, "LifesUnlimited");
        Child(Child(unlimited, "Image"), "LifesTimerUnlimited", typeof(Text), typeof(LIFESAddUnlimited));
        unlimited.SetActive(false);
        new GameObject("LevelsMap", typeof(LevelsMap));
        new GameObject("InitScript", typeof(InitScript));
        return canvas;
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        foreach (var component in components)
        {
            child.AddComponent(component);
        }
        return child;
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        int level;
        if (args.Length != 1 || !int.TryParse(args[0], out level))
        {
            Console.Error.WriteLine("usage: Start <level number>");
            return 2;
        }
        UnityHost.Reset(PlayerPrefs.Folder);
        var canvas = MapScene.Build();
        UnityHost.Frames(2);
        LevelsMap.OnLevelSelected(level);
        UnityHost.Frame();

        Console.WriteLine("lives " + InitScript.Lifes);
        Console.WriteLine("gems " + InitScript.Gems);
        Console.WriteLine("lives timer " + canvas.transform.Find("Lifes/Text").GetComponent<Text>().text);
        Console.WriteLine("OpenLevel " + PlayerPrefs.GetInt("OpenLevel"));
        Console.WriteLine("MenuPlay " + (canvas.transform.Find("MenuPlay").gameObject.activeSelf ? "open" : "closed"));
        UnityHost.Quit();
        return 0;
    }
}
