using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: opens the prefs file, loads the Splash scene, then turns typed
/// commands into frames, touches and button clicks until input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.OpenPrefs("playerprefs.txt");
        Scenes.Register();
        Engine.LoadScene("Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string name = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
                Engine.Run(seconds);
            else if (words[0] == "tap" || words[0] == "press")
            {
                if (!(words[0] == "tap" ? Tap(name) : Press(name))) Console.WriteLine(name + " is not showing");
            }
            else if (words[0] == "show")
                Show();
            else if (words[0] != "")
                Console.WriteLine("unknown command: " + line.Trim() + " (wait SECONDS, tap NAME, press NAME, show)");
        }
    }

    /// <summary>A finger lifted at the middle of the active object of that name, for one frame.</summary>
    public static bool Tap(string name)
    {
        GameObject tapped = GameObject.Find(name);
        if (tapped == null) return false;
        Engine.Touch(tapped.transform.position);
        Engine.Run(0);
        return true;
    }

    /// <summary>Clicks the active UI button of that name, then runs a frame.</summary>
    public static bool Press(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) return false;
        button.onClick();
        Engine.Run(0);
        return true;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (GameObject shown in Engine.Objects)
        {
            if (!shown.activeInHierarchy) continue;
            string line = "  " + shown.name;
            Text text = shown.GetComponent<Text>();
            CanvasRenderer canvasRenderer = shown.GetComponent<CanvasRenderer>();
            AudioSource audio = shown.GetComponent<AudioSource>();
            if (shown.GetComponent<Collider2D>() != null) line += " at " + shown.transform.position.x + "," + shown.transform.position.y;
            if (text != null) line += ": \"" + text.text.Replace("\n", " ") + "\" " + text.color;
            if (canvasRenderer != null) line += ": colour " + canvasRenderer.GetColor();
            if (audio != null && audio.isPlaying) line += ": playing " + audio.clip.name;
            Console.WriteLine(line);
        }
    }
}
