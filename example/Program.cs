// The host's part: starts the game, feeds it the typed commands, one a line, and prints what the screen
// shows after each.
//   tap X Y        a finger touches screen pixel (X, Y) and lifts a frame later; the mouse button goes down with it
//   swipe up|down  a finger drags 200 px up or down from the screen's centre, then lifts
//   key NAME       DownArrow or Escape held for one frame; `key Jump` presses the Jump button
//   wait S         S seconds of game time pass
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.Write(Screen());
        }
    }

    // Loads the blank scene, which loads level 0, and runs until the level has started.
    public static void Start()
    {
        Engine.Reset();
        Engine.RegisterLevel(0, Level.Level0);
        Engine.LoadScene(Level.Blank);
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.Quitting; i++)
            Engine.Frame();
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        if (words.Length == 3 && words[0] == "tap")
        {
            var at = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            Input.mousePosition = at;
            Touch(at, TouchPhase.Began, true);
            Touch(at, TouchPhase.Ended, false);
        }
        else if (words.Length == 2 && words[0] == "swipe" && (words[1] == "up" || words[1] == "down"))
        {
            var to = centre + new Vector2(0f, words[1] == "up" ? 200f : -200f);
            Touch(centre, TouchPhase.Began, false);
            Touch(to, TouchPhase.Moved, false);
            Touch(to, TouchPhase.Ended, false);
        }
        else if (words.Length == 2 && words[0] == "key" && words[1] == "Jump")
        {
            Input.pressedButtons.Add("Jump");
            Frames(1);
        }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None)
        {
            Input.heldKeys.Add(key);
            Frames(1);
            Input.heldKeys.Remove(key);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Frames((int)Math.Round(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60)));
        else
            Console.WriteLine("commands: tap X Y | swipe up|down | key DownArrow|Escape|Jump | wait S");
        // A level loaded at the end of the last frame starts, and shows, in the next.
        if (Engine.LevelLoaded)
            Frames(1);
    }

    static void Touch(Vector2 at, TouchPhase phase, bool mouseButton)
    {
        Input.touches = new[] { new Touch { position = at, phase = phase } };
        Input.mouseButton = mouseButton;
        Frames(1);
        Input.touches = new Touch[0];
    }

    // Each enabled GUI text and texture inside the screen, and each active sprite in the camera's view,
    // with its place in screen pixels.
    public static string Screen()
    {
        var shown = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "-- at {0:0.00} s\n", Time.time));
        Camera cam = Camera.main;
        foreach (GameObject o in Engine.Scene.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string place = string.Format(CultureInfo.InvariantCulture, " at ({0:0}, {1:0})", p.x * UnityEngine.Screen.width, p.y * UnityEngine.Screen.height);
            bool onScreen = p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f;
            GUIText text = o.GetComponent<GUIText>();
            if (text != null && text.enabled && onScreen && text.text != "")
                shown.Append("text \"" + text.text.Replace("\n", " / ") + "\"" + place + "\n");
            GUITexture texture = o.GetComponent<GUITexture>();
            if (texture != null && texture.enabled && onScreen)
                shown.Append("texture " + o.name + place + "\n");
            Renderer sprite = o.GetComponent<Renderer>();
            if (sprite == null || cam == null)
                continue;
            Vector3 min = cam.WorldToScreenPoint(sprite.bounds.min), max = cam.WorldToScreenPoint(sprite.bounds.max), at = cam.WorldToScreenPoint(p);
            if (max.x < 0f || min.x > UnityEngine.Screen.width || max.y < 0f || min.y > UnityEngine.Screen.height)
                continue;
            shown.Append(string.Format(CultureInfo.InvariantCulture, "sprite {0} at ({1:0}, {2:0})", o.name, at.x, at.y));
            Animator anim = o.GetComponent<Animator>();
            if (anim != null)
                shown.Append(" look " + anim.runtimeAnimatorController.name + string.Concat(new[] { "Ground", "Roll", "Dead" }.Where(anim.GetBool).Select(s => " " + s)));
            shown.Append("\n");
        }
        return shown.ToString();
    }
}
