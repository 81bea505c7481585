using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's state is static: the tests run one at a time, each from a fresh scene.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static StringWriter log;

    // Empties PlayerPrefs, sets the given ones and makes the scene as host/ does.
    public static void Open(string scene, params (string key, int value)[] prefs)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(log = new StringWriter());
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        MapManager.mapObjs.Clear();
        PELDERIXInAppPurchases.paying = false;
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }
}
