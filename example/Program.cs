// Stand-in for the engine's host: it loads "Main Menu" as a build would, runs frames at one fixed
// step, and turns typed commands into the player's keys, clicks and walking.
using System;
using System.Globalization;
using System.Linq;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// One frame of simulated time; every command advances the engine in frames of this length, so
    /// one second is 60 frames.
    /// </summary>
    public const float Step = 1f / 60f;

    public static void Main()
    {
        // Scenes must be registered before the first Load, which looks the scene up by name.
        Scenes.Register();
        Engine.Load("Main Menu");
        Console.WriteLine("Commands: key E|N|Escape, click NAME, button LABEL, walk PLACE, wait SECONDS, show.");
        string line;
        // Quitting from the game ends the loop, and so does the end of the input stream.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Echoes piped commands so that a transcript shows each command above its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // Splits at the first space only, so an argument may hold spaces: "walk Front Desk" gives
        // the argument "Front Desk".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0].ToLowerInvariant())
        {
            // The guard makes a key name outside KeyCode fall through to the unknown-command
            // message instead of stepping a frame; case does not matter, so "escape" works.
            case "key" when Enum.TryParse(arg, true, out KeyCode key): Engine.Step(Step, key); break;
            case "click": Click(arg); break;
            case "button": Press(arg); break;
            case "walk": Walk(arg); break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Rounds the time to whole frames: 0.5 s gives 30 frames, and anything under half
                // a step, or a negative time, runs none.
                for (int frames = (int)MathF.Round(seconds / Step); frames > 0; frames--) Engine.Step(Step);
                break;
            case "show": Show(); break;
            case "": break;
            default: Console.WriteLine($"Unknown command: {line}"); break;
        }
    }

    /// <summary>Puts the mouse on the object as the active camera sees it and presses the left button; the scripts' raycast decides what is hit.</summary>
    private static void Click(string name)
    {
        // Also tries the name with "(Clone)" appended, so a copied object can be clicked by the
        // name of what it was copied from.
        GameObject target = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
        Camera camera = Object.FindObjectsOfType<Camera>().FirstOrDefault();
        // With no target or no camera the point stays (0, 0, 0), and its zero depth fails the test
        // below, so that case is reported as not in view.
        Vector3 point = target != null && camera != null ? camera.WorldToScreenPoint(target.transform.position) : default;
        // A depth of zero or less puts the object behind the camera; the other tests keep the
        // point inside the screen's pixels.
        if (point.z <= 0f || point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height)
        {
            Console.WriteLine($"There is no {name} in view.");
            return;
        }
        Mouse.current.position.value = new Vector2(point.x, point.y);
        // The position is set first, so scripts that read the mouse on the pressed frame see where
        // the object is.
        Engine.Step(Step, KeyCode.Mouse0);
    }

    private static void Press(string label)
    {
        // Matches the object's name, which the scene builder sets to the button's label.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == label);
        if (button == null)
        {
            Console.WriteLine($"There is no {label} button on the screen.");
            return;
        }
        button.onClick.Invoke();
        // The press's frame, then one more, so that a scene the press loads has started.
        Engine.Step(Step);
        Engine.Step(Step);
    }

    private static void Walk(string place)
    {
        FirstPersonController walker = Object.FindObjectsOfType<FirstPersonController>().FirstOrDefault();
        if (!Scenes.Places.TryGetValue(place, out Vector3 to))
            Console.WriteLine($"There is no {place}. Places: {string.Join(", ", Scenes.Places.Keys)}.");
        else if (walker == null || !walker.enabled || PauseState.IsPaused || Time.timeScale == 0f)
            Console.WriteLine("You can't walk now.");
        else
        {
            walker.destination = to;
            // Stops within 0.01 of the place, or after 3600 frames (60 seconds), so a walker that
            // never arrives can't hang the host.
            for (int frames = 0; frames < 3600 && Vector3.Distance(walker.transform.position, to) > 0.01f; frames++) Engine.Step(Step);
            // Clearing the destination hands the walker back to normal input; the printed position
            // shows where it actually stopped.
            walker.destination = null;
            Console.WriteLine($"You are at {walker.transform.position}, {place}.");
        }
    }

    /// <summary>Prints the screen: the active camera, the cursor, and every visible text, slider and button.</summary>
    private static void Show()
    {
        // Lists every camera the search finds, or "none".
        Console.WriteLine("camera: " + string.Join(", ", Object.FindObjectsOfType<Camera>().Select(c => $"{c.gameObject.name} at {c.transform.position}").DefaultIfEmpty("none")));
        Console.WriteLine($"cursor: {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}");
        // Empty texts, such as hidden status lines, are left out so the screen dump lists only
        // what shows.
        foreach (TMP_Text text in Object.FindObjectsOfType<TMP_Text>().Where(t => t.text != ""))
            Console.WriteLine($"{text.gameObject.name}: {text.text}");
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
            Console.WriteLine($"{slider.gameObject.name}: {slider.value} / {slider.maxValue}");
        Console.WriteLine("buttons: " + string.Join(", ", Object.FindObjectsOfType<Button>().Select(b => $"[{b.gameObject.name}]").DefaultIfEmpty("none")));
    }
}
