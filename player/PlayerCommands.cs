// The player's commands, as a person types them, and the printed screen.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerCommands
{
    public const float FrameLength = 0.02f;

    /// <summary>Runs one command; false when it is not known or cannot be done, and nothing changed.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "click":
                Button button = words.Length == 2 ? FindButton(words[1]) : null;
                if (button == null)
                {
                    Console.WriteLine("No active button named " + (words.Length == 2 ? words[1] : "(none)"));
                    return false;
                }
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                break;
            case "press":
            case "drag":
            case "release":
                if (words.Length != 3 || !TryParse(words[1], out x) || !TryParse(words[2], out y))
                {
                    Console.WriteLine("Usage: " + words[0] + " X Y");
                    return false;
                }
                Vector3 screen = Camera.main != null ? Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)) : new Vector3(x, y, 0f);
                if (words[0] == "press")
                {
                    EngineHost.Press(screen);
                }
                else if (words[0] == "drag")
                {
                    EngineHost.Move(screen);
                }
                else
                {
                    EngineHost.Release(screen);
                }
                break;
            case "key":
                int number;
                if (words.Length != 2 || !int.TryParse(words[1], out number) || number < 0 || number > 9)
                {
                    Console.WriteLine("Usage: key N, with N from 0 to 9");
                    return false;
                }
                EngineHost.PressKey(KeyCode.Alpha0 + number);
                break;
            case "wait":
                if (words.Length != 2 || !TryParse(words[1], out x) || x < 0f)
                {
                    Console.WriteLine("Usage: wait SECONDS");
                    return false;
                }
                EngineHost.RunFor(x, FrameLength);
                return true;
            case "quit":
                Application.Quit();
                return false;
            default:
                Console.WriteLine("Unknown command: " + line.Trim());
                return false;
        }
        EngineHost.RunFrame(FrameLength);
        return true;
    }

    private static bool TryParse(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>The active button of that name, or null.</summary>
    public static Button FindButton(string name)
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            Button button = FindButton(root.transform, name);
            if (button != null)
            {
                return button;
            }
        }
        return null;
    }

    private static Button FindButton(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return null;
        }
        Button button = t.GetComponent<Button>();
        for (int i = 0; (button == null || button.name != name) && i < t.childCount; i++)
        {
            button = FindButton(t.GetChild(i), name);
        }
        return button != null && button.name == name ? button : null;
    }

    /// <summary>The scene's name, then a line for each active object that shows something.</summary>
    public static string DescribeScreen()
    {
        StringBuilder screen = new StringBuilder("== " + EngineHost.SceneName + " ==\n");
        foreach (GameObject root in EngineHost.Roots)
        {
            Describe(root, 0, screen);
        }
        return screen.ToString().TrimEnd('\n');
    }

    private static void Describe(GameObject go, int depth, StringBuilder screen)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        StringBuilder line = new StringBuilder();
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Animator animator = go.GetComponent<Animator>();
        DragableItem item = go.GetComponent<DragableItem>();
        if (go.GetComponent<Button>() != null)
        {
            line.Append(" [" + go.name + "]");
        }
        else if (image != null || item != null)
        {
            line.Append(" " + go.name);
        }
        if (text != null)
        {
            line.Append(" " + go.name + ": \"" + text.text + "\"");
        }
        if (image != null && image.color.a < 1f)
        {
            line.Append(" alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        }
        if (animator != null && animator.currentState != null)
        {
            line.Append(" " + go.name + " <" + animator.currentState + ">");
        }
        if (item != null)
        {
            line.Append(" at " + go.transform.position);
        }
        if (line.Length > 0)
        {
            screen.Append(new string(' ', depth * 2)).Append(line.ToString().Substring(1)).Append('\n');
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Describe(go.transform.GetChild(i).gameObject, depth + 1, screen);
        }
    }
}
