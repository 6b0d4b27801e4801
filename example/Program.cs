/*
 * The host: plays the engine player's part for the game in a console. It loads the first of the
 * scenes that Scenes registers, runs frames of game time, and turns each typed command into a
 * touch, a shake, the back key or the passing of time until its input ends; then the application
 * quits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Host.Command(line);
        }
        if (!Engine.HasQuit)
        {
            Application.Quit();
            Engine.Frame();
        }
    }
}

public static class Host
{
    private static readonly Vector3 rest = new Vector3(0f, 0f, -1f);

    /// <summary>Options: --debuggable (the menu's balance button) and --clear-settings.</summary>
    public static void Start(params string[] args)
    {
        Scenes.Register(args.Contains("--debuggable"), args.Contains("--clear-settings"));
        Engine.Start();
        Frames(2);
    }

    /// <summary>tap NAME, shake X Y Z, wait SECONDS, back or screen.</summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                if (button == null)
                    Console.WriteLine("no button: " + words[1]);
                else
                    Engine.Guard(button.onClick.Invoke);
                Frames(3);
                break;
            case "shake":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                Frames(1);
                Input.acceleration = rest;
                Frames(1);
                break;
            case "wait":
                Frames((int)Math.Round(Number(words[1]) / Time.deltaTime));
                break;
            case "back":
                Engine.keyUp = KeyCode.Escape;
                Frames(1);
                Engine.keyUp = null;
                Frames(2);
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.HasQuit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Every active text, image and button, by its path of object names.</summary>
    private static void Screen()
    {
        foreach (var component in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string shows = component switch
            {
                Text text => "\"" + text.text + "\"",
                Button => "button",
                Image image => "image " + (image.sprite == null ? "none" : image.sprite.name)
                    + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "")
                    + (image.transform is RectTransform { sizeDelta.y: > 0f } rect ? " width " + rect.sizeDelta.x.ToString(CultureInfo.InvariantCulture) : ""),
                _ => null
            };
            if (shows != null)
                Console.WriteLine(PathOf(component.transform) + ": " + shows);
        }
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent is null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
    }
}
