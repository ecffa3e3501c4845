using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: registers the scenes in build order, loads scene 0, runs the
/// frames, and hands the player's taps, time, trigger contacts and wheel turns to the scripts.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;

    public static void Start()
    {
        Engine.Reset();
        Engine.scenes.Clear();
        Engine.scenes.Add(("UserConsent", Scenes.Consent));
        Engine.scenes.Add(("MainMenu", Scenes.MainMenu));
        Engine.scenes.Add(("LevelSelection", Scenes.LevelSelection));
        Engine.scenes.Add(("Loading", Scenes.Loading));
        Engine.scenes.Add(("3", Scenes.Gameplay));
        Application.LoadLevel(0);
        Settle();
    }

    /// <summary>Runs a frame, and more while each one loads a scene, so that the new scene has started.</summary>
    static void Settle()
    {
        while (Engine.Frame(FrameTime))
        {
        }
    }

    /// <summary>
    /// One command: "show" returns the screen; "wait s", "enter|exit object tag", "wheel degrees",
    /// or "method [argument]", a tap on a button. Returns null but for show.
    /// </summary>
    public static string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        switch (words[0])
        {
            case "show":
                StringBuilder screen = new StringBuilder();
                foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
                    Print(root.transform, 0, screen);
                return screen.ToString();
            case "wait":
                for (int n = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); n > 0 && !Engine.quit; n--)
                {
                    if (Engine.Frame(FrameTime))
                        Settle();
                }
                return null;
            case "enter":
            case "exit":
                Collider collider = Engine.Objects.Where(o => o.activeInHierarchy && o.tag == words[2]).Select(o => o.GetComponent<Collider>()).First(c => c != null);
                GameObject.Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
                break;
            case "wheel":
                SteeringWheel.angle = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            default:
                Tap(words[0], words.Length > 1 ? words[1] : null);
                break;
        }
        Settle();
        return null;
    }

    /// <summary>Calls the public method of that name on the first active behaviour of the game that has one.</summary>
    static void Tap(string method, string argument)
    {
        foreach (MonoBehaviour behaviour in Engine.Objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m != null && behaviour.isActiveAndEnabled && m.DeclaringType.Assembly == typeof(GameManager).Assembly)
            {
                ParameterInfo[] parameters = m.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
        Console.WriteLine("No button " + method + " on the screen");
    }

    static void Print(Transform t, int depth, StringBuilder screen)
    {
        if (!t.gameObject.activeSelf)
            return;
        screen.Append(' ', depth * 2).Append(t.gameObject.name);
        Text text = t.GetComponent<Text>();
        if (text != null)
            screen.Append(" \"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null)
            screen.Append(" [" + image.sprite.name + "]");
        screen.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1, screen);
    }
}
