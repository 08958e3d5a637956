// The start: does the engine host's part. It builds the scenes, loads Home, then reads one command
// a line from standard input and runs frames until input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadSceneAsync("Home");
        Engine.Frame();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine($"unknown command: {line}");
            }
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine($"no active button {words[1]}");
                    return;
                }
                button.onClick.Invoke();
                break;
            case "touch":
                Input.Press(Number(words[1]), Screen.height / 2f);
                break;
            case "lift":
                Input.Lift(Number(words[1]));
                break;
            case "mouse":
                Input.SetMouse(words[1] switch { "down" => true, "up" => false, _ => throw new ArgumentException() });
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                return;
            case "show":
                Show();
                return;
            default:
                throw new ArgumentException();
        }
        // Each input gets a frame of its own, as it would in the engine. A frame that loads a scene
        // (the old scene's camera goes with it) also runs the new scene's first frame, since no
        // input reaches a scene before that in the engine.
        Camera camera = UnityEngine.Object.FindObjectOfType<Camera>();
        Engine.Frame();
        if (camera == null)
        {
            Engine.Frame();
        }
    }

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Show(root.transform, "  ");
        }
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.saved.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}")));
    }

    static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        string text = $"{indent}{transform.gameObject.name} at {(Vector2)transform.position} angle {transform.eulerAngles.z:F0}";
        SpriteRenderer sprite = transform.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            text += $", colour {sprite.color}, texture {sprite.sprite?.texture?.name ?? "none"}";
        }
        AudioSource sound = transform.GetComponent<AudioSource>();
        if (sound != null)
        {
            text += $", sound {(sound.mute ? "muted" : "on")}{(sound.isPlaying ? ", played" : "")}";
        }
        Console.WriteLine(text);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}
