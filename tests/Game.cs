using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game started as `dotnet run --project example` starts it, with its own PlayerPrefs file and the
// printed lines kept.
public sealed class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    public readonly StringWriter Output = new StringWriter();

    public Game(int legacyHiscore = 0)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        if (legacyHiscore > 0)
            PlayerPrefs.SetInt("DONTTOUCHTHIS", legacyHiscore);
        Console.SetOut(Output);
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    public GameControllerScript Gc { get { return GameObject.FindWithTag("GC").GetComponent<GameControllerScript>(); } }
    public HUDScript Hud { get { return Camera.main.GetComponent<HUDScript>(); } }
    public GameObject Hero { get { return GameObject.FindWithTag("Player"); } }
    public Animator Anim { get { return Hero.GetComponent<Animator>(); } }

    public GameObject Find(string name)
    {
        return Engine.Scene.First(o => o.name == name && o.activeInHierarchy);
    }

    public bool Shown(string name)
    {
        return Engine.Scene.Any(o => o.name == name && o.activeInHierarchy);
    }

    public T Get<T>(string name)
    {
        return Engine.Scene.First(o => o.name == name).GetComponent<T>();
    }

    public void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    // A tap on the middle of an object that is shown.
    public void Tap(string name)
    {
        Vector3 at = Camera.main.WorldToScreenPoint(Find(name).transform.position);
        Run("tap " + (int)at.x + " " + (int)at.y);
    }

    // Steps frames until the condition holds; false if it did not within the time.
    public bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition())
                return true;
            Host.Frames(1);
        }
        return condition();
    }

    // Plays as a player would who jumps each box on the ground, until the run ends, the condition holds or
    // the time is up.
    public void PlayJumping(float seconds, Func<bool> condition = null)
    {
        Until(() =>
        {
            float x = Hero.transform.position.x;
            if (Engine.Scene.Any(o => o.name == "Obstacle" && o.activeInHierarchy && o.transform.position.x - x > 0.3f && o.transform.position.x - x < 1.6f))
                Input.pressedButtons.Add("Jump");
            return Gc.GetGameState() == GameControllerScript.GAMEOVER || (condition != null && condition());
        }, seconds);
    }
}
