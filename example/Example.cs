using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads MainMenuScene, then runs frames of 1/30 s on typed lines
/// until the input ends. Debug.Log lines, scene loads, URLs, ads and sounds print as they happen.
/// </summary>
public static class Example
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Host.Echo = true;
        Scenes.Register();
        Host.LoadLevel("MainMenuScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Do(line); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Do("help"); }
        }
    }

    /// <summary>tap X Y, hold X Y S, drag DX DY, back, wait S, show.</summary>
    public static void Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "tap": Hold(n[0], n[1], 0); break;
            case "hold": Hold(n[0], n[1], n[2]); break;
            case "drag":
                Host.Touch(400, 240, n[0], n[1], TouchPhase.Moved);
                Host.Frame();
                break;
            case "back":
                Host.Escape();
                Host.Frame();
                break;
            case "wait": Host.Run(n[0]); break;
            case "show": Show(); break;
            default: Host.Print("commands: tap X Y, hold X Y S, drag DX DY, back, wait S, show"); break;
        }
    }

    /// <summary>A touch that begins, stays and ends at (x, y), with mouse button 0 down then up, as a phone does.</summary>
    static void Hold(float x, float y, float seconds)
    {
        int frames = Math.Max(2, (int)Math.Round(seconds / Host.FrameTime));
        for (int i = 0; i < frames; i++)
        {
            bool first = i == 0, last = i == frames - 1;
            Host.Touch(x, y, 0, 0, first ? TouchPhase.Began : last ? TouchPhase.Ended : TouchPhase.Stationary);
            Host.Mouse(x, y, first, last);
            Host.Frame();
        }
    }

    /// <summary>Texts, colliders (buttons by screen point, the rest with their bearing from the guns)
    /// and, in main_scene, health and score.</summary>
    static void Show()
    {
        foreach (GameObject o in Host.SceneObjects())
        {
            TextMesh text = o.GetComponent<TextMesh>();
            if (text != null && text.text != "") Host.Print(o.name + ": " + text.text);
            Vector3 p = o.transform.position;
            if (o.GetComponent<Collider>() != null)
                Host.Print(o.name + " [" + o.tag + "] " + (p.x >= Scenes.ScreenX ? "screen " + (p.x - Scenes.ScreenX) + " " + p.y
                    : p + " bearing " + (Math.Round(Math.Atan2(-p.x, -p.z) * 180 / Math.PI) + 360) % 360));
        }
        GameObject game = GameObject.Find("GameController");
        if (game != null) Host.Print("health " + Constants.PlayerHealth + ", score " + game.GetComponent<GameControllerScript>().Score);
    }
}
