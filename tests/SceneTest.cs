using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts each test from nothing: a new PlayerPrefs file, the engine stand-in reset, the store
/// unpaid; then opens the player's own scenes and acts through its commands.
/// </summary>
public abstract class SceneTest
{
    static SceneTest()
    {
        Scenes.Register();
    }

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        EngineHost.Reset();
        BillingStandIn.SetPaying(false);
        ResetStore();
    }

    /// <summary>Forgets the store that IAPManager keeps across scenes, as at a new start.</summary>
    protected static void ResetStore()
    {
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Saves the given key and value pairs, then opens the scene and runs its first frame.</summary>
    protected static void Open(string scene, params string[] prefs)
    {
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        EngineHost.LoadScene(scene);
        EngineHost.RunFrame(PlayerCommands.FrameLength);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(PlayerCommands.Run(command), command);
        }
    }

    protected static string Ago(double minutes)
    {
        return DateTime.Now.AddMinutes(-minutes).ToString();
    }

    protected static GameObject Find(string name)
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            Transform found = Find(root.transform, name);
            if (found != null)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    private static Transform Find(Transform t, string name)
    {
        Transform found = t.name == name ? t : null;
        for (int i = 0; found == null && i < t.childCount; i++)
        {
            found = Find(t.GetChild(i), name);
        }
        return found;
    }

    protected static bool Shown(string name)
    {
        GameObject go = Find(name);
        return go != null && go.activeInHierarchy;
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>The open notice's message, or null when none is shown.</summary>
    protected static string Notice
    {
        get { return Shown("Notice") ? TextOf("Message") : null; }
    }

    protected static int Coins
    {
        get { return int.Parse(TextOf("Coins")); }
    }

    protected static string StateOf(string name)
    {
        return Find(name).GetComponent<Animator>().currentState;
    }

    /// <summary>What the code printed while the action ran.</summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
