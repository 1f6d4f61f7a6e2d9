using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The engine, the sound and the console are one each, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene through its commands, as a player would, and keeps what it printed.
public sealed class Player : IDisposable
{
    private static readonly string[] day = { "AlarmClock", "BrushTeeth", "Eat", "Email", "CountSheep", "SheepDance", "WakeUpBird" };
    /// <summary>
    /// Kept so that Dispose can give the console back.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    public Player()
    {
        Console.SetOut(output);
        Host = new Host();
    }

    public Host Host { get; }

    // what the commands printed
    public string Do(params string[] commands)
    {
        // Only what this call printed is returned.
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands) Host.Run(command);
        return output.ToString().Substring(start);
    }

    // a frame a command, so that nothing that shows and goes again is missed
    public string Watch(float seconds)
    {
        var seen = new StringBuilder();
        // One frame is 1/60 s: Watch(0.65f) runs 39 frames, about 0.62 s.
        for (int i = 0; i < Math.Round(seconds * 60); i++) seen.Append(Do("wait 0.016"));
        return seen.ToString();
    }

    // runs frames until it holds, for at most a minute
    public void Until(Func<bool> holds)
    {
        // 3600 frames of 0.016 s, about 58 s. It returns quietly if the condition never holds.
        for (int i = 0; i < 3600 && !holds(); i++) Do("wait 0.016");
    }

    // null while it isn't shown
    public static Transform Seen(string name) => GameObject.Find(name)?.transform;

    public string StartGame() => Do("click Start", "wait 0.5");

    // the finger starts above the button
    public string TurnOffAlarm() => Do("key Space", "wait 0.3");

    public string BrushTeeth() => Do("down", "move -4 0", "move 4 0", "move -4 0", "move 4 0", "up", "wait 0.3");

    public string Eat() => Do("key DownArrow", "wait 0.2", "key UpArrow", "wait 0.2", "key DownArrow", "wait 0.2", "key UpArrow", "wait 0.3");

    public string TypeEmail() => Do("type abcdefghijkl", "wait 0.3");

    public string CountSheep() => Do("click Sheep1", "click Sheep2", "click Sheep3", "click Sheep4", "wait 0.3");

    public string Swipe() => Do("move 0 0", "down", "move 0 2", "up", "wait 0.2");

    // from the menu, every task of the day before the one named
    public string PlayTo(string task)
    {
        // steps[i] finishes day[i]. A name not in day, such as "Outside", plays the whole day.
        // SheepDance needs three swipes, and WakeUpBird ends after waiting.
        var steps = new Func<string>[] { TurnOffAlarm, BrushTeeth, Eat, TypeEmail, CountSheep, () => Swipe() + Swipe() + Swipe() + Do("wait 0.1"), () => Do("wait 6") };
        string played = StartGame();
        for (int i = 0; i < day.Length && day[i] != task; i++) played += steps[i]();
        return played;
    }

    public void Dispose() => Console.SetOut(console);
}
